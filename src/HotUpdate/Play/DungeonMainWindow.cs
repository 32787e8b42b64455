/*
 * Shows a full-screen window with two dungeon tabs, each tab toggle carrying a system id that
 * decides whether it is locked. Showing the window refreshes those locks and then selects the
 * first tab. The toggle group reports each switch to OnChildSwitch, which opens or closes the
 * matching sub-view inside component.container. curSubId is shared by the switch handler, the help
 * button and OnHide, which resets it. A MainBot_Change listener closes the window when the
 * reported value is anything but 12.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;
using HotUpdate.UIExtern;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.Event;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class DungeonMainWindow : DoWindow
    {
        private DungeonMainComponent component;
        private ToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Index of the selected tab, or -1 when none is; only a turn-on event in OnChildSwitch
        /// changes it.
        /// </summary>
        private int curSubId = -1;

        public DungeonMainWindow()
        {
            LoadViewPrefab("Dungeon/DungeonMain.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new DungeonMainComponent(Transform);
            labelToggleGroup = component.toggleGroup;
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // RefreshSystemOpen reads these data values back as int system ids for the lock check;
            // the code expects at least two children.
            labelToggleGroup.childs[0].data = 12;
            labelToggleGroup.childs[1].data = 139;
            InitClickEvent();
        }

        public override bool LoadedCheck()
        {
            // Returns true when system item 12 is missing or its object is inactive, and false
            // only when it exists and is active.
            var main = AOT.Singleton<SystemOpener>.Ins.GetSystemItemBySystemId(12);
            if (main == null || !main.transform.gameObject.activeSelf)
            {
                return true;
            }

            return false;
        }

        #region Base
        protected override void OnShow()
        {
            base.OnShow();
            // Lock states are set before tab 0 is turned on, so the selection sees the current
            // open state.
            RefreshSystemOpen();
            labelToggleGroup.childs[0].isOn = true;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.MainBot_Change, OnVieChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.MainBot_Change, OnVieChange);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // The ids built here must match the ones released in OnUnRegisterHD: (12, 1) for the
            // first tab's HD child and (139) for the second.
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(12L, 1L), labelToggleGroup.childs[0].transform.Find("HD").gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(139L), labelToggleGroup.childs[1].transform.Find("HD").gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(12L, 1L));
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(139L));
        }

        protected override void OnHide()
        {
            // Resetting curSubId after all toggles go off keeps the next OnShow, which turns tab 0
            // on again, from being skipped by the early return in OnChildSwitch.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSubId = -1;
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("材料副本");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("多人副本");
        }
      
        #endregion

        private void InitClickEvent()
        {
            component.help_Btn.OnClickEvent = OnOpenRulePop;
        }

        private void OnVieChange(object data)
        {
            // The data is unboxed to int, so the event must carry an int. For example, 12 keeps
            // the window open, -1 closes it with CloseAC left as set, and any other value clears
            // CloseAC and then closes.
            var bot = (int)data;
            if(bot != 12)
            {
                if(bot != -1)
                {
                    CloseAC = null;
                }
                Close();
            }
        }

        private void OnChildSwitch(int index ,bool isOn, object d)
        {
            // Re-selecting the open tab is ignored. Off events leave curSubId unchanged and are
            // routed by it, not by index. For example, with tab 0 open, an off for 0 followed by
            // an on for 1 closes the material view and then opens the team view.
            if (index == curSubId && isOn)
                return;

            if(isOn)
                curSubId = index;

            switch (curSubId)
            {
                case 0:
                    OnBtnMaterialDungeon(isOn);
                    break;
                case 1:
                    OnBtnTeamDungeon(isOn);
                    break;
            }
        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var sysId = (int)labelToggleGroup.childs[i].data;
                var isOpened = AOT.Singleton<SystemOpener>.Ins.IsOpened(sysId, false);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpened);
                // sysId is declared inside the loop body, so each lambda keeps its own tab's id
                // for the locked-tab tip.
                labelToggleGroup.childs[i].ToggleStateChange(isOpened, true, 
                    () => { TipsUtils.OpenTips(AOT.Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(sysId)); });            }
        }

        #region BtnEvent

        private void OnBtnMaterialDungeon(bool succ)
        {
            if (succ)
            {
                component.group_Txt.text = AOT.Singleton<Lang>.Ins.Get("材料副本");
                AOT.Singleton<ViewManager>.Ins.Open<DungeonMaterialVeiw>(RootType, component.container.transform);
            }
            else
            {
                AOT.Singleton<ViewManager>.Ins.Close<DungeonMaterialVeiw>();
            }
        }

        private void OnBtnTeamDungeon(bool succ)
        {
            if(succ)
            {
                component.group_Txt.text = AOT.Singleton<Lang>.Ins.Get("多人副本");
                AOT.Singleton<ViewManager>.Ins.Open<TeamDungeonVeiw>(RootType, component.container.transform);
            }
            else
            {
                AOT.Singleton<ViewManager>.Ins.Close<TeamDungeonVeiw>();
            }
        }

        private void OnOpenRulePop()
        {
            // Any curSubId other than 0 shows the team dungeon rules, including -1 before a tab is
            // chosen.
            if(curSubId == 0)
                TipsUtils.OpenCommonRulePop(RuleDescribeId.DUNGEON, null);
            else
                TipsUtils.OpenCommonRulePop(RuleDescribeId.TEAM_DUNGEON, null);
        }
        #endregion

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Dictionary.Add throws if MainArea is already present.
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
