/*
 * Full-screen settings window with two tabs, game settings (data 0) and account settings (data 1),
 * held in a SliderToggleGroupEX. Turning a tab on opens SettingBaseView or SettingAccountView
 * inside component.contain, and turning it off closes that view. curSystemId remembers the
 * selected tab and drives the header text, the localized refresh and which help rule opens (57 or
 * 58). SwitchView selects the tab given as data, or tab 0. DoClose turns all toggles off and
 * resets curSystemId to −1, so the next opening selects a tab afresh.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SettingMainWindow : DoWindow
    {
        private SettingMainComponent component;


        /// <summary>
        /// −1 means no tab is selected yet; OnSwithBtn updates it only when a tab turns on.
        /// </summary>
        private int curSystemId = -1;
        public SettingMainWindow()
        {
            LoadViewPrefab("Setting/SettingMain.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;

            component = new SettingMainComponent(this.Transform);

            GameObjectUtil.SetActive(component.hD0.gameObject , false);
            GameObjectUtil.SetActive(component.hD1.gameObject , false);
            InitToggle();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Singleton<Lang>.Ins.Get("游戏设置");
            component.RoleTab1TxtT.text = Singleton<Lang>.Ins.Get("账号设置");
            // The header follows the selected tab. With no tab selected (−1), it shows the account
            // settings text.
            if(curSystemId == 0)
                component.group_Txt.text = Singleton<Lang>.Ins.Get("游戏设置");
            else
                component.group_Txt.text = Singleton<Lang>.Ins.Get("账号设置");
        }

        #region Toggle
        UIExtern.SliderToggleGroupEX labelToggleGroup;
        private void InitToggle()
        {
            labelToggleGroup = component.typeGroup.GetComponent<HotUpdate.UIExtern.SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnSwithBtn;
            // These data values are the ids OnSwithBtn switches on; a child with null data is
            // ignored there.
            labelToggleGroup.childs[0].data = 0;
            labelToggleGroup.childs[1].data = 1;
        }
        #endregion

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                int systemId;
                systemId = 0;
                // With systemId set to 0, isOpen is true, so each tab's Lock_Ima is hidden and
                // each toggle is passed true. The callback hands systemId to the unopened-system
                // tip.
                bool isOpen = systemId == 0 || Singleton<SystemOpener>.Ins.IsOpened(systemId);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                });

            }
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data is read as an index into childs, so it must be 0 or 1; null selects the first
            // tab.
            if (data != null)
            {
                SetTabView((int)data);
            }
            else
            {
                SetTabView(0);
            }
        }

        private void SetTabView(int tabIndex)
        {
            labelToggleGroup.childs[tabIndex].isOn = true;
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshSystemOpen();
        }

        protected override void DoClose()
        {
            // Turns every toggle off, then clears the child view references so
            // CloseOpenedChildView has nothing left to close on the next opening.
            HotUpdate.UIExtern.ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            openedChildView = null;
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            InitEvent();
        }


        private void InitEvent()
        {
            // Close and help buttons are wired each time the window registers.
            component.close_Btn.OnClickEvent = Close;
            component.help_Btn.OnClickEvent = OnOpenHelp;

            
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }


        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers mainContain as the MainArea rect for this window's area layout.
            areas.Add(AreaType.MainArea, component.mainContain.GetComponent<RectTransform>());
        }

        private void OnOpenHelp()
        {
            // Rule 57 is shown for the game settings tab and 58 otherwise, including when no tab
            // is selected.
            TipsUtils.OpenCommonRulePop(curSystemId == 0 ? 57 : 58);
        }

        /// <summary>
        /// 切换按钮
        /// </summary>
        private void OnSwithBtn(int index, bool isOn ,object d)
        {
            // The cast below expects the child's data to be an int; toggles with no data do
            // nothing.
            if (d == null)
                return;
            int systemId = (int)d;
            // Re-selecting the current tab is ignored, but a turn-off for any tab still passes
            // through and closes that tab's view.
            if (systemId == curSystemId && isOn)
                return;

            if (isOn)
                curSystemId = systemId;

            switch (systemId)
            {
                case 0:
                    OnSettingBase(isOn);
                    break;
                case 1:
                    OnAccountView(isOn);
                    break;
            }
            if (systemId == 0)
                component.group_Txt.text = Singleton<Lang>.Ins.Get("游戏设置");
            else
                component.group_Txt.text = Singleton<Lang>.Ins.Get("账号设置");
        }

        private void OnSettingBase(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<SettingBaseView>(RootType, component.contain.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<SettingBaseView>();
            }
        }

        private void OnAccountView(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<SettingAccountView>(RootType, component.contain.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<SettingAccountView>();
            }
        }
        /// <summary>
        /// 保持只开一个界面
        /// </summary>
        private void CloseOpenedChildView(UI.BaseView view)
        {
            // Records the new view and closes the previously opened one if there is one, then
            // stores the new view as opened, so at most one child view stays open through this
            // method.
            currentChildView = view;

            if (openedChildView != null)
                Singleton<HotUpdate.UI.UIController>.Ins.CloseView(openedChildView);

            openedChildView = currentChildView;
        }

        private UI.BaseView currentChildView;
        private UI.BaseView openedChildView;

        protected override void Close()
        {
            base.Close();
        }
    }
}
