/*
 * Holds the client-side state of a seven-day task activity: task entries built from GrowingUpDB
 * rows, their progress and claim flags, a shared score with per-day score prizes, and the open
 * date that decides which days are unlocked. SevenDayData.Initialize groups tasks into zero-based
 * days and finds the highest score target. It also hooks system events so that info is requested
 * through SevenDayRequester, and registers two HDManager nodes per day whose state comes from
 * TaskCanGetPrize and ScoreCanGetPrize. The setters act only on a real change and then fire the
 * SevenDay events those nodes listen to. Kill-count tasks (type 6) can also follow kill callbacks
 * from TaskModule.
 */
using Google.Protobuf.Collections;
using Google.Protobuf;
using System.Collections.Generic;
using System;
using System.Linq;
using AOT;
using HotUpdate.Event;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    /// <summary>
    /// One task entry. Index is its position in its day's list at load time and stays unchanged
    /// when RefreshTask re-sorts that list.
    /// </summary>
    public class SevenDayTaskInfo
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 在当天任务的索引
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 是否领取奖励
        /// </summary>
        public bool HasGetPrize { get; set; }
        /// <summary>
        /// 进度
        /// </summary>
        public int Progress { get; set; }
        /// <summary>
        /// 任务信息
        /// </summary>
        public GrowingUpDB InfoDB { get; set; }
        /// <summary>
        /// 任务实际信息
        /// </summary>
        private GrowingUpTaskAwardDB rewardDB;
        /// <summary>
        /// 任务实际信息
        /// </summary>
        public GrowingUpTaskAwardDB RewardDB
        {
            get
            {
                return rewardDB;
            }
            set
            {
                rewardDB = value;
                // Assigning the reward row immediately recomputes ShowPrizeId and ShowPrizeCount,
                // so the object initializer in Initialize fills them as soon as RewardDB is set.
                GetPrize();
            }
        }
        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                // InfoDB must be set. Progress at or above targetCount counts as complete.
                return Progress >= InfoDB.targetCount;
            }
        }
        /// <summary>
        /// 展示物品
        /// </summary>
        public int ShowPrizeId { get; private set; }
        /// <summary>
        /// 展示物品数量
        /// </summary>
        public BigInt ShowPrizeCount { get; private set; }

        /// <summary>
        /// The display prize comes from the item map when it exists, otherwise from the currency
        /// map. Each loop overwrites the pair, so with several entries the last one enumerated
        /// wins, and a null RewardDB leaves the previous values.
        /// </summary>
        private void GetPrize()
        {
            if (RewardDB == null)
                return;
            if(RewardDB.PRIZE_ItemStruct2 != null)
            {
                foreach(var kv in RewardDB.PRIZE_ItemStruct2)
                {
                    ShowPrizeId = kv.Key;
                    ShowPrizeCount = kv.Value;
                }
            }
            else if(RewardDB.PRIZE_CurrencyStruct != null)
            {
                foreach (var kv in RewardDB.PRIZE_CurrencyStruct)
                {
                    ShowPrizeId = kv.Key;
                    ShowPrizeCount = kv.Value;
                }
            }
        }

        /// <summary>
        /// 监听表现层的杀敌
        /// </summary>
        public void KillMonsterTargetHandle()
        {
            // Only type 6 tasks follow kills, and AddInKill keeps repeated calls from adding the
            // same handler twice.
            if (InfoDB.type == 6 && !AddInKill)
            {
                AddInKill = true;
                ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }

        /// <summary>
        /// 增加杀怪进度
        /// </summary>
        private void OnKillMonsterTargetHandle(int target, int count)
        {
            // The target argument is not checked, so every reported kill count adds progress,
            // capped at targetCount. Example: target 50, progress 48 and count 5 give 50.
            Progress += count;
            if (Progress >= InfoDB.targetCount)
                Progress = InfoDB.targetCount;
            EventModule.Ins.TriggerEvent(EventId.SevenDay_Task_Progress_Update, null, Id);
        }
        public void KillRemoveHandle()
        {
            // Removes the same delegate that KillMonsterTargetHandle registered with TaskModule.
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
        }

        private bool AddInKill;

    }

    public class SevenDayData : DataSingleton<SevenDayData>
    {
        /// <summary>
        /// Task entries keyed by task id. dicDayTask holds, for each zero-based day, the ids in
        /// display order.
        /// </summary>
        Dictionary<int, SevenDayTaskInfo> dicTask = new Dictionary<int, SevenDayTaskInfo>();
        /// <summary>
        /// 日期对应的任务Id列表
        /// </summary>
        Dictionary<int, List<int>> dicDayTask = new Dictionary<int, List<int>>();

        /// <summary>
        /// 玩家开服时间
        /// </summary>
        public DateTime OpenDate { get; private set; }
        /// <summary>
        /// The raw millisecond timestamp passed to SetOpenDate; GetEndTime and GetTime count from
        /// it.
        /// </summary>
        public long StartTime;
        /// <summary>
        /// 天数
        /// </summary>
        private int OpenenDay;


        /// <summary>
        /// 多列表需要优先显示的 对应体系页码
        /// </summary>
        public int ProrityDay { get; private set; }
        /// <summary>
        /// 完成度
        /// </summary>
        private int curScore;
        /// <summary>
        /// 完成度
        /// </summary>
        public int CurScore
        {
            get
            {
                return curScore;
            }
            set
            {
                // Only a changed value fires SevenDay_ScoreUpdate, which the score nodes
                // registered in RegisterHD listen to.
                if (curScore == value)
                    return;
                curScore = value;
                EventModule.Ins.TriggerEvent(EventId.SevenDay_ScoreUpdate);
            }
        }
        /// <summary>
        /// 目标完成度
        /// </summary>
        public int TotalScore { get; private set; }
        /// <summary>
        /// 每日进度领取状态
        /// </summary>
        List<bool> lstScorePrizeStatus = Enumerable.ToList(Enumerable.Repeat(false, 7));
        /// <summary>
        /// Bounds the day arguments of GetDayTask, GetTaskCount and GetTaskList, and the node loop
        /// in RegisterHD. The score prize status list has its own fixed size of seven.
        /// </summary>
        public int DAYCOUNT = 7;

        public override void Initialize()
        {
            base.Initialize();
            var dicAll = DB.GetAll<GrowingUpDB>();
            foreach (var kv in dicAll)
            {
                var db = kv.Value;
                // openDay in the table is one-based. Subtracting 1 gives the zero-based day keys
                // used everywhere else, so openDay 1 maps to day 0.
                var day = db.openDay - 1;
                var id = db.id;
                if (!dicDayTask.ContainsKey(day))
                    dicDayTask.Add(day, new List<int>());
                dicDayTask[day].Add(id);
                // Index is the day list's count after the add minus one, which is the task's load
                // order within its day. The reward row is looked up by prizeType − 1, and a
                // repeated task id would make Dictionary.Add throw.
                dicTask.Add(id, new SevenDayTaskInfo()
                {
                    Id = id,
                    Index = dicDayTask[day].Count - 1,
                    InfoDB = db,
                    RewardDB = DB.Get<GrowingUpTaskAwardDB>(db.prizeType - 1)
                });
            }
            var dicAll2 = DB.GetAll<GrowingUpScoreAwardDB>();
            foreach (var kv in dicAll2)
            {
                // TotalScore ends as the largest needScore across score prize rows; rows needing
                // 20, 50 and 100 give 100.
                var score = kv.Value.needScore;
                if (score > TotalScore)
                    TotalScore = score;
            }
            // Info is requested once function views are ready, but only if the system is already
            // open. Otherwise it is requested later, when the open event carries this system's id.
            EventModule.Ins.WatchEvent(EventId.System_Function_View_Inited, () => {
                if(Singleton<SystemOpener>.Ins.IsOpened((int)(Global.SystemEnum.SevenDayTask)))
                {
                    BaseRequester<SevenDayRequester>.Ins.GetInfo();
                }
            });
            EventModule.Ins.WatchEvent(EventId.System_Function_Open, (data) => {
                if ((int)data == (int)(Global.SystemEnum.SevenDayTask))
                {
                    BaseRequester<SevenDayRequester>.Ins.GetInfo();
                }
            });
            // A daily reset runs the requester's base initialization again and re-requests info
            // through GetTaskData.
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, () => {
                BaseRequester<SevenDayRequester>.Ins.GetTaskData();
            });
            RegisterHD();
           
        }
        /// <summary>
        /// Removes every task entry and day list. Initialize must run again before day-based
        /// lookups, since GetTaskCount and GetTaskList index these collections directly.
        /// </summary>
        public override void Clean()
        {
            dicTask.Clear();
            dicDayTask.Clear();
            base.Clean();
        }

        private void RegisterHD()
        {
            var parentNodeId = HDManager.GetHDID((long)HDType.SevenDay_Task);
            for (int i = 0; i < DAYCOUNT; i++)
            {
                // Copying i into day gives each closure its own value. Capturing the shared loop
                // variable would make every node read the final value of i.
                var day = i;
                // Task-prize nodes use ids derived from day and score-prize nodes from day + 100,
                // so day 3 gets sub-ids 3 and 103 under the same parent.
                var node = Singleton<HDManager>.Ins.AddNode(parentNodeId, HDManager.GetHDID((long)HDType.SevenDay_Task, day), () =>
                {
                    return TaskCanGetPrize(day);
                });
                // The node re-evaluates on claim and progress changes and on this module's
                // initialized event.
                node.RegisterEvent(EventId.SevenDay_Task_Prize_Status_Update);
                node.RegisterEvent(EventId.SevenDay_Task_Progress_Update);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HDType.SevenDay_Task));
                node.FreshState();

                var node2 = Singleton<HDManager>.Ins.AddNode(parentNodeId, HDManager.GetHDID((long)HDType.SevenDay_Task, day + 100), () =>
                {
                    return ScoreCanGetPrize(day);
                });
                node2.RegisterEvent(EventId.SevenDay_Score_Prize_Status_Update);
                node2.RegisterEvent(EventId.SevenDay_ScoreUpdate);
                node2.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)HDType.SevenDay_Task));
                node2.FreshState();

            }
        }

        public void SetOpenDate(long t)
        {
            OpenDate = TimeUtil.GetDateMs(t);
            StartTime = t;
            // OpenenDay is the gap from the open date to today's date in days, rounded up, so a
            // gap of 1.5 days becomes 2.
            var passDay = (DateTime.Now.Date - OpenDate).TotalDays;
            OpenenDay = (int)Math.Ceiling(passDay);
        }

        /// <summary>
        /// 判断是否对应的day已开启
        /// </summary>
        public bool IsOpenedDay(int day)
        {
            // day is zero-based, so with OpenenDay 0 only the first day counts as opened, and with
            // 2, days 0 to 2 do.
            return day <= OpenenDay;
        }

        //开启之后 剩余的时间
        public long GetEndTime()
        {
            // Milliseconds remaining: the value TimeUtil.GetToDayTime returns for StartTime, plus
            // growthTargetOpenDay days at 86,400,000 ms each, minus the current server time. The
            // result goes negative once the end has passed.
            return TimeUtil.GetToDayTime(StartTime) + DB.Get<SundryDB>(1).growthTargetOpenDay * 24 * 60 * 60 * 1000 - Singleton<ServerTime>.Ins.Time;
        }
        public long GetTime()
        {
            // The same end point as GetEndTime, without subtracting the server time.
            return TimeUtil.GetToDayTime(StartTime) + DB.Get<SundryDB>(1).growthTargetOpenDay * 24 * 60 * 60 * 1000;
        }

        /// <summary>
        /// Unknown ids and unchanged values are ignored.
        /// </summary>
        public void SetProgress(int id , int progress) 
        {
            if (dicTask.ContainsKey(id) && dicTask[id].Progress != progress)
            {
                dicTask[id].Progress = progress;
                EventModule.Ins.TriggerEvent(EventId.SevenDay_Task_Progress_Update, null, id);

                // A type 6 task whose progress lands exactly on targetCount drops its kill
                // handler, because further kills could not raise it.
                if(dicTask[id].Progress == dicTask[id].InfoDB.targetCount && dicTask[id].InfoDB.type == 6)
                {
                    dicTask[id].KillRemoveHandle();
                }
            }
        }

        /// <summary>
        /// After a real change, ProrityDay is recomputed so the preferred page follows the new
        /// claim state.
        /// </summary>
        public void SetTaskPrizeStatus(int id, bool hasGet)
        {
            if (dicTask.ContainsKey(id) && dicTask[id].HasGetPrize != hasGet)
            {
                dicTask[id].HasGetPrize = hasGet;
                EventModule.Ins.TriggerEvent(EventId.SevenDay_Task_Prize_Status_Update, null, id);
                GetProrityDay();
            }
        }
        

        /// <summary>
        /// Picks the page to show first: the latest day with a completed but unclaimed task;
        /// failing that, the earliest opened day with an unfinished task; otherwise day 0. Both
        /// passes index dicDayTask from 0 to Count − 1, so the day keys must run contiguously from
        /// 0. Example: claimable tasks on days 1 and 4 give 4.
        /// </summary>
        public void GetProrityDay()
        {
            //优先显示有可领取的
            for (int i = dicDayTask.Count - 1; i >= 0; i--)
            {
                foreach (var id in dicDayTask[i])
                {
                    if (dicTask[id].IsCompleted && !dicTask[id].HasGetPrize)
                    {
                        ProrityDay = i;
                        return;
                    }
                }
            }

            //无则显示第一次第一条没完成的
            for (int i = 0; i <= dicDayTask.Count - 1; i++)
            {
                // The search stops at the first day not yet opened, since days open in order from
                // day 0.
                if (!IsOpenedDay(i))
                    break;

                foreach (var id in dicDayTask[i])
                {
                    if (!dicTask[id].IsCompleted)
                    {
                        ProrityDay = i;
                        return;
                    }
                }
            }
            ProrityDay = 0;
        }

        /// <summary>
        /// day is zero-based and limited to the seven slots. An unchanged value fires nothing.
        /// </summary>
        public void SetDayPrizeStatus(int day, bool hasGet)
        {
            if (day < 0 || day >= lstScorePrizeStatus.Count)
                return;
            if (lstScorePrizeStatus[day] != hasGet)
            {
                lstScorePrizeStatus[day] = hasGet;
                EventModule.Ins.TriggerEvent(EventId.SevenDay_Score_Prize_Status_Update, null, day);
            }
        }

        /// <summary>
        /// 任务列表按天、索引 查找
        /// </summary>
        public SevenDayTaskInfo GetDayTask(int day, int index)
        {
            // index refers to the current order of the day list, which RefreshTask may have
            // re-sorted, not to SevenDayTaskInfo.Index.
            if (day < 0 || day >= DAYCOUNT || index < 0)
                return null;
            if (!dicDayTask.ContainsKey(day))
                return null;
            if (index >= dicDayTask[day].Count)
                return null;

            return dicTask[dicDayTask[day][index]];
        }
        /// <summary>
        /// 排列任务列表
        /// </summary>
        public int Sort(int a , int b)
        {
            var taskA = dicTask[a];
            var taskB = dicTask[b];
            if(taskA.HasGetPrize && !taskB.HasGetPrize)
            {
                return 1;
            }
            if (!taskA.HasGetPrize && taskB.HasGetPrize)
            {
                return -1;
            }
            if (taskA.HasGetPrize && taskB.HasGetPrize)
            {
                return taskA.Index - taskB.Index;
            }

            if (taskA.IsCompleted && ! taskB.IsCompleted)
            {
                return -1;
            }
            if (taskB.IsCompleted && !taskA.IsCompleted)
            {
                return 1;
            }

            return taskA.Index - taskB.Index;
        }
        public void RefreshTask()
        {
            for(int i = 0;i < dicDayTask.Count; i++)
            {
                // Sorts each day's id list in place, so later GetDayTask(day, index) and
                // GetTaskList results follow the Sort order.
                dicDayTask[i].Sort(Sort);
            }
        }

        /// <summary>
        /// 通过任务Id查找
        /// </summary>
        public SevenDayTaskInfo GetDayTask(int id)
        {
            if (dicTask.ContainsKey(id))
                return dicTask[id];
            return null;
        }
        public int GetTaskCount(int day)
        {
            if (day < 0 || day >= DAYCOUNT)
                return 0;
            // Within 0 to DAYCOUNT − 1 the day must also exist in dicDayTask, because the indexer
            // throws for a missing key.
            return dicDayTask[day].Count;
        }
        public List<int> GetTaskList(int day)
        {
            if (day < 0 || day >= DAYCOUNT)
                return null;
            // Returns the stored list itself, so changes made by the caller alter this data.
            return dicDayTask[day];
        }

        public void GetScorePrizeIdAndCount(int day , out int id , out BigInt count)
        {
            // The score prize row is keyed by the zero-based day as given. With no row, id stays
            // −1 and count stays 0.
            var db = DB.Get<GrowingUpScoreAwardDB>(day);
            id = -1;
            count = new BigInt(0);
            if (db == null)
                return;
            // As in GetPrize, items take precedence over currency and the last enumerated entry
            // wins.
            if(db.PRIZE_ItemStruct2 != null)
            {
                foreach (var kv in db.PRIZE_ItemStruct2)
                {
                    id = kv.Key;
                    count = kv.Value;
                }
            }
            else if (db.PRIZE_CurrencyStruct != null)
            {
                foreach (var kv in db.PRIZE_CurrencyStruct)
                {
                    id = kv.Key;
                    count = kv.Value;
                }
            }


        }
        public bool GetScorePrizeStatus(int day)
        {
            // Out-of-range days report the prize as not claimed.
            if (day < 0 || day >= lstScorePrizeStatus.Count)
                return false;
            return lstScorePrizeStatus[day];
        }

        
        /// <summary>
        /// 判断任务是否可以领取
        /// </summary>
        public bool TaskCanGetPrize(int day)
        {
            // Every index below GetTaskCount yields an entry, so task is not null here. The day is
            // claimable as soon as one task is completed and unclaimed.
            var count = GetTaskCount(day);
            for (int i = 0; i < count; i++)
            {
                var task = GetDayTask(day,i);
                if (task.IsCompleted && !task.HasGetPrize)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断所有任务是否领取过
        /// </summary>
        private bool IsGetAllScroceTask() 
        {
            // True only when all seven score prizes are claimed and every task is both completed
            // and claimed.
            foreach (var score in lstScorePrizeStatus)
                if (!score)
                    return false;
            foreach (var t in dicTask.Values)
                if (!t.IsCompleted || !t.HasGetPrize)
                    return false;
            return true;
        }
        public void CloseThis()
        {
            // The system is closed once nothing is left to claim.
            if (IsGetAllScroceTask())
                Singleton<SystemOpener>.Ins.CloseSystem((int)(Global.SystemEnum.SevenDayTask));
        }
        public bool ScoreCanGetPrize(int day)
        {
            // The day's score row must exist. Example: needScore 40 with CurScore 45 and the prize
            // unclaimed returns true.
            return DB.Get<GrowingUpScoreAwardDB>(day).needScore <= CurScore && !GetScorePrizeStatus(day);
        }

        public void GetListenKillCount()
        {
            // Registers kill handlers for every task on opened days; KillMonsterTargetHandle
            // itself limits this to type 6 tasks.
            for (int i = dicDayTask.Count - 1; i >= 0; i--)
            {
                if (IsOpenedDay(i))
                {
                    foreach (var id in dicDayTask[i])
                        dicTask[id].KillMonsterTargetHandle();
                }
            }
        }
    }
}
