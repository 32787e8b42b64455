/*
 * Fills one row of a scrolling list of players in a stronghold situation, using the hero profile
 * held by a StrongholdSituationPersonInfo. Initialize sets the fixed header of the defeat column
 * once per cell, and SetData rewrites name, power, head, frame, worn title and both counters each
 * time the cell is bound.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using Proto;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play 
{
    public class StrongholdSituationPersonItem : LoopScrollCellItemDelegate
    {
        BaseView view;
        StrongholdSituationPersonItemComponent component;
        StrongholdSituationPersonInfo info;
        
        public StrongholdSituationPersonItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new StrongholdSituationPersonItemComponent(transform);
            component.defeat.text = Singleton<Lang>.Ins.Get("击败人数");
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as StrongholdSituationPersonInfo;
            HeroProfileProto profile = info.hero;
            string title =UIConfigure.GetAwakenTitleName(profile.TitleID);
            // The awakening title text is prefixed to the name, which the profile holds as UTF-8
            // bytes.
            component.name.text = title + profile.Name.ToStringUtf8();
            // Power is kept as two parts, A and B, and turned into text by BigInt.
            component.powerNum.text = BigInt.ToString(profile.Power.A, profile.Power.B, 2);
            view.LoadTex2d(UIConfigure.GetHeadIcon(profile.HeadID), component.headIcon);
            UIConfigure.SetHeadFrameIcon(profile.FrameID, view, component.kuang);

            //获得称号
            if (profile.WearTitle != 0)
            {
                // A WearTitle of 0 hides the title; otherwise icon, coloured name and outline
                // colour come from that TitleDB row.
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(profile.WearTitle);
                view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);//称号图片
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);//称号文本
                component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));//称号描边
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
            
            // The defeat column shows winCount, and the record column shows score.
            component.defeatCount.text = info.winCount.ToString();
            component.recordNum.text = info.score.ToString();
        }
    }
}
