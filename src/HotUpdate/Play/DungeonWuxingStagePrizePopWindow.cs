/*
 * Shows the stage reward list for one wuxing dungeon in a scrolling list, with a claim-all button
 * and a countdown to the daily reward refresh. SwitchView receives the WuxingInfo and triggers
 * OnRefresh. OnRefresh positions the list and starts a once-per-second timer, which OnHide clears.
 * After a successful claim, the claim-all request's event redraws the list, and the daily reset
 * event redraws it and restarts the countdown.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using LitJson;
using System.Linq;

namespace HotUpdate.Play
{
    public class DungeonWuxingStagePrizePopWindow : DoWindow
    {
        private DungeonWuxingStagePrizePopComponent component;

        private WuxingInfo info;
        private LoopScrollCellList prizeScroll;
        private int countDown;
        
        public DungeonWuxingStagePrizePopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonWuxingStagePrizePop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea,RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            if (data == null)
                return;
            // A null payload returns early and keeps the previous info. Refresh reads info, so it
            // must be a WuxingInfo.
            info = data as WuxingInfo;
            OnRefresh();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonWuxingStagePrizePopComponent(Transform);
            prizeScroll = component.record_scroll.GetComponent<LoopScrollCellList>();
            // The scroll list creates one DungeonWuxingStagePrizeItem per visible cell and passes
            // this window to each.
            prizeScroll.SetItemLogicDelegate(() =>
            {
                return new DungeonWuxingStagePrizeItem(this);
            });
            component.close_btn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
            component.total_reward_btn.OnClickEvent = OnTotalRewardGet;
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            // Stops the loop that SetCountDown started, so the timer does not keep writing to a
            // hidden label.
            Timer.Clear(OnTimerUpdate);
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.total_txt.text = Lang.Ins.Get("全部领取") ?? "";
            component.title_txt.text = Lang.Ins.Get("阶段奖励") ?? "";
            component.state_txt.text = Lang.Ins.Get("阶段") ?? "";
            component.hurt_txt.text = Lang.Ins.Get("伤害") ?? "";
            component.reward_txt.text = Lang.Ins.Get("奖励") ?? "";
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok, Refresh);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, OnRefresh);
        }

        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok, Refresh);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, OnRefresh);
            base.OnUnRegister();
        }

        private void OnRefresh()
        {
            Refresh();
            SetCountDown();
        }

        /// <summary>
        /// Scrolls to the lowest claimable stage, or to the current level when nothing is
        /// claimable. The stage is converted to a zero-based index and clamped at 0. For example,
        /// claimable [5, 3] sorts to [3, 5] and gives index 2; level 0 gives -1, which becomes 0.
        /// This assumes stage n sits at list position n - 1.
        /// </summary>
        private void Refresh()
        {
            List<WuxingPrizeDB> list = info.PrizeDbList.Values.ToList();
            List<int> finish = info.GetTotalStageAwardLevel();
            int idx = info.level;
            if (finish.Count <= 0)
            {
                component.total_reward_btn.SetGray(false);
            }
            else
            {
                component.total_reward_btn.SetDefault();
                finish.Sort();
                idx = finish[0];
            }
            idx = idx - 1 < 0 ? 0 : idx - 1;
            prizeScroll.OnlySetData(list,idx,Alignment.Center);
            
        }

        private void SetCountDown()
        {
            // Called once right away so the label is filled before the first one-second tick.
            OnTimerUpdate();
            Timer.Loop(1f, OnTimerUpdate);
        }

        private void OnTimerUpdate()
        {
            DateTime dateMs = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            // Time left until the next midnight of the converted server date. For example, 2 h 5
            // min left uses the hour-and-minute format; 40 min uses the minute format; under a
            // minute falls through to the seconds text.
            TimeSpan timeSpan = (dateMs.Date.AddDays(1)) - dateMs;
            if (timeSpan.Hours > 0)
            {
                component.award_condition_txt.text = Lang.Ins.Get("奖励刷新倒计时：")
                                                     + Lang.Ins.Get("{0:D2}小时{1:D2}分", timeSpan.Hours,
                                                         timeSpan.Minutes);
            }
            else if (timeSpan.Minutes > 0)
            {
                component.award_condition_txt.text = Lang.Ins.Get("奖励刷新倒计时：")
                                                     + Lang.Ins.Get("{0:D2}分", timeSpan.Minutes);
            }
            else
            {
                component.award_condition_txt.text = Lang.Ins.Get("奖励刷新倒计时：")
                                                     + Lang.Ins.Get("timeFormat3", timeSpan.Seconds);
            }
        }

        /// <summary>
        /// Shows a tip when nothing is claimable, or when no damage has been recorded yet (maxHurt
        /// at or below 0). Only after both checks does it send the claim-all request for this type.
        /// </summary>
        private void OnTotalRewardGet()
        {
            if (info.GetTotalStageAwardLevel().Count == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未有可领取的奖励") ?? "");
                return;
            }
            if (info.maxHurt<=0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("需进行一次{0}副本",info.db.name));
                return;
            }
            BaseRequester<WuxingDungeonRequester>.Ins.DungeonPizeGetAll(info.type);
        }
    }
}
