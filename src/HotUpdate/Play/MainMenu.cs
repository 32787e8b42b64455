/*
 * Runs the collapsible main-screen menu: the menu button expands a container of system buttons
 * plus a close button, and the close button or a View_Open event collapses it again. OnInited
 * registers the menu button as the reward-fly target for FlyTargetType.Menu, starts collapsed and
 * binds clicks. Five system buttons are registered with SystemOpener in OnRegister and released by
 * id in OnUnRegister, so both lists have to name the same ids.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainMenu : UIView
    {
        private MainMenuComponent component;

        public MainMenu()
        {
            LoadViewPrefab("Main/MainMenu.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            Permanent = true;
            component = new MainMenuComponent(Transform);
            RewardFlyEffectMgr.Ins.SetTransform(FlyTargetType.Menu, component.menuBtn.transform);
            // Starting collapsed means the first visible state shows only the menu button.
            OnHidePanel();
            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.low_hook_txt.text = Lang.Ins.Get("省电");
            component.rank_tex.text = Lang.Ins.Get("排行榜");
            component.friend_txt.text = Lang.Ins.Get("好友");
            component.mailbox_text.text = Lang.Ins.Get("邮件");
            component.daily_tex.text = Lang.Ins.Get("签到簿");
            component.set_tex.text = Lang.Ins.Get("设置");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Every View_Open event collapses the expanded menu, whatever view was opened.
            EventModule.Ins.WatchEvent(CoreEventCode.View_Open, OnHidePanel);
            
            SystemOpener.Ins.RegisterSystemEnter(SystemId.LOW_HOOK_MODEL, component.lowOnHook_btn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(SystemId.RANK_LIST, component.rank_btn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(SystemId.MAIL, component.mailbox_Btn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(SystemId.DAY_PRIZE, component.daily_btn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(SystemId.FRIEND_MAIN, component.friend_btn.gameObject);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(CoreEventCode.View_Open, OnHidePanel);

            SystemOpener.Ins.ReleaseSystemEnter(SystemId.LOW_HOOK_MODEL);
            SystemOpener.Ins.ReleaseSystemEnter(SystemId.RANK_LIST);
            SystemOpener.Ins.ReleaseSystemEnter(SystemId.MAIL);
            SystemOpener.Ins.ReleaseSystemEnter(SystemId.DAY_PRIZE);
            SystemOpener.Ins.ReleaseSystemEnter(SystemId.FRIEND_MAIN);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            HDManager.Ins.RegisterHD(HDManager.GetHDID(SystemId.MAIN_MENU), component.hD.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(SystemId.MAIN_MENU));
        }
        private void BindBtn()
        {
            component.menuBtn.OnClickEvent = OnShowPanel;
            component.closeBtn.OnClickEvent = OnHidePanel;
            component.set_btn.OnClickEvent = OnSetShow;
            component.daily_btn.OnClickEvent = OnShowDailyCheckIn;
        }
        /// <summary>
        /// Expanded and collapsed states are exact opposites: the menu button is visible only while
        /// the container and close button are hidden.
        /// </summary>
        private void OnShowPanel()
        {
            GameObjectUtil.SetActive(component.menuBtn, false);
            GameObjectUtil.SetActive(component.container, true);
            GameObjectUtil.SetActive(component.closeBtn, true);
        }
        private void OnHidePanel()
        {
            GameObjectUtil.SetActive(component.menuBtn, true);
            GameObjectUtil.SetActive(component.container, false);
            GameObjectUtil.SetActive(component.closeBtn, false);
        }
        private void OnBtnBag()
        {
            SystemId.Open(SystemId.BAG);
        }
        private void OnSetShow()
        {
            // Settings open under the UI root, while check-in opens under PopUI.
            WindowManager.Ins.Open<SettingMainWindow>(UIRootType.UI);
        }
        private void OnShowDailyCheckIn()
        {
            string tips = "";
            // IsOpened writes its refusal text into tips, which is shown instead of opening the
            // check-in window.
            if (!SystemOpener.Ins.IsOpened(SystemId.DAY_PRIZE, ref tips))
            {
                TipsUtils.OpenTips(tips);
                return;
            }
            WindowManager.Ins.Open<DailyCheckInWindow>(UIRootType.PopUI);
        }
        /// <summary>
        /// Closes this whole view, not just the panel, but only when the opened view is a Window;
        /// other views and non-BaseView payloads are ignored.
        /// </summary>
        private void OnViewOpen(object view)
        {
            var v = view as BaseView;
            if (v is Window)
            {
                Close();
            }
        }
    }
}
