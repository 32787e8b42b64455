/*
 * Defines the per-bead state used by MeridianData, the three-tab meridian window, and the module
 * that sets the system up. MeridianBeadInfo turns its next-level row into cost and condition
 * checks, which are used both by HD predicates and by the texts it builds. MeridianMainWindow
 * binds each tab to a system id, shows a tab's lock and HD object according to whether that system
 * is open, and opens or closes the matching view when a tab switches. MeridianModule registers the
 * responser, creates MeridianData's state and starts MeridianRequester, whose Initialize sends the
 * info request at once.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// State of one bead. Db is its current level row and NextDb the next one, null at the cap.
    /// CostItem and CostCount are the next upgrade's price, which MeridianData fills in.
    /// </summary>
    public class MeridianBeadInfo
    {
        public int Type { get; set; }
        public MeridianLevelDB Db { get; set; }
        public MeridianLevelDB NextDb { get; set; }
        public int Level;
        public int CostItem { get; set; }
        public int CostCount { get; set; }
        /// <summary>
        /// True only when the bead is below its cap and the bag holds at least CostCount of
        /// CostItem. For example, with 5 needed, holding 5 is true and holding 4 is false.
        /// </summary>
        public bool CanCost { get { return !IsMaxLevel && !(ManagedSingleton<BagData>.Ins.GetBagItemCount(CostItem) < CostCount); } }
        public bool IsMaxLevel { get; set; }

        /// <summary>
        /// Returns 2 when both condition types are nonzero and 1 when only the first is. It returns
        /// 0 otherwise, including a row with only conditionType2 set or no next row.
        /// </summary>
        public int GetConditionCount()
        {
            if (NextDb == null) return 0;

            if (NextDb.conditionType != 0 && NextDb.conditionType2 != 0)
            {
                return 2;
            }
            else if (NextDb.conditionType != 0)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// conditionType 1 needs the awaken stage to reach targetID, and type 2 needs bead targetID
        /// at level targetCount or higher. Any other type, or no next row, passes.
        /// </summary>
        public bool GetCondition1Status()
        {
            if (NextDb == null) { return true; }
            switch (NextDb.conditionType)
            {
                case 1: return IsCanAwakenStage(NextDb.targetID);
                case 2: return IsCanPerInfoLevel(NextDb.targetID, NextDb.targetCount);
                default: return true;
            }
        }
        /// <summary>
        /// Applies the same rules as GetCondition1Status to the second set of condition fields.
        /// </summary>
        public bool GetCondition2Status()
        {
            if (NextDb == null) { return true; }
            switch (NextDb.conditionType2)
            {
                case 1: return IsCanAwakenStage(NextDb.targetID2);
                case 2: return IsCanPerInfoLevel(NextDb.targetID2, NextDb.targetCount2);
                default: return true;
            }
        }
        /// <summary>
        /// Builds the rich-text line for the first condition, with one color tag when it is met and
        /// another when it is not. For type 2 the target bead is named through beadName[targetID -
        /// 1] of the current stage row, so targetID is 1-based. Returns null when there is no next
        /// row or the type is neither 1 nor 2.
        /// </summary>
        public string GetCondition1Des()
        {
            if (NextDb == null) { return null; }
            switch (NextDb.conditionType)
            {
                case 1:
                    if (IsCanAwakenStage(NextDb.targetID))
                    {
                        return "<color=#1cb11c>" + Singleton<Lang>.Ins.Get("觉醒阶段达到{0}阶(已完成)", NextDb.targetID) + "</color>";
                    }
                    else
                    {
                        return "<color=#4c4b48>" + Singleton<Lang>.Ins.Get("觉醒阶段达到{0}阶(未完成)", NextDb.targetID) + "</color>";
                    }
                case 2:
                    if (IsCanPerInfoLevel(NextDb.targetID, NextDb.targetCount))
                    {
                        return "<color=#1cb11c>" + string.Format(Singleton<Lang>.Ins.Get("{0}达到{1}级(已完成)"), Singleton<Lang>.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.beadName[NextDb.targetID - 1]), NextDb.targetCount) + "</color>";
                    }
                    else
                    {
                        return "<color=#4c4b48>" + string.Format(Singleton<Lang>.Ins.Get("{0}达到{1}级(未完成)"), Singleton<Lang>.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.beadName[NextDb.targetID - 1]), NextDb.targetCount) + "</color>";
                    }
                default: return null;
            }
        }
        /// <summary>
        /// Mirrors GetCondition1Des using the second condition fields.
        /// </summary>
        public string GetCondition2Des()
        {
            if (NextDb == null) { return null; }
            switch (NextDb.conditionType2)
            {
                case 1:
                    if (IsCanAwakenStage(NextDb.targetID2))
                    {
                        return "<color=#1cb11c>" + Singleton<Lang>.Ins.Get("觉醒阶段达到{0}阶(已完成)", NextDb.targetID2) + "</color>";
                    }
                    else
                    {
                        return "<color=#4c4b48>" + Singleton<Lang>.Ins.Get("觉醒阶段达到{0}阶(未完成)", NextDb.targetID2) + "</color>";
                    }
                case 2:
                    if (IsCanPerInfoLevel(NextDb.targetID2, NextDb.targetCount2))
                    {
                        return "<color=#1cb11c>" + string.Format(Singleton<Lang>.Ins.Get("{0}达到{1}级(已完成)"), Singleton<Lang>.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.beadName[NextDb.targetID2 - 1]), NextDb.targetCount2) + "</color>";
                    }
                    else
                    {
                        return "<color=#4c4b48>" + string.Format(Singleton<Lang>.Ins.Get("{0}达到{1}级(未完成)"), Singleton<Lang>.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.beadName[NextDb.targetID2 - 1]), NextDb.targetCount2) + "</color>";
                    }
                default: return null;
            }
        }
        bool IsCanAwakenStage(int stage) { return ManagedSingleton<AwakenData>.Ins.Stage >= stage; }
        /// <summary>
        /// True when bead type has reached the given level; for example, needing 10 with the bead
        /// at 12 passes.
        /// </summary>
        bool IsCanPerInfoLevel(int type, int level) { var info = ManagedSingleton<MeridianData>.Ins.GetInfo(type); if (info == null) return false; if (info.Level >= level) { return true; } return false; }
    }
    /// <summary>
    /// Full-screen window whose three toggles are bound in InitToggle to Meridian_Main,
    /// Meridian_Stone and Meridian_StoneForge. Switching a toggle opens or closes that system's
    /// view.
    /// </summary>
    public class MeridianMainWindow : DoWindow
    {
        public MeridianMainWindow() : base()
        {
            LoadViewPrefab("Meridian/MeridianMain.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        /// <summary>
        /// When given, data is a system id boxed as int and turns on the matching toggle. An id
        /// none of the three cases names leaves the toggles untouched, and null turns on the first
        /// toggle.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                switch ((int)data)
                {
                    case SystemId.Meridian_Main:
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case SystemId.Meridian_Stone:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                    case SystemId.Meridian_StoneForge:
                        labelToggleGroup.childs[2].isOn = true;
                        break;
                }
            }
            else
            {
                labelToggleGroup.childs[0].isOn = true;
            }
        }
        MeridianMainComponent component;
        HotUpdate.UIExtern.SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Creates the component and labelToggleGroup. Every other member that indexes
        /// labelToggleGroup.childs relies on this having run.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new MeridianMainComponent(Transform);
            IsFullScreen = true;

            component.quiBtn.OnClickEvent = Close;
            InitToggle();
        }
        /// <summary>
        /// Turning all toggles off and resetting curSystemId to -1 lets the next opening's toggle
        /// pass OnChildSwitch's same-tab check, so its view opens again.
        /// </summary>
        protected override void DoClose()
        {
            HotUpdate.UIExtern.ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSystemId = -1;
            base.DoClose();
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Toggle locks are refreshed each time the window is shown.
            RefreshSystemOpen();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Singleton<Lang>.Ins.Get("经脉");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Singleton<Lang>.Ins.Get("仙石");
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Singleton<Lang>.Ins.Get("升星");
        }
        protected override void OnRegister()
        {
            base.OnRegister();

        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();

        }
        /// <summary>
        /// For each open system, binds its toggle's HD object to a node. The Meridian_Main toggle
        /// uses the (Meridian_Main, Meridian_Main) group node that holds the per-bead nodes, and
        /// the others use the node of their own system id. A closed system's HD object is hidden.
        /// </summary>
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();

            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hd = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if (Singleton<SystemOpener>.Ins.IsOpened((int)labelToggleGroup.childs[i].data, false))
                {
                    if ((int)labelToggleGroup.childs[i].data == SystemId.Meridian_Main)
                    {
                        Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(SystemId.Meridian_Main, SystemId.Meridian_Main), hd);
                    }
                    else
                    {
                        Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID((long)(int)labelToggleGroup.childs[i].data), hd);
                    }
                }
                else
                {
                    GameObjectUtil.SetActive(hd, false);
                }
            }
        }
        /// <summary>
        /// Releases the same nodes for every toggle, whether its system is open or not.
        /// </summary>
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hd = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if ((int)labelToggleGroup.childs[i].data == SystemId.Meridian_Main)
                {
                    Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(SystemId.Meridian_Main, SystemId.Meridian_Main), hd);
                }
                else
                {
                    Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID((long)(int)labelToggleGroup.childs[i].data), hd);
                }
            }
        }
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<HotUpdate.UIExtern.SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            labelToggleGroup.childs[0].data = SystemId.Meridian_Main;
            labelToggleGroup.childs[1].data = SystemId.Meridian_Stone;
            labelToggleGroup.childs[2].data = SystemId.Meridian_StoneForge;
        }
        /// <summary>
        /// Shows each toggle's lock image when its system is closed. The callback passed to
        /// ToggleStateChange shows the not-open tip, or a separate text for
        /// SystemNotOpen_ComingSoon.
        /// </summary>
        private void RefreshSystemOpen()
        {
            for (var i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var systemId = (int)labelToggleGroup.childs[i].data;
                var isOpen = Singleton<SystemOpener>.Ins.IsOpened(systemId, false);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    if (systemId != SystemId.SystemNotOpen_ComingSoon)
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                    }
                    else
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("敬请期待"));
                    }
                });
            }
        }
        private int curSystemId = -1;
        /// <summary>
        /// Ignores toggles without data and a repeated turn-on of the current one; a turn-off
        /// always reaches its case and closes that view. Example: with Meridian_Main current, an on
        /// event for Meridian_Main returns early, while one for Meridian_Stone records
        /// Meridian_Stone and opens the stone view.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (d == null) return;
            int data = (int)d;
            if (data == curSystemId && isOn) return;
            if (isOn)
            {
                curSystemId = data;
            }
            switch (data)
            {
                case SystemId.Meridian_Main:
                    OnBtnView(isOn);
                    break;
                case SystemId.Meridian_Stone:
                    OnOpenStoneView(isOn);
                    break;
                case SystemId.Meridian_StoneForge:
                    OnOpenStoneForgeView(isOn);
                    break;
            }
        }
        public int CurEqyuipType = 0;
        /// <summary>
        /// Opens the view under component.root or closes it; the two handlers below follow the same
        /// pattern for their own views.
        /// </summary>
        public void OnBtnView(bool isOn)
        {
            if (isOn)
            {
                Singleton<ViewManager>.Ins.Open<MerdianView>(RootType, component.root.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MerdianView>();
            }
        }
        public void OnOpenStoneView(bool isOn)
        {
            if (isOn)
            {
                Singleton<ViewManager>.Ins.Open<MeridianStoneView>(RootType, component.root.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MeridianStoneView>();
            }
        }
        public void OnOpenStoneForgeView(bool isOn)
        {
            if (isOn)
            {
                Singleton<ViewManager>.Ins.Open<MeridianStoneForgeView>(RootType, component.root.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MeridianStoneForgeView>();
            }
        }
    }

    public class MeridianModule : SystemSingleton<MeridianModule>
    {
        /// <summary>
        /// systemId is set before LoadDB and InitSystem run the module's setup.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            systemId = SystemId.Meridian_Main;
            LoadDB();
            InitSystem();
        }

        /// <summary>
        /// Removes the system-open event handling before the base cleanup.
        /// </summary>
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }


        /// <summary>
        /// OnInitModule runs right after the base load.
        /// </summary>
        protected override void LoadDB()
        {
            base.LoadDB();
            OnInitModule();
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
        }
        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
        }

        /// <summary>
        /// The responser is added and MeridianData is initialized before
        /// MeridianRequester.Initialize sends the info request, which therefore goes out last.
        /// </summary>
        void OnInitModule()
        {
            Singleton<SocketModule>.Ins.AddResponser<MeridianResponser>();
            ManagedSingleton<MeridianData>.Ins.Initialize();
            BaseRequester<MeridianRequester>.Ins.Initialize();
        }
    }
}
