/*
 * Shows one guild member's row in the guardian ranking list: the title-prefixed name, dungeon
 * progress, head icon and frame, worn title, and how much the member spent on the guardian type
 * chosen in the window. SetData stores the member, finds the cost item id for the window's current
 * type, and then redraws. The redraw loads that item's icon, so the cost lookup must come first.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{

    public class CultivateRecorditem : LoopScrollCellItemDelegate
    {

        private cultivateRecorditemComponent component;
        private GuardianRankWindow win;
        private GuildMemberInfo info;
        /// <summary>
        /// Item id taken from the first '='-separated field of the matching guardian's COST_item.
        /// If no guardian matches the window's type, it keeps its value from the previous SetData.
        /// </summary>
        int costId;
        private readonly string firstLine = "common_line_biaotizhuangshixian.png";
        private readonly string Line = "line_shs_xian.png";

        public CultivateRecorditem(GuardianRankWindow window)
        {
            win = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new cultivateRecorditemComponent(trans);
        }

        public override void SetData(object data)
        {
            info = data as GuildMemberInfo;
            GetCost();
            Refash();
        }

        //刷新显示
        private void Refash()
        {
            SetLine();
            component.name_Txt.text = UIConfigure.GetAwakenTitleName(info.TitleID) + info.name;
            // For example, layer 3 and wave 7 display as "3-7".
            component.checkpoint_txt.text = $"{info.mainDungeonLayer}-{info.mainDungeonWave}"; 

            win.LoadTex2d(UIConfigure.GetHeadIcon(info.headPhotoID), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.frameID, win, component.kuang);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId).icon, component.costicon_img);
            // petUpgradeCost is indexed by the window's current guardian type id, the same key
            // GetCost uses.
            component.cost_num_txt.text = info.petUpgradeCost[win.CurTypeId].ToString();
            // Hides this cell's object when the member spent zero or less on the selected type.
            GameObjectUtil.SetActive(component.mTransform.gameObject, info.petUpgradeCost[win.CurTypeId] > 0);
            //称号
            if (info.wearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB dB = DB.Get<TitleDB>(info.wearTitle);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + dB.icon, component.titleIcon);
                component.title_Txt.text = Lang.Ins.DBGet(dB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(dB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);

            }
        }

        private void SetLine()
        {
            // Exactly one of the two lines is visible. The decorated top line shows only for the
            // member whose heroId matches the window's first entry.
            GameObjectUtil.SetActive(component.topline.gameObject, info.heroId.Id == win.GetFirstInfo().heroId.Id);
            GameObjectUtil.SetActive(component.toplineNull.gameObject, !(info.heroId.Id == win.GetFirstInfo().heroId.Id));

        }

        void GetCost()
        {
            int selectId = win.CurTypeId;
            List<GuardianInfo> temp = ManagedSingleton<GuildGuardianData>.Ins.GetAllGuardianInfo();
            foreach (var item in temp)
            {
                if (item.type == selectId)
                {
                    // A value such as "1001=5" splits into [1001, 5]. Only index 0, the item id,
                    // is kept, and the loop stops at the first guardian of the selected type.
                    int[] cost = StringExtensions.ToIntArr(item.db.COST_item, '=');
                    costId = cost[0];
                    return;
                }
            }
        }
    }

}
