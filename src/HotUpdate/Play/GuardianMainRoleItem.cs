/*
 * Renders one guardian in the guardian list: portrait, quality background, element icon, level
 * shown as stars, a selection marker and a red-dot node. SetData looks up the guardian by type,
 * derives the active tab from the window's CurSystemId plus one, releases both red-dot
 * registrations and registers only the one for that tab. OnClear releases them again when the cell
 * is recycled.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//守护兽列表 某只守护兽
namespace HotUpdate.Play
{
    public class GuardianMainRoleItem : LoopScrollCellItemDelegate
    {
        private Image Bg;
        private Image Role_Ima;
        private Image Ele_Ima;
        private Text Star_Tm;
        private GameObject RoleSelected_Ima;
        private GameObject LvGrp;
        private GameObject StarGrp;
        private GameObject HD;
        private GuildGuardianMainWindow win;
        /// <summary>
        /// Window's CurSystemId plus one, compared against the HDGuardianMainType values; reset to
        /// 0 on OnClear.
        /// </summary>
        private int curTabId;
        private GuardianInfo guardianInfo;

        public GuardianMainRoleItem(GuildGuardianMainWindow window)
        {
            win = window;
        }


        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            Role_Ima = transform.Find("Role_Ima").GetComponent<Image>();
            Ele_Ima = transform.Find("Ele_Ima").GetComponent<Image>();
            Star_Tm= transform.Find("Star_Grp/Star_Tm").GetComponent<Text>();
            RoleSelected_Ima = transform.Find("RoleSelected_Ima").gameObject;
            StarGrp = transform.Find("Star_Grp").gameObject;
            HD = transform.Find("HD").gameObject;
        }
        //回池时做的事情
        public override void OnClear()
        {
            base.OnClear();
            // guardianInfo is null until the first SetData, so a cell that was never filled
            // releases nothing.
            if (guardianInfo != null)
            {
                // Both releases use the tab id stored at the last SetData. Only one of these ids
                // matches what was registered, depending on which tab was active.
                AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)HDModule.GUARDIAN_MAIN_CULTIVATE, curTabId, guardianInfo.type), HD);
                AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)HDModule.GUARDIAN_MAIN_TRAIN, curTabId, guardianInfo.type), HD);
            }
            curTabId = 0;
        }

        public override void SetData(object data)
        {
            //设置显示红点
            base.SetData(data);
            // Only the type is read from the passed object. The displayed data is the instance
            // held by GuildGuardianData for that type.
            guardianInfo = ManagedSingleton<GuildGuardianData>.Ins.GetGuardianInfo((data as GuardianInfo).type);            
            UIConfigure.SetWuXingIcon(guardianInfo.db.wuxing, win, Ele_Ima);
            curTabId = win.CurSystemId + 1;
            // Called after guardianInfo is assigned, because ClearHD reads guardianInfo.type.
            ClearHD();//先清理一下保险起见
            if (curTabId == (int)HDGuardianMainType.GUARDIAN_CULTIVATE)
            {
                // A tab id matching neither type registers no red dot for this cell.
                AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)HDModule.GUARDIAN_MAIN_CULTIVATE, curTabId, guardianInfo.type), HD);
            }
            else if (curTabId == (int)HDGuardianMainType.GUARDIAN_TRAIN)
            {
                AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)HDModule.GUARDIAN_MAIN_TRAIN, curTabId, guardianInfo.type), HD);
            }
            GameObjectUtil.SetActive(StarGrp, true);
            Star_Tm.text = guardianInfo.db.level.ToString();                       
            
            Role_Ima.Gray(false);
            Bg.Gray(false);
            if (win != null)
            {               
                win.LoadTex2d(UIAssetDefine.AtLoadGuardian + guardianInfo.db.SIcon, Role_Ima);
                //启用小圆圈还是小方形和品质
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(guardianInfo.db.level), Bg);
                // An element value of 0 hides the element icon.
                if (guardianInfo.db.wuxing == 0)
                    GameObjectUtil.SetActive(Ele_Ima.gameObject, false);
                else
                    GameObjectUtil.SetActive(Ele_Ima.gameObject, true);
            }
        }
        //选中变化时
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            if (IsSelected)
            {
                GameObjectUtil.SetActive(RoleSelected_Ima, true);
            }
            else
            {
                GameObjectUtil.SetActive(RoleSelected_Ima, false);
            }
        }

        /// <summary>
        /// Builds both ids from the fixed tab values rather than curTabId, so it clears both
        /// modules for this guardian type regardless of the current tab.
        /// </summary>
        private void ClearHD()
        {
            //注销红点，tab1引导功能+tab2培育功能
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)HDModule.GUARDIAN_MAIN_CULTIVATE,(long)HDGuardianMainType.GUARDIAN_CULTIVATE, guardianInfo.type),HD);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)HDModule.GUARDIAN_MAIN_TRAIN,(long)HDGuardianMainType.GUARDIAN_TRAIN, guardianInfo.type),HD);
        }
    }
}
