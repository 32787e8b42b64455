/*
 * Tracks the player's sign-in progress for two schemes, a monthly run of week-long daily sign-ins
 * and a separately timed special sign-in, and saves each to PlayFab user data as JSON. The setup
 * methods build or refresh state from a FishingEvent and the config tables. OnDailySign and
 * OnSpecialSign then claim a day through the shared SignEvent check, which allows one claim per
 * calendar day and only in index order. A successful claim grants drop rewards, sends an analytics
 * event and publishes OnSignEvent. If saved state is not assigned through the setters before setup
 * runs, setup starts fresh state and uploads it.
 */
using asap.core;
using cfg;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    //每日签到事件
    public class DailySignEvent
    {
        /// <summary>
        /// RedirectID of the FishingEvent that created this sign-in run.
        /// </summary>
        public int ID;
        /// <summary>
        /// Next day to claim; it rises by one per successful claim, so it also equals the number of
        /// claims so far.
        /// </summary>
        public int index;
        /// <summary>
        /// Day of year of the last claim, or -1 when nothing has been claimed yet.
        /// </summary>
        public int lastID;
        /// <summary>
        /// End time as a DateTime string; once it is earlier than now, the run counts as expired
        /// and setup replaces it.
        /// </summary>
        public string time; //签到时间 
    }

    //每月签到事件
    public class MonthlySignEvent
    {
        /// <summary>
        /// Successful daily claims this month, matched against SignDayAccount in TbMonthlySign to
        /// pay milestone rewards.
        /// </summary>
        public int index; //当前签到索引
        /// <summary>
        /// Month number taken from the offset UTC time; when it differs from the current month, the
        /// monthly count is reset.
        /// </summary>
        public int Monthly; //第几个月
        public DailySignEvent dailySignEvent; //每日签到事件
    }

    //存事件通知
    public class OnSignEvent
    {

    }

    public class SigninData
    {
        private Tables _tables;
        private DailySignEvent _newSignEvent;
        private MonthlySignEvent _monthlySignEvent;
        /// <summary>
        /// Zero when no event sign-in is active (see EventSignEnd).
        /// </summary>
        private int _eventSignID; //活跃签到ID

        public SigninData(Tables tables)
        {
            _tables = tables;
        }

        //每日签到
        public DailySignEvent dailySignEvent
        {
            // Null until SetDailySignEvent or the setter has created monthly state.
            get
            {
                if (_monthlySignEvent != null)
                {
                    return _monthlySignEvent.dailySignEvent;
                }
                return null;
            }
        }

        //活动签到
        public DailySignEvent newSignEvent
        {
            get { return _newSignEvent; }
            set { _newSignEvent = value; }
        }

        //每日签到信息
        public MonthlySignEvent monthlySignEvent
        {
            get { return _monthlySignEvent; }
            set { _monthlySignEvent = value; }
        }

        //活跃签到ID
        public int eventSignID
        {
            get
            {
                return _eventSignID;
            }
        }

        //每日签到开启
        public void SetDailySignEvent(FishingEvent t)
        {
            // b records whether anything changed, so the upload happens only when state was
            // created or reset.
            DateTime utcNow = ZZTimeHelper.UtcNow().UtcNowOffset();
            bool b = false;
            //初始化数据
            if (_monthlySignEvent == null)
            {
                _monthlySignEvent = new MonthlySignEvent();
                _monthlySignEvent.index = 0;
                _monthlySignEvent.Monthly = ZZTimeHelper.UtcNow().UtcNowOffset().Month;
                b = true;
            }

            //月签到
            if (_monthlySignEvent.Monthly != ZZTimeHelper.UtcNow().UtcNowOffset().Month)
            {
                DailySignEvent dailySignEvent = _monthlySignEvent.dailySignEvent;
                _monthlySignEvent = new MonthlySignEvent();
                _monthlySignEvent.index = 0;
                _monthlySignEvent.Monthly = ZZTimeHelper.UtcNow().UtcNowOffset().Month;
                _monthlySignEvent.dailySignEvent = dailySignEvent;
                b = true;
            }

            // A new weekly run starts only when there is none or the stored end time has passed.
            if (_monthlySignEvent.dailySignEvent == null
                || GlobalUtils.TryParseDateTime(_monthlySignEvent.dailySignEvent.time, ZZTimeHelper.UtcNow().UtcNowOffset()).Ticks < utcNow.Ticks)
            {
                //计算开启天数
                int day = (int)utcNow.DayOfWeek - 1;

                if (t.TimeDefinition is Weekly weekly)
                {
                    // Weekly.StartTime is used as a DayOfWeek number. Example: start 5 on
                    // Wednesday gives -2, so the run ends in 2 days, at Friday 00:00.
                    day = (int)utcNow.DayOfWeek - weekly.StartTime;
                }

                if (day < 0)
                {
                    day = -day;
                }
                else
                {
                    day = 7 - day;
                }

                _monthlySignEvent.dailySignEvent = new DailySignEvent();
                _monthlySignEvent.dailySignEvent.ID = t.RedirectID;
                _monthlySignEvent.dailySignEvent.lastID = -1;
                _monthlySignEvent.dailySignEvent.index = 0;
                // The end is midnight of the target day, formatted with ToString and later read
                // back by TryParseDateTime.
                _monthlySignEvent.dailySignEvent.time = utcNow.Date.AddDays(day).ToString();
                b = true;
            }

            if (b)
            {
                //更新后台数据
                PlayFabMgr.Instance.UpdateUserDataValue("MonthlySignEvent", JsonMapper.ToJson(_monthlySignEvent));
            }
        }

        //活跃签到活动开启
        public void SetEventSignEvent(FishingEvent t)
        {
            // Without a config row for the redirect ID, nothing changes and the event ID stays as
            // it was.
            SignInit signInit = _tables.TbSignInit.GetOrDefault(t.RedirectID);
            if (signInit != null)
            {
                _eventSignID = t.RedirectID;
                UITypes.EventSignupPopupPanel_2.SetType(signInit.SpecialSignName);
            }
        }

        //活跃签到活动结束
        public void EventSignEnd()
        {
            _eventSignID = 0;
            // Restores the panel's default type name after the event ends.
            UITypes.EventSignupPopupPanel_2.SetType("EventSignupPopupPanel_2");
        }

        //固定时间签到
        public void SetNewSignEvent(FishingEvent t)
        {
            // The popup type is updated on every call, even when the existing run is kept.
            DateTime utcNow = ZZTimeHelper.UtcNow().UtcNowOffset();
            if (_tables.TbSignInit.GetOrDefault(t.RedirectID) == null)
            {
                return;
            }

            SignInit signInit = _tables.TbSignInit.GetOrDefault(t.RedirectID);
            UITypes.EventSignupPopupPanel.SetType(signInit.SpecialSignName);
            if (_newSignEvent == null
                || GlobalUtils.TryParseDateTime(_newSignEvent.time, ZZTimeHelper.UtcNow().UtcNowOffset()).Ticks < utcNow.Ticks)
            {
                // Default run length is ten days; OnSpecialSign reports day_count as 10 minus the
                // days remaining.
                string newEndTime = utcNow.AddDays(10).ToString();
                if (t.TimeDefinition is FixedTime)
                {
                    // For fixed-time events, the end time recorded in FishingEventData is used
                    // when available.
                    if (GContext.container.Resolve<FishingEventData>().FixedTimeEventDic.TryGetValue(t.ID, out FixedTimeEvent fixedTime))
                    {
                        newEndTime = fixedTime.endTime;
                    }
                    else
                    {
                        FixedTime fixedTime2 = t.TimeDefinition as FixedTime;
                        // Otherwise StartTime is added as seconds, so 3600 ends the run one hour
                        // from now.
                        newEndTime = utcNow.AddSeconds(fixedTime2.StartTime).ToString();
                    }
                }
                else if (t.TimeDefinition is LimitedTime limitedTime)
                {
                    // Limited-time events end at their configured EndTime, parsed and then offset.
                    DateTime time = GlobalUtils.TryParseDateTime(limitedTime.EndTime, ZZTimeHelper.UtcNow()).UtcNowOffset();
                    newEndTime = time.ToString();
                }

                _newSignEvent = new DailySignEvent();
                _newSignEvent.lastID = -1;
                _newSignEvent.ID = t.RedirectID;
                _newSignEvent.index = 0;
                _newSignEvent.time = newEndTime;
                PlayFabMgr.Instance.UpdateUserDataValue("NewSignEvent", JsonMapper.ToJson(_newSignEvent));
            }

            // The red dot is refreshed on every call so it reflects the current day.
            SetNewSignRed();
        }

        //固定时间签到活动是否开启
        public bool NewSignEventIsOpen()
        {
            // Open only while the stored end time is still in the future; false when no run
            // exists.
            if (_newSignEvent != null)
            {
                DateTime time = GlobalUtils.TryParseDateTime(_newSignEvent.time, ZZTimeHelper.UtcNow().UtcNowOffset());
                return time.Ticks > ZZTimeHelper.UtcNow().UtcNowOffset().Ticks;
            }
            return false;
        }

        //固定时间签到活动(结束时间-当前时间)
        public TimeSpan NewSignEventEndTime()
        {
            // Needs _newSignEvent to be non-null; the result turns negative once the end time has
            // passed.
            DateTime time = GlobalUtils.TryParseDateTime(_newSignEvent.time, ZZTimeHelper.UtcNow().UtcNowOffset());
            return time - ZZTimeHelper.UtcNow().UtcNowOffset();
        }

        //每日签到
        public bool OnDailySign(int index, int DropID)
        {
            // Fails without a toast when no weekly run exists yet.
            if (_monthlySignEvent == null || _monthlySignEvent.dailySignEvent == null)
            {
                return false;
            }

            bool b = SignEvent(_monthlySignEvent.dailySignEvent, index);
            if (b)
            {
                // Counts claims across all weeks of the month, separately from the weekly index.
                _monthlySignEvent.index++;
                List<ItemData> items = GContext.container.Resolve<PlayerItemData>().AddItemByDrop(DropID);
                DateTime time1 = GlobalUtils.TryParseDateTime(_monthlySignEvent.dailySignEvent.time, ZZTimeHelper.UtcNow().UtcNowOffset());
                DateTime time2 = ZZTimeHelper.UtcNow().UtcNowOffset();
                TimeSpan timeSpan = time1 - time2;
                using (GEvent gEvent = GEvent.GameEvent("user_checkin"))
                {
                    // day_num is 7 minus the whole days left. Example: 5 days and some hours
                    // remaining gives Days 5, so day_num is 2.
                    gEvent.AddContent("day_num", 7 - timeSpan.Days).AddContent("day_count", _monthlySignEvent.dailySignEvent.index);

                    if (items != null)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            gEvent.AddContent(string.Format("item_{0}", items[i].id), items[i].count);
                        }
                    }
                }

                List<MonthlySign> monthlySigns = _tables.TbMonthlySign.DataList;
                // A milestone drop is paid when the monthly count equals SignDayAccount; break
                // stops at the first matching row.
                for (int i = 0; i < monthlySigns.Count; i++)
                {
                    if (_monthlySignEvent.index == monthlySigns[i].SignDayAccount)
                    {
                        GContext.container.Resolve<PlayerItemData>().AddItemByDrop(monthlySigns[i].DropID);
                        break;
                    }
                }
                GContext.Publish(default(game.ShowData));
                //更新后台数据
                PlayFabMgr.Instance.UpdateUserDataValue("MonthlySignEvent", JsonMapper.ToJson(_monthlySignEvent));
                // Published after the save so listeners see the updated state.
                GContext.Publish(new OnSignEvent());
            }
            return b;
        }

        //活跃签到
        public bool OnSpecialSign(int ID, int index, int DropID)
        {
            // Fails when no special run has been created.
            if (_newSignEvent == null)
            {
                return false;
            }
            bool b = SignEvent(_newSignEvent, index);
            if (b)
            {
                // Runs right after the claim so the red dot clears for today.
                SetNewSignRed();

                // Items are only looked up here; the explicit AddItem call below grants them after
                // the reward popup is published.
                List<ItemData> itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(DropID, -1);
                if (itemDatas != null)
                {
                    // Index 6 is the seventh, final day. The last SignDayList entry selects the
                    // SignReward whose Multiplier scales every count, so 100 with multiplier 3
                    // becomes 300.
                    if (index == 6)
                    {
                        List<int> rewardday = _tables.TbSignInit.GetOrDefault(ID).SignDayList;
                        SignReward signReward = _tables.TbSignReward.GetOrDefault(rewardday[rewardday.Count - 1]);
                        for (int i = 0; i < itemDatas.Count; i++)
                        {
                            itemDatas[i].count *= signReward.Multiplier;
                        }
                    }

                    GContext.Publish(new game.ShowData(itemDatas, game.RewardType.Normal));
                    GContext.container.Resolve<PlayerItemData>().AddItem(itemDatas);
                    GContext.Publish(default(game.ShowData));
                }

                PlayFabMgr.Instance.UpdateUserDataValue("NewSignEvent", JsonMapper.ToJson(_newSignEvent));
                GContext.Publish(new OnSignEvent());

                DateTime time1 = GlobalUtils.TryParseDateTime(_newSignEvent.time, ZZTimeHelper.UtcNow().UtcNowOffset());
                DateTime time2 = ZZTimeHelper.UtcNow().UtcNowOffset();
                TimeSpan timeSpan = time1 - time2;
                using (GEvent gEvent = GEvent.GameEvent("lv25_checkin"))
                {
                    // day_count assumes the ten-day default length used in SetNewSignEvent.
                    gEvent.AddContent("day_num", _newSignEvent.index).AddContent("day_count", 10 - timeSpan.Days);

                    if (itemDatas != null)
                    {
                        for (int i = 0; i < itemDatas.Count; i++)
                        {
                            // Only items 1001 and 1002 are reported, under their own keys; other
                            // rewards are left out of the event.
                            if (itemDatas[i].id == 1001)
                            {
                                gEvent.AddContent("reward_hook", itemDatas[i].count);
                            }
                            else if (itemDatas[i].id == 1002)
                            {
                                gEvent.AddContent("reward_cash", itemDatas[i].count);
                            }
                        }

                    }
                }
            }
            return b;
        }

        //固定时间签到更新红点
        private void SetNewSignRed()
        {
            // The dot shows while today has no claim yet and fewer than 7 days have been claimed.
            RedPointManager.Instance.SetRedPointState("Home.Sign", _newSignEvent.lastID != ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear && _newSignEvent.index < 7);
        }
        //签到
        private bool SignEvent(DailySignEvent data, int index)
        {
            // lastID holds a day of year, so a second claim on the same calendar day is refused
            // with a toast.
            if (data.lastID == ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear)
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_1"));
                return false;
            }

            // A claim is accepted only when index matches the next expected day; a mismatch
            // returns false with no toast and no change.
            if (index == data.index)
            {
                data.lastID = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
                data.index++;
                return true;
            }
            return false;
        }

        //每日签到是否开启
        public bool DailySignIsOpen()
        {
            // True once a weekly daily run exists, whether or not it has expired.
            return _monthlySignEvent != null && _monthlySignEvent.dailySignEvent != null;
        }
    }
}
