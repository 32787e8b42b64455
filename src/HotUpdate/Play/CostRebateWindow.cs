/*
 * Shows one cost rebate entry in a window: a sorted list of its reward tiers, a bottom tab list,
 * and a countdown to the entry's end time. OnInited builds the widget wrapper and the list item
 * factories; SwitchView then binds an entry id passed as data and starts the countdown, which
 * OnHide stops.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class CostRebateWindow : DoWindow
    {
        private CostRebateComponent component;
        private LoopScrollCellList container;
        private CallRebateInfo info;
        private LoopScrollCellList activityGroup;
        private int timeId;

        public CostRebateWindow() 
        {
            LoadViewPrefab("CostRebate/CostRebate.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int entry id; any other type makes this cast throw.
            timeId = (int)data;
            info = ManagedSingleton<CostRebateData>.Ins.GetInfo(timeId);
            component.tips_txt.text = info.subInfos[0].tips;
            // Sorts the stored list in place: claimable tiers first, then unclaimed before
            // claimed, then by subId. E.g. claimed tier 1, claimable tier 2 and unfinished tier 3
            // end up as 2, 3, 1.
            info.subInfos.Sort((a, b) =>
            {
                int c = b.hasPrize.CompareTo(a.hasPrize);
                if (c != 0)
                {
                    return c;
                }
                c = a.prizeStatue.CompareTo(b.prizeStatue);
                if (c != 0)
                {
                    return c;
                }
                return a.subId.CompareTo(b.subId);
            });
            container.SetDataList(info.subInfos);
            RefreshPresent();
            // Called once directly so the text appears at once, then repeated by the timer.
            StartDownTime();
            Timer.Loop(1, StartDownTime);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CostRebateComponent(Transform);
            container = component.container.GetComponent<LoopScrollCellList>();
            container.SetItemLogicDelegate(() => { return new CostRebateItem(this); });
            activityGroup = component.activityGroup.GetComponent<LoopScrollCellList>();
            activityGroup.SetItemLogicDelegate(() => { return new CostRebateTabItem(this); });
            component.quitBtn.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("消耗返利");
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(StartDownTime);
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
        /// Stops its own timer once the end time has passed, leaving the last text shown.
        /// </summary>
        private void StartDownTime()
        {
            if(info.endTime <= Singleton<ServerTime>.Ins.Time)
            {
                Timer.Clear(StartDownTime);
                return;
            }
            component.time_txt.text = "剩余时间：" + TimeUtil.FormatTime3(info.endTime - Singleton<ServerTime>.Ins.Time);
        }

        /// <summary>
        /// Tabs come from EntranceData for system 152 and the current entry id.
        /// </summary>
        private void RefreshPresent()
        {
            activityGroup.SetDataList(ManagedSingleton<EntranceData>.Ins.GetBottomData(152, timeId));
        }
    }
}
