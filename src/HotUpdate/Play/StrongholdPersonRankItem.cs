/*
 * Fills one row of the personal stronghold ranking list. Initialize binds the row's widgets and
 * fixed labels once for each reused cell. SetData redraws everything from a
 * RankingStrongholdPersonInfo each time the row is shown. Ranks 1 to 3 get a coloured background,
 * and a worn title adds an icon and an outlined coloured name.
 */
using UnityEngine;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;


namespace HotUpdate.Play
{
    public class StrongholdPersonRankItem : LoopScrollCellItemDelegate
    {
        private BaseView view;
        private StrongholdPersonRankItemComponent component;

        private RankingStrongholdPersonInfo info;

        public StrongholdPersonRankItem(BaseWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new StrongholdPersonRankItemComponent(transform);

            component.defeatTxt.text = Singleton<Lang>.Ins.Get("击败人数");
            component.scoreTxt.text = Singleton<Lang>.Ins.Get("个人战绩");
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            info = data as RankingStrongholdPersonInfo;

            // The background is toggled for every row so a reused cell does not keep a top-three
            // background; its texture is loaded only for ranks 1 to 3.
            GameObjectUtil.SetActive(component.colorBg, info.Rank <= 3);

            view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rank);
            component.rankTxt.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.Rank), info.Rank);
            if (info.Rank <= 3)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.Rank), component.colorBg);
            }

            view.LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.headIcon);
            UIConfigure.SetHeadFrameIcon(info.FrameId, view, component.kuang);
            component.guildName.text = info.GuildName;
            component.name.text = $"{UIConfigure.GetAwakenTitleName(info.TitleId)}" + info.Name;
            component.scoreCount.text = info.score.ToString();
            component.defeatCount.text = info.count.ToString();

            // A WearTitle of 0 hides the title icon. The icon is toggled both ways because cells
            // are reused.
            if (info.WearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);

                TitleDB db = DB.Get<TitleDB>(info.WearTitle);
                view.LoadTex2d(UIAssetDefine.AtLoadTitle + db.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(db.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }
    }
}
