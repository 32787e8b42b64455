/*
 * Drives the full-screen entrance window of the gods-war activity. It shows the entry and activity
 * time ranges, a status countdown refreshed every second, and a reward preview that two tabs
 * switch between survival rewards and score rewards. Init binds the reward cells to
 * GodsFightPrizeItem, wires the go, quit and help buttons, caches limit activity 11 and tags the
 * tabs with ids 0 and 1. Show fills the time ranges and starts the RefreshTime loop, which hide
 * clears. SwitchView turns on the first tab, and the go button opens the activity and then closes
 * this window.
 */
using AOT;
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using WorldPosition = UnityEngine.Vector3;



namespace HotUpdate.Play
    
{
    public class GodsFightEnteranceWindow : DoWindow
    {
        private GodsFightEnteranceMainComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        
        private LoopScrollCellList RankGroup;
        private LoopScrollCellList RewardGroup;
        private LoopScrollCellList btnGroup;
        public TopRank topRank;
        /// <summary>
        /// Id of the tab whose list is loaded; it starts at -1, so the first tab switched on always
        /// loads.
        /// </summary>
        private int curSystemId = -1;
        private int TimeId;
        private LoopScrollCellList loopScrollCellList;
        public int type;
        
        public GodsFightEnteranceWindow() : base()
        {
            LoadViewPrefab("GodsFight/GodsFightEnteranceMain.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea,RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new GodsFightEnteranceMainComponent(Transform);
            
            RewardGroup = component.rankRewardView.GetComponent<LoopScrollCellList>();
            RewardGroup.SetItemLogicDelegate(()=>{return new GodsFightPrizeItem(this);});

            component.goBtn.OnClickEvent = OnBtnGo;
            component.quitBtn.OnClickEvent = Close;
            component.help_btn.OnClickEvent = OnOpenRulePop;
            // Cached once here and read by RefreshTop; RefreshTime looks the activity up again on
            // each tick.
            activityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(11);

            InitToggle();
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.helpTxt.text = Lang.Ins.Get("规则详情") ?? "";
            component.countDown.text = Lang.Ins.Get("参赛时间：");
            
            component.endCountDown.text = Lang.Ins.Get("活动时间：");
            
            component.bigTitle.text = Lang.Ins.Get("众神");
            component.smallTitle.text = Lang.Ins.Get("之战");
            component.goTxt.text = Lang.Ins.Get("参与活动");
            component.title.text = Lang.Ins.Get("奖励预览");
            // Each tab label is its child named Txt; tab 0 is survival and tab 1 is score,
            // matching the ids set in InitToggle.
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("生存奖励");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("积分奖励");
        }
        protected override void DoAdapt(float topHeight, float botHeight)
        {

            base.DoAdapt(topHeight,botHeight);
        }
        //界面打开时
        protected override void OnShow()
        {
            base.OnShow();
            RefreshTop();
            
            RefreshTime();
            // The first call fills the text at once, so it is not blank until the first tick.
            Timer.Loop(1,RefreshTime);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(RefreshTime);
        }
        public override void SwitchView(int systemId, object data=null)
        {
            base.SwitchView(systemId , data);
            labelToggleGroup.childs[0].isOn = true;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // These values arrive as the object argument of OnChildSwitch: 0 loads survival
            // rewards, any other id loads score rewards.
            labelToggleGroup.childs[0].data = 0 ;
            labelToggleGroup.childs[1].data = 1 ;
            
        }
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // A tab with no data is ignored; otherwise the data is unboxed as an int id.
            if (d == null) return;
            int id = (int)d;
            
            // Re-selecting the tab that is already current does not reload the list. Switch-off
            // events are ignored.
            if (!isOn || id == curSystemId) return;
            curSystemId = id;
            
            if (id == 0)
            {
                OnSurviveReward();
            }
            else
            {
                OnScoreReward();
            }
        }
        public void RefreshTop()
        {
            // Only the first entry of each time array is used: entry runs from startTime to
            // enterTime, and the activity from enterTime to endTime.
            component.timeTxt.text = TimeUtil.FormatTime5(activityItem.startTime[0]) + "-" + TimeUtil.FormatTime5(activityItem.enterTime[0]);
            
            component.EndCountDownTimeTxtT.text = TimeUtil.FormatTime5(activityItem.enterTime[0]) + "-" + TimeUtil.FormatTime5(activityItem.endTime[0]);
        }
 
        private void OnScoreReward()
        {
            List<GodsFightPrizeInfo> containers = ManagedSingleton<GodsFightData>.Ins.GetRankPrizeLs();
            RewardGroup.SetDataList(containers);
        }

        private void OnSurviveReward()
        {
            List<GodsFightPrizeInfo> containers = ManagedSingleton<GodsFightData>.Ins.GetLifePrizeLs();
            RewardGroup.SetDataList(containers);
        }
        void LoadShopBtn()
        {

            btnGroup.SetDataList(ManagedSingleton<EntranceData>.Ins.GetBottomData(119, TimeId));
        }
            
                
        void OnCurrencyChange(object data)
        {
            

            var type = (int)data;
        }
        private LimitActivityItem activityItem;
        /// <summary>
        /// Scans every point and keeps the first one with the smallest absolute gap, since ties
        /// fail the strict less-than; for 50 and {40, 60} it returns 40. The array needs at least
        /// one element, because timePoints[0] is read first.
        /// </summary>
        private static int FindClosestTimePoint(int currentTime, int[] timePoints)
        {
            int closestTime = timePoints[0];
            int minDifference = Math.Abs(currentTime - timePoints[0]);

            foreach (int timePoint in timePoints)
            {
                int difference = Math.Abs(currentTime - timePoint);
                if (difference < minDifference)
                {
                    minDifference = difference;
                    closestTime = timePoint;
                }
            }

            return closestTime;
        }
        private void OnTipProp()
        {
            TipsUtils.OpenCommonItemPop(topRank.GetItemId());
        }
        /// <summary>
        /// 规则弹窗
        /// </summary>
        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(92);
        }
        private void OnBtnGo()
        {
            ActivityUtils.OpenActivity(11);
            Close();
        }
        private void RefreshTime()
        {
            LimitActivityItem ActiveDb = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(11);
            // Start counts down to the current end, Notice counts down to the current start, and
            // any other state shows that the activity is over; both countdowns subtract server
            // time in the same units.
            if (ActiveDb.State == EActivityState.Start)
            {
                var etime = ActiveDb.GetCurEndTime();
                component.time.text = Lang.Ins.Get("距离活动结束还有:") + TimeUtil.FormatTime4(etime - ServerTime.Ins.Time);
            }
            else if (ActiveDb.State == EActivityState.Notice)
            {
                var stime = ActiveDb.GetCurStartTime();
                component.time.text = Lang.Ins.Get("距离活动开启还有:") + TimeUtil.FormatTime4(stime - ServerTime.Ins.Time);
            }
            else
            {
                component.time.text = Lang.Ins.Get("活动已结束");
            }
        }
    }       
}
