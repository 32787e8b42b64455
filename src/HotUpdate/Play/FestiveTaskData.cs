/*
 * Holds the state of the seven-day festive task activity. FestiveTaskInfo models one task with its
 * progress, claim flag and display prize. FestiveTaskData keeps tasks by id and by zero-based day,
 * along with score milestones, prize entries and per-day score claim flags. Data is loaded through
 * ClearTask, AddTask, AddPrizeInfo and AddScoreInfo. SetProgress, SetTaskPrizeStatus and
 * SetDayPrizeStatus then change single entries and raise events only when a value actually
 * changes. RegisterHD builds HDManager nodes under the root for system 129, one per task day and
 * one per score milestone, which re-evaluate TaskCanGetPrize or ScoreCanGetPrize when those events
 * fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// One task row. Tasks of type 6 can also count progress locally through a kill handler on
    /// TaskModule.
    /// </summary>
    public class FestiveTaskInfo
    {
        #region field
        public int Id { get; set; }
        public int group { get; set; }
        public int openDay { get; set; }
        public int prizeType { get; set; }
        public int type { get; set; }
        public int targetID { get; set; }
        public int targetCount { get; set; }
        public int Index { get; set; }
        public bool HasGetPrize { get; set; }
        public int Progress { get; set; }
        /// <summary>
        /// Prevents subscribing this instance's kill handler more than once.
        /// </summary>
        private bool AddInKill = false;
        GrowingUpTaskAwardDB rewardDB;
        /// <summary>
        /// Setting RewardDB also recomputes ShowPrizeId and ShowPrizeCount.
        /// </summary>
        public GrowingUpTaskAwardDB RewardDB
        {
            get => rewardDB;
            set
            {
                rewardDB = value;
                GetPrize();
            }
        }
        /// <summary>
        /// A task is complete when Progress reaches targetCount, so a targetCount of 0 makes it
        /// complete from the start.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return this.Progress >= this.targetCount;
            }
        }

        public int ShowPrizeId { get; private set; }
        public BigInt ShowPrizeCount { get; private set; }
        #endregion

        #region 网络协议参数
		public List<int> extraArgs = new List<int>();

        public List<string> paramls = new List<string>();
        #endregion

        /// <summary>
        /// Item prizes take priority over currency prizes, and when a dictionary has several
        /// entries the last one enumerated is kept. A null RewardDB, or both dictionaries null,
        /// leaves the previous values in place.
        /// </summary>
        private void GetPrize()
        {
            if (RewardDB == null) return;
            if (RewardDB.PRIZE_ItemStruct2 != null)
            {
                foreach (var item in RewardDB.PRIZE_ItemStruct2)
                {
                    ShowPrizeId = item.Key;
                    ShowPrizeCount = item.Value;
                }
            }
            else if (RewardDB.PRIZE_CurrencyStruct != null)
            {
                foreach (var item in RewardDB.PRIZE_CurrencyStruct)
                {
                    ShowPrizeId = item.Key;
                    ShowPrizeCount = item.Value;
                }
            }
        }

        public void KillMonsterTargetHandle()
        {
            // Only type 6 tasks subscribe, and only once per instance.
            if (type == 6 && !AddInKill)
            {
                AddInKill = true;
                ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }

        private void OnKillMonsterTargetHandle(int target, int count)
        {
            // Adds count and clamps at targetCount: progress 8 of 10 plus 5 gives 10. It then
            // raises the progress event with this task's Id.
            Progress += count;
            if (Progress >= targetCount)
            {
                Progress = targetCount;
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Festive_Task_Progress_Update,null,Id);
        }

        public void KillRemoveHandle()
        {
            // AddInKill stays true, so KillMonsterTargetHandle will not subscribe this instance
            // again.
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
        }
    }

    /// <summary>
    /// Singleton store that also registers itself with LimitPrizeManager as the FESTIVETASK
    /// handler.
    /// </summary>
    public class FestiveTaskData : DataSingleton<FestiveTaskData>, LimitPrizeHandler
    {
        public int id;
        /// <summary>
        /// Number of days since OpenDate, set by SetOpenDate. IsOpenedDay compares zero-based days
        /// against it.
        /// </summary>
        int OpenenDay;
        int curScore;


        /// <summary>
        /// Tasks by id. AddTask uses Add, so a duplicate id throws ArgumentException.
        /// </summary>
        Dictionary<int, FestiveTaskInfo> dicTask = new Dictionary<int, FestiveTaskInfo>();
        /// <summary>
        /// Zero-based day (openDay-1) mapped to task ids in insertion order, and reordered by
        /// RefreshTask. Several loops run 0..Count-1 and index directly, so days must be contiguous
        /// from 0.
        /// </summary>
        Dictionary<int, List<int>> dicDayTask = new Dictionary<int, List<int>>();
        /// <summary>
        /// Keyed by prize type, so a duplicate type throws in AddPrizeInfo.
        /// </summary>
        Dictionary<int, FestivePrizeInfo> PrizeList = new Dictionary<int, FestivePrizeInfo>();
        List<FestiveScoreInfo> ScoreList = new List<FestiveScoreInfo>();
        /// <summary>
        /// Seven score milestone claim flags, all false at first. ClearTask and Clean do not reset
        /// them.
        /// </summary>
        List<bool> lstScorePrizeStatus = Enumerable.Repeat(false,7).ToList();

        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public long OpenDay { get; set; }
        public DateTime OpenDate { get; private set; }

        public int CurScore
        {
            get => curScore;
            set
            {
                // Festive_ScoreUpdate fires only on an actual change, which limits score node
                // refreshes.
                if (curScore == value) return;
                curScore = value;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Festive_ScoreUpdate);
            }
        }

        public int ProrityDay { get; private set; } //优先查看进度的页面
        public int TotalScore { get; private set; }
        public int DAYCOUNT = 7;

        public override void Initialize()
        {
            base.Initialize();
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.FESTIVETASK, this);
            // Requests info from SevenDayRequester once the function views are ready if system 129
            // is open, or later when 129 opens.
            Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_View_Inited, () =>
            {
                if (Singleton<SystemOpener>.Ins.IsOpened(129))
                {
                    BaseRequester<SevenDayRequester>.Ins.GetInfo();
                }
            });
            Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, (object data) =>
            {

                if ((int)data == 129)
                {
                    BaseRequester<SevenDayRequester>.Ins.GetInfo();
                }
            });
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, () =>
            {
                //刷每日就获取数据
                BaseRequester<FestiveTaskRequester>.Ins.GetTaskData();
            });
         
            // With no task days loaded, node building waits for the Festive_Get_Data event;
            // otherwise the nodes are built now.
            if (dicDayTask.Count == 0)
                Singleton<EventModule>.Ins.WatchEvent(EventId.Festive_Get_Data, RegisterHD, 1);
            else
                RegisterHD();
        }

        /// <summary>
        /// Clears tasks, days, score milestones and prizes before a new load. The score claim flags
        /// and OpenenDay are kept.
        /// </summary>
        public void ClearTask()
        {
            dicDayTask.Clear();
            dicTask.Clear();
            ScoreList.Clear();
            PrizeList.Clear();
        }
        public void AddTask(FestiveTaskInfo info)
        {
            // openDay is 1-based in the data and stored zero-based, so openDay 1 becomes day 0.
            int day = info.openDay -1;
            int id = info.Id;

            if (!dicDayTask.ContainsKey(day))
            {
                dicDayTask.Add(day, new List<int>());
            }
            dicDayTask[day].Add(id);

            dicTask.Add(id, info);
        }
        public void AddPrizeInfo(FestivePrizeInfo info)
        {
            PrizeList.Add(info.type, info);
        }
        public void AddScoreInfo(FestiveScoreInfo info)
        {
            ScoreList.Add(info);
        }
        /// <summary>
        /// Clean clears only the two task maps; score and prize lists stay until ClearTask.
        /// </summary>
        public override void Clean()
        {
            dicTask.Clear();
            dicDayTask.Clear();
            base.Clean();
        }

        void RegisterHD()
        {
            // The root node is removed before children are added again under the same root id.
            Singleton<HDManager>.Ins.RemoveNode(HDManager.GetHDID(129L));
            long rootID = HDManager.GetHDID(129L);
            for (int i = 0; i < dicDayTask.Count; i++)
            {
                // Copied on each pass so each lambda checks its own day rather than the final loop
                // value.
                int day = i;
                var node = Singleton<HDManager>.Ins.AddNode(rootID, HDManager.GetHDID(129L, day),
                    () => { return TaskCanGetPrize(day); });
                node.RegisterEvent(EventId.Festive_Task_Prize_Status_Update);
                node.RegisterEvent(EventId.Festive_Task_Progress_Update);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 129));
                node.FreshState();
            }

            for (int i = 0; i < ScoreList.Count; i++)
            {
                int day = i;
                // Score nodes use ids offset by 100 to keep them apart from task-day ids, so
                // milestone 2 uses 102.
                var node = Singleton<HDManager>.Ins.AddNode(rootID, HDManager.GetHDID(129L, day + 100),
                    () => { return ScoreCanGetPrize(day); });
                node.RegisterEvent(EventId.Festive_Score_Prize_Status_Update);
                node.RegisterEvent(EventId.Festive_ScoreUpdate);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 129));
                node.FreshState();
            }
        }

        public void SetOpenDate(long t)
        {
            OpenDate = TimeUtil.GetDateMs(t);
            DateTime nowDate = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            // Today's midnight minus OpenDate, rounded up to whole days. Opened earlier today
            // gives -0.x, which rounds to 0. Opened at 10:00 yesterday gives 14 hours, which
            // rounds to 1.
            OpenenDay = (int)Math.Ceiling((nowDate.Date - OpenDate).TotalDays);
        }

        public bool IsOpenedDay(int day)
        {
            // day is zero-based, so day 0 counts as open from the first day.
            return day <= OpenenDay;
        }

        public void SetProgress(int id, int progress)
        {
            if (dicTask.ContainsKey(id))
            {
                if (dicTask[id].Progress != progress)
                {
                    dicTask[id].Progress = progress;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.Festive_Task_Progress_Update, null, id);
                    // Only exact equality with targetCount on a type 6 task removes its kill
                    // handler.
                    if (dicTask[id].Progress == dicTask[id].targetCount &&
                        dicTask[id].type == 6)
                    {
                        dicTask[id].KillRemoveHandle();
                    }
                }
            }
        }


        public void SetTaskPrizeStatus(int id, bool hasGet)
        {
            if (dicTask.ContainsKey(id))
            {
                if (dicTask[id].HasGetPrize != hasGet)
                {
                    dicTask[id].HasGetPrize = hasGet;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.Festive_Task_Prize_Status_Update, null, id);
                    // Claiming changes which day should be shown first, so ProrityDay is
                    // recomputed.
                    GetProrityDay();
                }
            }
        }

        /// <summary>
        /// First pass picks the earliest day with a completed, unclaimed task. Otherwise it scans
        /// from the last day backward for an opened day that still has an unfinished task. The scan
        /// stops at the first unopened day it meets, and the fallback is 0.
        /// </summary>
        public void GetProrityDay()
        {
            for (int i = 0; i < dicDayTask.Count; i++)
            {
                foreach (var item in dicDayTask[i])
                {
                    if (dicTask[item].IsCompleted && !dicTask[item].HasGetPrize)
                    {
                        ProrityDay = i;
                        return;
                    }
                }
            }
            for (int i = dicDayTask.Count - 1; i >= 0; i--)
            {
                if (IsOpenedDay(i) == false) break;
                foreach (var item in dicDayTask[i])
                {
                    if (!dicTask[item].IsCompleted)
                    {
                        ProrityDay = i;
                        return;
                    }
                }

            }
            ProrityDay = 0;
        }

        public void SetDayPrizeStatus(int day, bool hasGet)
        {
            // Out-of-range days are ignored, and the event carries the day index.
            if (day < 0 || day >= lstScorePrizeStatus.Count) return;
            if (lstScorePrizeStatus[day] != hasGet)
            {
                lstScorePrizeStatus[day] = hasGet;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Festive_Score_Prize_Status_Update, null, day);
            }
        }


        public FestiveTaskInfo GetDayTask(int day, int index)
        {
            // Returns null for a day outside 0..DAYCOUNT-1, a day with no tasks, or an index past
            // the list.
            if (day < 0 || day >= DAYCOUNT || index < 0) return null;
            if (!dicDayTask.ContainsKey(day)) return null;
            if (index >= dicDayTask[day].Count) return null;
            return dicTask[dicDayTask[day][index]];
        }

        public string GetTopBg()
        {
            if (dicTask.Count == 0) return "";
            var first = dicTask.First();
            // Returns paramls[3] of the first entry in dictionary order, so that task's paramls
            // needs at least four entries.
            return first.Value.paramls[3];
        }

        public string GetCommonBg()
        {
            if (dicTask.Count == 0) return "";
            var first = dicTask.First();
            // Same first entry as GetTopBg, reading paramls[4].
            return first.Value.paramls[4];
        }

        /// <summary>
        /// Comparer used by RefreshTask: unclaimed tasks first, and among them completed ahead of
        /// unfinished; ties go by Index. Example: if A is claimed and B is unfinished, B comes
        /// first; if both are unfinished, the lower Index comes first.
        /// </summary>
        public int Sort(int a, int b)
        {
            var item1 = dicTask[a];
            var item2 = dicTask[b];
            // 完成并领取的往后排
            if (item1.HasGetPrize && !item2.HasGetPrize) return 1;
            if (!item1.HasGetPrize && item2.HasGetPrize) return -1;
            if (item1.HasGetPrize && item2.HasGetPrize) return item1.Index - item2.Index;

            // 完成未领取的往前排
            if (item1.IsCompleted && !item2.IsCompleted) return -1;
            if (!item1.IsCompleted && item2.IsCompleted) return 1;
            return item1.Index - item2.Index;
        }

        public void RefreshTask()
        {
            for (int i = 0; i < dicDayTask.Count; i++)
            {
                dicDayTask[i].Sort(Sort);
            }
        }

        public FestiveTaskInfo GetDayTask(int id)
        {
            if (dicTask.ContainsKey(id))
            {
                return dicTask[id];
            }
            return null;
        }

        public int GetTaskCount(int day)
        {
            if (day < 0 || day >= DAYCOUNT) return 0;
            // Checked only against DAYCOUNT, so the day must also be present in dicDayTask.
            return dicDayTask[day].Count;
        }

        public List<int> GetTaskList(int day)
        {
            if (day < 0 || day >= DAYCOUNT) return null;
            return dicDayTask[day];
        }

        public List<int> GetTaskDay()
        {
            return dicDayTask.Keys.ToList();
        }

        public void GetScorePrizeIdAndCount(int day, out int id, out BigInt count)
        {
            // Keeps the last prize parsed from the milestone's Prize, giving id -1 and count 0
            // when nothing is parsed.
            var info = ScoreList[day];
            List<CommonItemData> prizeItemDatas = CommonUtil.GetPrizeItemData(info.Prize);
            id = -1;
            count = new BigInt(0);
            if (info == null) return;
            if (prizeItemDatas.Count > 0)
            {
                foreach (var item in prizeItemDatas)
                {
                    id = item.Id;
                    count = new BigInt(item.GetNum());
                }
            }
        }

        public FestiveScoreInfo GetScoreInfo(int day)
        {
            return ScoreList[day];
        }

        public FestivePrizeInfo GetPrizeInfo(int typeId)
        {
            return PrizeList[typeId];
        }

        public bool GetScorePrizeStatus(int day)
        {
            if (day < 0 || day >= lstScorePrizeStatus.Count) return false;
            return lstScorePrizeStatus[day];
        }

        /// <summary>
        /// True when any task of the day is completed and unclaimed; each day node evaluates this.
        /// </summary>
        public bool TaskCanGetPrize(int day)
        {
            int count = GetTaskCount(day);
            for (int i = 0; i < count; i++)
            {
                FestiveTaskInfo temp = GetDayTask(day, i);
                if (temp.IsCompleted && !temp.HasGetPrize) { return true; }
            }

            return false;
        }

        /// <summary>
        /// True only when every score flag is set and every task is both completed and claimed.
        /// </summary>
        bool IsGetAllScroceTask()
        {
            foreach (var item in lstScorePrizeStatus)
            {
                if (!item) return false;
            }

            foreach (var item in dicTask.Values)
            {
                if (!item.IsCompleted || !item.HasGetPrize) { return false; }
            }

            return true;
        }

        public void CloseThis()
        {
            if (IsGetAllScroceTask())
            {
                // Asks SystemOpener to close system 5 once everything has been claimed.
                Singleton<SystemOpener>.Ins.CloseSystem(5);
            }
        }

        public bool ScoreCanGetPrize(int day)
        {
            // Claimable when CurScore reaches needScore and the flag is not set. Example: with
            // need 50, score 60 and the flag unset, it returns true.
            return ScoreList[day].needScore <= CurScore && !GetScorePrizeStatus(day);

        }

        /// <summary>
        /// Goes from the last day down and subscribes every task on opened days.
        /// KillMonsterTargetHandle itself keeps this to type 6 tasks and a single subscription
        /// each.
        /// </summary>
        public void GetListenKillCount()
        {
            for (int i = dicDayTask.Count - 1; i >= 0; i--)
            {
                if (IsOpenedDay(i) == true)
                {
                    foreach (var item in dicDayTask[i])
                    {
                        dicTask[item].KillMonsterTargetHandle();
                    }

                }
            }

        }

        #region 限时礼包 活动相关 接口

        public void OnLimitPrizeStart(params object[] datas)
        {
        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
        }

        /// <summary>
        /// Any limit prize update re-requests task info; the start and end callbacks do nothing.
        /// </summary>
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            BaseRequester<FestiveTaskRequester>.Ins.GetInfo();
        }

        #endregion

    }
}
