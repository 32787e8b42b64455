/*
 * Full-screen window that pairs a tab list with a content area. Each tab comes from a
 * FreeEntranceTabDB row, and choosing one opens its sub-view inside mainArea after closing the one
 * shown before. SwitchView rebuilds the tab data and picks a default tab. Refresh swaps the
 * sub-views and redraws the tabs. curSystemId is the state that tab items read to mark the
 * selected tab. Hiding or closing resets it to -1, and hiding also closes the open sub-view. The
 * window closes itself when MainBot_Change carries any id except 11.
 */
using HotUpdate.UIExtern;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FreeEntranceMainWindow : DoWindow
    {
        private FreeEntranceMainComponent component;
        private LoopScrollCellList Tab;
        private List<FreeEntranceTabInfo> ls;
        
        /// <summary>
        /// System id of the open sub-view, or -1 for none. FreeEntranceTabItem compares against it
        /// to style the selected tab.
        /// </summary>
        public int curSystemId = -1;

        public FreeEntranceMainWindow()
        {
            LoadViewPrefab("FreeEntrance/FreeEntranceMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            SetTab();
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new FreeEntranceMainComponent(Transform);
            Tab = component.tab.GetComponent<LoopScrollCellList>();
            // Each tab cell gets this window, so its click can call Refresh and its SetData can
            // read curSystemId.
            Tab.SetItemLogicDelegate(()=> { return new FreeEntranceTabItem(this); });
            { component.close_Btn.OnClickEvent = Close; }
        }

        protected override void DoClose()
        {
            // Without this reset, reopening on the same tab would hit Refresh's early return and
            // open no sub-view.
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Hiding also closes the sub-view and clears the id, so the next Refresh reopens it
            // instead of returning early.
            if (curSystemId != -1)
            {
                CloseView(curSystemId);
                curSystemId = -1;
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.MainBot_Change, OnViewChange);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.MainBot_Change, OnViewChange);
        }
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        /// <summary>
        /// Rebuilds the tab list from every FreeEntranceTabDB row, in the table's enumeration
        /// order, then opens the default system.
        /// </summary>
        public void SetTab()
        {
            var tabDBDic = DB.GetAll<FreeEntranceTabDB>();
            ls = new List<FreeEntranceTabInfo>();
            foreach (var item in tabDBDic)
            {
                FreeEntranceTabInfo d = new FreeEntranceTabInfo();
                d.id = item.Value.id;
                d.db = item.Value;
                ls.Add(d);
            }
            int sysId = GetDefultSystemId();
            Refresh(sysId);
        }

        /// <summary>
        /// Returns the first tab whose HDManager state is true, or the last tab when none is. An
        /// empty table throws at index -1.
        /// </summary>
        public int GetDefultSystemId()
        {
            for (int i = 0; i < ls.Count; i++)
            {
                if(HDManager.Ins.GetState(HDManager.GetHDID(ls[i].db.SystemId)))
                    return ls[i].db.SystemId;
            }
            return ls[ls.Count - 1].db.SystemId;
        }

        public void FrefreshTab()
        {
            Tab.SetDataList(ls);
        }

        public void Refresh(int systemid)
        {
            // Selecting the current tab again does nothing, not even a tab redraw.
            if (curSystemId == systemid)
            {
                return;
            }
            if (curSystemId != -1)
            {
                CloseView(curSystemId);
            }
            

            curSystemId = systemid;
            // An id with no case in OpenView still becomes current, leaving mainArea empty.
            OpenView(curSystemId);
            FrefreshTab();
        }

        private void CloseView(int systemid)
        {
            
            // Ids 6 and 155 both map to PermitWindow; OpenView passes the id to it as an extra
            // argument.
            switch (systemid)
            {
                case 107:
                    ViewManager.Ins.Close<OnLineGiftWindow>();
                    break;
                case 1:
                    ViewManager.Ins.Close<FreeGiftWindow>();
                    break;
                case 6:
                    ViewManager.Ins.Close<PermitWindow>();
                    break;
                case 155:
                    ViewManager.Ins.Close<PermitWindow>();
                    break;
                case 160:
                    ViewManager.Ins.Close<WeekCardView>();
                    break;
                default:
                    break;
            }
        }
        
        private void OpenView(int systemid)
        {
            switch (systemid)
            {
                case 107:
                    // Each sub-view is opened under mainArea with this window's root type.
                    ViewManager.Ins.Open<OnLineGiftWindow>(RootType, component.mainArea.transform);
                    break;
                case 1:
                    ViewManager.Ins.Open<FreeGiftWindow>(RootType, component.mainArea.transform);
                    break;
                case 6:
                    ViewManager.Ins.Open<PermitWindow>(RootType, component.mainArea.transform, 6);
                    break;
                case 155:
                    ViewManager.Ins.Open<PermitWindow>(RootType, component.mainArea.transform, 155);
                    break;
                case 160:
                    ViewManager.Ins.Open<WeekCardView>(RootType, component.mainArea.transform);
                    break;
                default:
                    break;
            }
        }

        private void OnViewChange(object data)
        {
            int id = (int)data;
            // Any id other than 11 closes the window.
            if (id != 11)
            {
                Close();
            }
        }

        private void OnOpenRulePop()
        {
            switch (curSystemId)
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
                default:
                    break;
            }
        }
    }
}
