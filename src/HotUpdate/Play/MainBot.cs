/*
 * Keeps a permanent bottom bar of system icons plus a close button that marks the selected system.
 * OnShow has SystemOpener build the icons under bottom_Group, and MainBot_Change events carry the
 * chosen system id into ChooseIndex. ChooseIndex re-shows the last hidden icon, hides the new one
 * and slides the close button to its x. The close button and the close-all-windows event both
 * restore the hidden icon, set curSystemId back to -1 and hide the button. Listeners are added in
 * OnRegister and removed in OnUnRegister.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play {
    public class MainBot : UIView {
        private MainBotComponent component;

        System.Collections.Generic.List<SystemItem> systems = new System.Collections.Generic.List<SystemItem>();


        /// <summary>
        /// Id of the system whose bottom icon is currently hidden behind the close button; -1 means
        /// nothing is selected.
        /// </summary>
        private int curSystemId = -1;

        public MainBot() {
            Permanent = true; //界面常驻
            IgnoreLayer = true; //无视Ui逻辑
            LoadViewPrefab("Main/MainBot.prefab");
        }


        protected override void OnInited() {
            base.OnInited();
            component = new MainBotComponent(Transform);
            // The close button starts hidden and only appears once ChooseIndex finds an icon for a
            // chosen system.
            GameObjectUtil.SetActive(component.closeBtn.gameObject, false);
            component.closeBtn.OnClickEvent = OnBtnClose;
        }

        protected override void OnShow() {
            base.OnShow();
            // SystemOpener rebuilds the bottom icons into bottom_Group each time the view is
            // shown.
            InitSystemView();
        }


        protected override void OnHide() {
            base.OnHide();
        }

        private void InitSystemView() {
            SystemOpener.Ins.InitBotView(component.bottom_Group.transform);
        }

        protected override void OnRegister() {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.MainBot_Change, ChooseIndex);
            EventModule.Ins.WatchEvent(CoreEventCode.View_Close_All_Window, OnClose);
        }

        protected override void OnUnRegister() {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.MainBot_Change, ChooseIndex);
            EventModule.Ins.RemoveEvent(CoreEventCode.View_Close_All_Window, OnClose);
        }

        /// <summary>
        /// The event data must be a boxed int system id. The previous icon is restored before the
        /// new one is hidden, so at most one icon is hidden. An id of -1 hides the button.
        /// </summary>
        private void ChooseIndex(object data) {
            BaseSystemItem item = SystemOpener.Ins.GetSystemItemBySystemId(curSystemId);
            if (item != null) {
                GameObjectUtil.SetActive(item.transform, true);
            }

            curSystemId = (int)data;

            BaseSystemItem item2 = SystemOpener.Ins.GetSystemItemBySystemId(curSystemId);
            if (item2 != null) {
                GameObjectUtil.SetActive(item2.transform, false);
                GameObjectUtil.SetActive(component.closeBtn.gameObject, true);
                SetCloseImaPos(item2.transform.position);
            }
            
            if (curSystemId == -1) {
                GameObjectUtil.SetActive(component.closeBtn.gameObject, false);
            }
        }

        /// <summary>
        /// Returns early when nothing is selected. Otherwise it restores the hidden icon and clears
        /// the selection.
        /// </summary>
        private void OnClose() {
            if (curSystemId == -1) {
                return;
            }

            BaseSystemItem item = SystemOpener.Ins.GetSystemItemBySystemId(curSystemId);
            if (item != null) {
                GameObjectUtil.SetActive(item.transform, true);
            }

            curSystemId = -1;
            GameObjectUtil.SetActive(component.closeBtn.gameObject, false);
            foreach (var e in systems)
            {
                GameObjectUtil.SetActive(e.transform, true);
            }
        }

        private void OnBtnClose() {
            BaseSystemItem item = SystemOpener.Ins.GetSystemItemBySystemId(curSystemId);
            if (item != null) {
                GameObjectUtil.SetActive(item.transform, true);
            }

            EventModule.Ins.TriggerEvent(EventId.MainBot_Change, null, -1);
            curSystemId = -1;
            GameObjectUtil.SetActive(component.closeBtn.gameObject, false);
        }

        /// <summary>
        /// Only the x of dexPos is used. The button eases horizontally to the icon over 0.4 seconds
        /// with OutQuint and keeps its own y.
        /// </summary>
        private void SetCloseImaPos(Vector2 dexPos) {
            component.closeBtn.transform.DOMoveX(dexPos.x, 0.4f).SetEase(Ease.OutQuint);
        }
    }
}
