/*
 * A full-screen host window with two tabs, online gift and free gift. When a tab turns on, the
 * window opens the matching child window under its root transform; when the tab turns off, it
 * closes that window. SwitchView picks the tab from the data passed in and falls back to the first
 * tab. On each show every tab is locked or unlocked from SystemOpener, and each tab registers a
 * red dot for its system id. The window closes itself when its blank mask is clicked, or when a
 * MainBot_Change event carries any system id other than 11.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FreeMainWindow: DoWindow
    {
        private FreeGiftMainComponent component;   
        private SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// System id of the tab that is currently on; -1 means none, so the first switch after
        /// opening or closing is never skipped as a repeat.
        /// </summary>
        private int curSystemId = -1;


        public FreeMainWindow()
        {
            LoadViewPrefab("FreeGift/FreeGiftMain.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if(data == null)
            {
                // No data selects index 0, which InitToggle binds to ONLINEGIFT.
                labelToggleGroup.childs[0].isOn = true;
                return;
            }
            // Data must be a boxed int; ids other than GIFT and ONLINEGIFT leave the tab selection
            // unchanged.
            switch((int)data)
            {
                case (int)SystemId.GIFT:
                    labelToggleGroup.childs[1].isOn = true;
                    break;
                case (int)SystemId.ONLINEGIFT:
                    labelToggleGroup.childs[0].isOn = true;
                    break;
            }
        }
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new FreeGiftMainComponent(Transform);
            component.blackMask.OnClickEvent = new System.Action(Close);
            this.InitToggle();
        }
        protected override void DoClose()
        {
            // Turning every toggle off and resetting curSystemId means the next selection is
            // handled as new.
            ToggleGroupExtend.SetAllToggleExOff(this.labelToggleGroup);
            this.curSystemId = -1;
            base.DoClose();
        }
        protected override void OnShow()
        {
            base.OnShow();
            RefreshSystemOpen();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainBot_Change, OnViewChange);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainBot_Change, OnViewChange);
        }
        
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var tog = labelToggleGroup.childs[i];
                // Each tab needs a child named HD, and its red-dot id combines 107 with the tab's
                // system id.
                GameObject red = tog.transform.Find("HD").gameObject;
                int systemId = (int)tog.data;
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(107L, systemId), red);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var tog = labelToggleGroup.childs[i];
                int systemId = (int)tog.data;
                // Uses the same id as OnRegisterHD, so each tab's red dot is released exactly as
                // it was registered.
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(107L, systemId), false);
            }
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            // The tab order is fixed here: index 0 is ONLINEGIFT and index 1 is GIFT. SwitchView
            // selects tabs by these indices.
            var temp = labelToggleGroup.childs[0];
            temp.data = (int)SystemId.ONLINEGIFT;
            temp.transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("在线奖励");

            temp = labelToggleGroup.childs[1];
            temp.data = (int)SystemId.GIFT;
            temp.transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("免费礼物");

        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var tog = labelToggleGroup.childs[i];
                int systemId = (int)tog.data;
                bool isOpen = Singleton<SystemOpener>.Ins.IsOpened(systemId, false);
                // A closed system shows its lock image, and clicking its tab shows that system's
                // tip. systemId is declared inside the loop, so each callback keeps its own id.
                GameObjectUtil.SetActive(tog.transform.Find("Lock_Ima").gameObject, !isOpen);
                tog.ToggleStateChange(isOpen, true, () =>
                {
                    TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                });
            }
        }
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Toggles without data are ignored.
            if (d == null)
            {
                return;
            }
            var id = (int)d;
            // Re-selecting the current tab does nothing, but turning a tab off always reaches the
            // switch, so its child window closes.
            if (id == this.curSystemId && isOn)
            {
                return;
            }
            if (isOn)
            {
                this.curSystemId = id;
            }
            switch (id)
            {
                case (int)SystemId.GIFT:
                    this.OnBtnTrain(isOn);
                    break;
                case (int)SystemId.ONLINEGIFT:
                    this.OnBtnTalent(isOn);
                    break;
            }
        }
        private void OnBtnTrain(bool succ)
        {
            if (succ)
            {
                // The child window is opened under component.root, so it sits inside this window's
                // area.
                Singleton<ViewManager>.Ins.Open<FreeGiftWindow>(RootType, component.root.transform, null, true);
                return;
            }
            Singleton<ViewManager>.Ins.Close<FreeGiftWindow>();
        }

        private void OnBtnTalent(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<OnLineGiftWindow>(RootType, component.root.transform, null, true);
                return;
            }
            Singleton<ViewManager>.Ins.Close<OnLineGiftWindow>();
        }

        private void OnViewChange(object data)
        {
            int systemId = (int)data;
            // Any system id other than 11 closes this window.
            if (systemId != 11)
            {
                Close();
            }
        }

        private void OnOpenRulePop()
        {
            // Maps the current system id to a rule popup id; ids outside 15 to 19 open nothing.
            switch (this.curSystemId)
            {
                case 15:
                    TipsUtils.OpenCommonRulePop(9);
                    break;
                case 16:
                    TipsUtils.OpenCommonRulePop(4);
                    break;
                case 17:
                    TipsUtils.OpenCommonRulePop(1);
                    break;
                case 18:
                    TipsUtils.OpenCommonRulePop(7);
                    break;
                case 19:
                    TipsUtils.OpenCommonRulePop(61);
                    break;
            }
        }
    }
}
