/*
 * Hosts a full-screen role screen with two tabs, one for role basics and one for VIP privileges,
 * and loads the chosen tab's child view into a shared container. Each toggle in the slider group
 * carries a system id. When a toggle changes, OnSwithBtn opens or closes the matching view through
 * ViewManager. SwitchView picks the starting tab, and OnShow locks tabs whose system is not yet
 * open. DoClose turns every toggle off and resets curSystemId, so the next open starts from a
 * clean state.
 */
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class RoleBaseMainWindow : DoWindow
    {
        public RoleBaseMainWindow() 
        {
            LoadViewPrefab("RoleBase/RoleBaseMain.prefab");
        }
        /// <summary>
        /// System id of the tab last switched on; -1 means no tab is selected, so the first
        /// switch-on always passes the duplicate check in OnSwithBtn.
        /// </summary>
        int curSystemId = -1;
        RoleBaseMainComponent component;
        /// <summary>
        /// Child view tracking used only by CloseOpenedChildView: currentChildView is the latest
        /// view and openedChildView is the one that gets closed when another replaces it.
        /// </summary>
        BaseView currentChildView;
        BaseView openedChildView;
        SliderToggleGroupEX labelToggleGroup;

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new RoleBaseMainComponent(Transform);
            InitToggle();
        }
        void InitToggle()
        {
            // Tab order matters: SetTabView selects by index, so child 0 must stay the role-base
            // tab and child 1 the VIP tab.
            labelToggleGroup = component.typeGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnSwithBtn;
            labelToggleGroup.childs[0].data = SystemId.RoleBase;
            labelToggleGroup.childs[1].data = SystemId.VipPrivilege;

        }
        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var systemId = (int)labelToggleGroup.childs[i].data;
                // An id of 0 counts as always open and skips the SystemOpener check.
                bool canOpen = systemId == 0 || AOT.Singleton<SystemOpener>.Ins.IsOpened(systemId);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !canOpen);
                // The lock icon is shown exactly when the tab cannot open, and the callback passed
                // here shows the system's unlock tip.
                labelToggleGroup.childs[i].ToggleStateChange(canOpen, true, () =>
                {
                    TipsUtils.OpenTips(AOT.Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                });
            }
        }
        
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Any non-null data must be a boxed int tab index, or the cast throws.
            if (data != null)
            {
                SetTabView((int)data);
            }
            else
            {
                SetTabView(0);
            }
        }

        void SetTabView(int tabIndex)
        {
            // Only a request for tab 0 may be redirected; an explicit index of 1 is used as given.
            if (tabIndex == 0)
            {
                // Worked case: the VIP node's State is true, so tabIndex becomes 1. If the
                // VIP_Function node's State is also true, it goes back to 0, because the role-base
                // view hosts that node. With only the VIP node set, the window opens on the VIP
                // tab.
                if (AOT.Singleton<SystemOpener>.Ins.IsOpened(SystemId.VipPrivilege))
                {
                    var hD = AOT.Singleton<HDManager>.Ins.GetHDNode(SystemId.VipPrivilege);
                    if (hD != null && hD.State)
                    {
                        tabIndex = 1;
                    }
                    if (tabIndex == 1)
                    {
                        hD = AOT.Singleton<HDManager>.Ins.GetHDNode(SystemId.VipPrivilege_Function);
                        if (hD != null && hD.State)
                        {
                            tabIndex = 0;
                        }
                    }
                }
            }
            // Setting isOn goes through the toggle group, which calls OnSwithBtn to load the view.
            labelToggleGroup.childs[tabIndex].isOn = true;
        }

        protected override void OnShow()
        {
            base.OnShow(); 
            RefreshSystemOpen();
        }

        
        protected override void DoClose()
        {
            // Turns every toggle off before the fields are cleared. Resetting curSystemId to -1
            // keeps the duplicate guard in OnSwithBtn from blocking the same tab the next time the
            // window opens.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            openedChildView = null;
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = AOT.Singleton<Lang>.Ins.Get("概括");
            component.RoleTab1TxtT.text = AOT.Singleton<Lang>.Ins.Get("VIP");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            InitEvent();
        }

        void InitEvent()
        {
            component.close_Btn.OnClickEvent = () =>
            {
                Close();
            };
        }


        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // hD0 and hD1 sit on the tab labels, matching the nodes SetTabView checks: the
            // function node on the role-base tab and the VIP node on the VIP tab. They must be
            // released with the same ids in OnUnRegisterHD.
            AOT.Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(SystemId.VipPrivilege_Function), component.hD0.gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(SystemId.VipPrivilege), component.hD1.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            AOT.Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(SystemId.VipPrivilege_Function), component.hD0.gameObject);
            AOT.Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(SystemId.VipPrivilege), component.hD1.gameObject);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Declares the main container as this window's MainArea for the base window layout.
            areas.Add(AreaType.MainArea, component.mainContain.GetComponent<RectTransform>());
        }

        void OnSwithBtn(int index, bool isOn, object d)
        {
            // Toggles with no data carry no system id and are ignored.
            if (d == null)
            {
                return;
            }
            int systemId = (int)d;
            // Re-selecting the current tab does nothing, but switch-off events still pass through
            // so the old view is closed.
            if (systemId == curSystemId && isOn)
            {
                return;
            }
            // Only a switch-on changes curSystemId. A switch-off still reaches the switch below
            // and closes its view.
            if (isOn) curSystemId = systemId;
            switch (systemId)
            {
                case SystemId.RoleBase:
                    {
                        OnRoleBase(isOn);
                        break;
                    }
                case SystemId.VipPrivilege:
                    {
                        OnVipView(isOn);
                        break;
                    }
            }
        }

        void OnRoleBase(bool succ)
        {
            if (succ)
            {
                AOT.Singleton<ViewManager>.Ins.Open<RoleBaseView>(this.RootType, component.contain.transform);
            }
            else
            {
                AOT.Singleton<ViewManager>.Ins.Close<RoleBaseView>();
            }
        }

        void OnVipView(bool succ)
        {
            if (succ)
            {
                AOT.Singleton<ViewManager>.Ins.Open<VIPPrivilegeView>(this.RootType, component.contain.transform);
            }
            else
            {
                AOT.Singleton<ViewManager>.Ins.Close<VIPPrivilegeView>();
            }
        }

        void CloseOpenedChildView(BaseView view)
        {
            // Closes the previously recorded child view through UIController, then records the new
            // one as opened.
            currentChildView = view;
            if (openedChildView != null)
            {
                AOT.Singleton<UIController>.Ins.CloseView(openedChildView);
            }
            openedChildView = currentChildView;
        }

        protected override void Close()
        {
            base.Close();
        }
    }
}
