/*
 * Shows the role summary panel: portrait and frame, name, power, worn title, and two scrolling
 * lists of base stats and privileges. OnInited binds each LoopScrollCellList to its item factory.
 * OnShow fills every section from ActorData, SelfData and the role data singletons. OnRegister
 * watches events that redraw only the affected section, such as the name, the head, the title, or
 * both lists when a privilege activates or the language changes. Buttons open the settings window,
 * the rename pop-up, and the system opened for the head picker.
 */
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using TMPro;
using HotUpdate.UIExtern;
using AOT;
using System;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class RoleBaseView : UIView
    {
        public RoleBaseView()
        {
            LoadViewPrefab("RoleBase/RoleBase.prefab");
        }
        RoleBaseComponent component;
        /// <summary>
        /// Two recycled lists: BaseList shows RoleBaseInfo rows and TeQuanList shows PrivilegeInfo
        /// rows.
        /// </summary>
        LoopScrollCellList BaseList;
        LoopScrollCellList TeQuanList;
        protected override void OnInited()
        {
            base.OnInited();
            component = new RoleBaseComponent(Transform);
            BaseList = component.base_Grp.GetComponent<LoopScrollCellList>();
            // The factory delegates create one logic object for each recycled cell.
            BaseList.SetItemLogicDelegate(() =>
            {
                return new RoleBaseTxtItem();
            });
            TeQuanList = component.item_Grp.GetComponent<LoopScrollCellList>();
            TeQuanList.SetItemLogicDelegate(() =>
            {
                // Privilege items receive this view as their owner.
                return new RoleTeQuanItem(this);
            });
        }

        protected override void OnShow()
        {
            // Zero offsets put the rect's edges on its anchors, so the view fits the container it
            // was opened into.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            base.OnShow();
            OnShowBaseList();
            OnShowFight();
            OnShowPlayerName();
            OnShowRoleHead();
            DrawTitleIcon();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watched handler must be removed with the same delegate in OnUnRegister.
            // Otherwise a hidden view would keep redrawing.
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBase_ChangeName, OnShowPlayerName);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBase_HeadChange, OnUpdataHead);
            // Privilege activation from the shop or month card, and a language change, all rebuild
            // both lists, because their text and contents depend on these.
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_PrivilegeActive, OnShowBaseList);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.MonthCard_PrivilegeActiveOk, OnShowBaseList);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnShowBaseList);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Title_WearOk, DrawTitleIcon);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Title_TimeOut, DrawTitleIcon);
            InitEvent();
        }

        void InitEvent()
        {
            component.set_Btn.OnClickEvent = OnOpenSetWin;
            component.changeNameBtn.OnClickEvent = OnOpenChangeName;
            component.headIcon_Grp.OnClickEvent = OnOpenHeadWin;
            component.changeHeadBtn.OnClickEvent = OnOpenHeadWin;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.RoleBase_HeadChange, OnUpdataHead);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.RoleBase_ChangeName, OnShowPlayerName);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_PrivilegeActive, OnShowBaseList);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.MonthCard_PrivilegeActiveOk, OnShowBaseList);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnShowBaseList);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Title_WearOk, DrawTitleIcon);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Title_TimeOut, DrawTitleIcon);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Single registration here, unlike the multi registration the parent window uses for
            // the tab label, so this view's node and the tab's node can both show.
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(SystemId.VipPrivilege_Function), component.hD.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(SystemId.VipPrivilege_Function), component.hD.gameObject);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tabBtnTxt.text = AOT.Singleton<Lang>.Ins.Get("设置");
        }

        private void OnOpenSetWin()
        {
            AOT.Singleton<WindowManager>.Ins.Open<SettingMainWindow>(UIRootType.UI);
        }

        private void OnUpdataHead()
        {
            OnShowRoleHead();
        }

        private void OnShowBaseList()
        {
            var baseList = ManagedSingleton<RoleBaseData>.Ins.GetAllRoleBaseInfo();
            var priviList = ManagedSingleton<RoleTeQuanData>.Ins.GetAllPrivilegeInfo();
           
			BaseList.SetDataList<RoleBaseInfo>(baseList);
			TeQuanList.SetDataList<PrivilegeInfo>(priviList);
            // Scrolling turns on only when the rows overflow the visible area. For example, 4
            // privileges leave the list fixed and 5 enable it. Base stats scroll only from 12 rows
            // upward.
            TeQuanList.ScrollRect2.enabled= priviList.Count > 4;
            BaseList.ScrollRect2.enabled = baseList.Count > 11;
        }

        /// <summary>
        /// 称号Icon显示
        /// </summary>
        private void DrawTitleIcon()
        {
            // A worn id of 0 means no title, so the icon is hidden just as when the title system
            // is still locked.
            if (AOT.Singleton<SystemOpener>.Ins.IsOpened(SystemId.RoleTitle) && ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                // The icon, the localized name and the outline colour all come from the TitleDB
                // row for the worn id.
                TitleDB tb = DB.Get<TitleDB>(ManagedSingleton<RoleTitleData>.Ins.GetWearId());
                LoadTex2d(UIAssetDefine.AtLoadTitle+ tb.icon, component.titleIcon);
                component.title_Txt.text = AOT.Singleton<Lang>.Ins.DBGet(tb.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(tb.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon,false);
            }
        }

        void OnShowFight()
        {
            // Loads the main actor's head icon into icon_Ima, beside the power text.
            LoadTex2d(UIAssetDefine.AtLoadHead+ManagedSingleton<ActorData>.Ins.MainActor.db.headIcon, component.icon_Ima);
            // Power is formatted by the ToString(2) extension, and a null result falls back to an
            // empty string.
            component.power_Txt.text = ManagedSingleton<ActorData>.Ins.GetMainActorPower().ToString(2) ?? "";
        }

        void OnShowPlayerName()
        {
            component.name_Txt.text = GlobalModule.SelfData.Name;
        }

        void OnShowRoleHead()
        {
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.headIcon);
            // The frame goes through UIConfigure with this view as the loader owner, not through
            // LoadTex2d.
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.avatarFrame);
        }

        private void OnOpenChangeName()
        {
            AOT.Singleton<WindowManager>.Ins.Open<RoleChangeNameWindow>(UIRootType.PopUI);
        }

        private void OnOpenHeadWin()
        {
            // Both the portrait and the change-head button route here and open the RoleBag system
            // by id, not a window type.
            SystemId.Open(SystemId.RoleBag);
        }
    }
}
