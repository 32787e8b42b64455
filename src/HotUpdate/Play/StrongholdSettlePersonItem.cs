/*
 * Fills one row of a scrolling ranking list with a player's stronghold result. Initialize builds
 * the component wrapper and sets the two fixed column headers once per cell, while SetData
 * rewrites the row from a RankingStrongholdPersonInfo each time a cell is bound to new data.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdSettlePersonItem : LoopScrollCellItemDelegate
    {
        BaseView view;
        StrongholdSettlePersonItemComponent component;
        RankingStrongholdPersonInfo info;
        
        public StrongholdSettlePersonItem(BaseView view)
        {
            this.view = view;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            
            component = new StrongholdSettlePersonItemComponent(transform);
            component.scoreTitle_Txt.text = Singleton<Lang>.Ins.Get("个人战绩");
            component.otherTitle_Txt.text = Singleton<Lang>.Ins.Get("击败人数");
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as RankingStrongholdPersonInfo;
            
            // Ranks 1 to 3 get a coloured background whose texture depends on the rank; lower
            // ranks hide it and skip that texture load.
            GameObjectUtil.SetActive(component.colorBg, info.Rank <= 3);
            view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rankIcon);
            // The rank number is wrapped in a rich-text colour tag chosen per rank.
            component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.Rank), info.Rank);
            if (info.Rank <= 3)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.Rank), component.colorBg);
            }
            
            view.LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.FrameId, view, component.kuang);
            component.guildName.text = info.GuildName;
            component.name_Txt.text = info.Name;
            
            //获得称号
            if (info.WearTitle != 0)
            {
                // A WearTitle of 0 means no title is worn; otherwise the icon, coloured name and
                // outline colour all come from the TitleDB row with that id.
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(info.WearTitle);
                view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);//称号图片
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);//称号文本
                component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));//称号描边
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }

            component.scoreCount_Txt.text = info.score.ToString();
            component.otherCount_Txt.text = info.count.ToString();
            GameObjectUtil.SetActive(component.colorBg, info.Rank <= 3);
            // Both highlight layers show only on the row whose HeroId matches the local player's.
            GameObjectUtil.SetActive(component.selectBg, GlobalModule.SelfData.HeroId.IsSame(info.HeroId));
            GameObjectUtil.SetActive(component.selectIma, GlobalModule.SelfData.HeroId.IsSame(info.HeroId));
        }
    }
}
