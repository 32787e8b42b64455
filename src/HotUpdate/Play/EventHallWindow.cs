/*
 * Runs a full-screen hall with two tabs that host sub-windows in one container. Tab 0 opens
 * ArenaMainWindow and tab 1 opens ActivityWindow. Each tab carries a system id (3 or 141) in its
 * data; on show, tabs whose system is not opened get a lock icon and an unlock tip, and the first
 * opened tab is selected. OnChildSwitch tracks the current tab in curSubId and opens or closes the
 * sub-window and title. The rule button reads the same curSubId.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EventHallWindow : DoWindow
    {
        EventHallComponent  component;
        ToggleGroupEX       labelToggleGroup;
        /// <summary>
        /// -1 means no tab selected; OnHide resets it so the next selection counts as a change.
        /// </summary>
        int                 curSubId = -1;

        public EventHallWindow()
        {
            LoadViewPrefab("EventHall/EventHall.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new EventHallComponent(Transform);
            labelToggleGroup= component.toggleGroup;
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // The tab data must be set here before OnShow, since RefreshSystemOpen casts it to the
            // system id checked for each tab.
            labelToggleGroup.childs[0].data = 3;
            labelToggleGroup.childs[1].data = 141;
            InitClickEvent();
        }

        protected override void OnShow()
        {
            base.OnShow();
            int openItem = RefreshSystemOpen();
            // RefreshSystemOpen returns -1 when no tab is open, and then no tab is selected.
            if (openItem >= 0)
                labelToggleGroup.childs[openItem].isOn = true;
        }
        

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            
             base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Tab 0 uses the two-part id (3, 0) and tab 1 the one-part id (141); OnUnRegisterHD
            // releases the same two ids.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(3, 0), labelToggleGroup.childs[0].transform.Find("HD").gameObject);
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(141), labelToggleGroup.childs[1].transform.Find("HD").gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(3, 0));
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(141));
        }

        protected override void OnHide()
        {
            // Turns the tabs off while curSubId still names the open tab, then clears it so
            // reselecting that tab on the next show is not ignored as a repeat.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSubId = -1;
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Tab 0 uses the same Lang key as the arena title in OnBtnARENA.
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = (Singleton<Lang>.Ins.Get("竞技场"));
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = (Singleton<Lang>.Ins.Get("战场"));
        }
        
        void InitClickEvent()
        {
            component.close_Btn.OnClickEvent    = () => Close();
            component.infoBtn.OnClickEvent      = OnOpenRulePop;
        }

        private void OnVieChange(object data)
        {
            var target = (int)data;
            // Target 12 leaves the window open; any other target closes it, and every target but
            // -1 clears CloseAC first.
            if (target != 12)
            {
                if (target != -1)
                {
                    CloseAC = null;
                }
                Close();
            }
        }

        void OnChildSwitch(int index, bool isOn, object d)
        {
            // Re-turning on the current tab is ignored; curSubId moves only when a different tab
            // turns on.
            if (index == curSubId)
            {
                if (isOn) return;
            }
            else
            {
                if (isOn) curSubId = index;
            }
            switch (curSubId)
            {
                case 0:
                    OnBtnARENA(isOn);
                    break;
                case 1:
                    OnBtnACTIVITY(isOn);
                    break;
            }
        }

        private int RefreshSystemOpen()
        {
            int openItem = -1;
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                int systemId = (int)labelToggleGroup.childs[i].data;
                bool isOpen = Singleton<SystemOpener>.Ins.IsOpened(systemId);
                // Keeps the first opened index: with system 3 closed and 141 opened, tab 0 is
                // locked and 1 is returned.
                if (isOpen && openItem == -1) openItem = i;
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    // systemId is declared inside the loop, so each tab's tip closure captures its
                    // own id.
                    TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                });
            }
            return openItem;
        }
        
        void OnBtnACTIVITY(bool succ)
        {
            if (succ)
            {
                component.titleTxt.text =  Singleton<Lang>.Ins.Get("活动大厅");
                Singleton<ViewManager>.Ins.Open<ActivityWindow>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<ActivityWindow>();
            }
        }

        void OnBtnARENA(bool succ)
        {
            if (succ)
            {
                component.titleTxt.text = Singleton<Lang>.Ins.Get("竞技场");
                Singleton<ViewManager>.Ins.Open<ArenaMainWindow>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<ArenaMainWindow>();
            }
        }

        void OnOpenRulePop()
        {
            // Tab 1 shows rule 94; tab 0 and the no-tab state -1 show rule 62.
            if (curSubId == 1)
            {
                TipsUtils.OpenCommonRulePop(94);
            }
            else
            {
                TipsUtils.OpenCommonRulePop(62);
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window rect is the main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
