/*
 * Owns the target-task state. It builds daily, loop and score entries from every config row,
 * tracks the daily score, and answers lookup and claim-availability queries. Initialize must run
 * first: it creates the HD group nodes, sums TotalScore, and builds the three lists, registering
 * one HD node per entry and subscribing kill tracking for type 6 rows. After that it watches
 * system-open events. Server data arrives through the Set methods, which attach protos or claimed
 * bits to entries that already exist. Lists filtered by open jump systems are cached lazily and
 * dropped whenever a system opens, and Clean undoes the subscriptions and empties all state so
 * Initialize can run again.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using HotUpdate.Event;
using Proto;
using LitJson;

namespace HotUpdate.Play
{
    public class TaskDailyData : DataSingleton<TaskDailyData>
    {
        public List<TargetDailyInfo> TargetDailyInfos { get; private set; } = new List<TargetDailyInfo>();
        public List<TargetLoopInfo> TargetLoopInfos { get; private set; } = new List<TargetLoopInfo>();
        /// <summary>
        /// List order follows DB.GetAll enumeration. For score tiers this order matters, because
        /// SetTargetScoreInfo addresses them by position.
        /// </summary>
        public List<TargetScoreInfo> TargetScoreInfos { get; private set; } = new List<TargetScoreInfo>();

        /// <summary>
        /// Lazy caches; null means stale, and the matching getter rebuilds the list.
        /// </summary>
        private List<TargetDailyInfo> currentDailyInfos;
        private List<TargetLoopInfo> currentLoopInfos;
        /// <summary>
        /// Current daily score, compared against each tier's needScore.
        /// </summary>
        public int Score { get; set; }
        public int TotalScore { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            // The group nodes are added first, and the Init methods then attach per-entry nodes
            // under GetHDID(25) and GetHDID(26).
            InitHD();

            InitTotalScore();
            InitTargetDailyTaskInfos();
            InitTargetLoopTaskInfos();
            InitTargetScoreInfos();

            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemOpen);
        }

        public override void Clean()
        {
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemOpen);
            
            // Kill subscriptions are removed while the entries are still in the lists; once the
            // lists are cleared, those entries can no longer be reached to unsubscribe.
            RemoveTargetDailyTaskInfo();
            RemoveTargetLoopTaskInfo();

            foreach (var info in TargetDailyInfos)
            {
                info.Clear();
            }

            foreach (var info in TargetLoopInfos)
            {
                info.Clear();
            }

            TargetDailyInfos.Clear();
            TargetLoopInfos.Clear();
            TargetScoreInfos.Clear();

            currentDailyInfos = null;
            currentLoopInfos = null;

            // InitTotalScore accumulates with +=, so this reset stops a later Initialize from
            // doubling the total.
            TotalScore = 0;
            base.Clean();
        }

        /// <summary>
        /// 设置积分
        /// </summary>
        public void SetScore(int score)
        {
            // The event fires only on an actual change, so repeating the same score does not
            // notify the nodes registered to it.
            if (Score != score)
            {
                Score = score;
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_ScorePrizeChange);
            }
        }

        public List<TargetDailyInfo> GetCurrentDailyInfos()
        {
            // Null after Clean or a system-open event. The list is rebuilt on the next call, and
            // the cached list instance itself is returned.
            if (currentDailyInfos == null)
            {
                ValidateCurrentDailyTasks();
            }
            return currentDailyInfos;
        }

        public List<TargetLoopInfo> GetCurrentLoopInfos()
        {
            if (currentLoopInfos == null)
            {
                ValidateCurrentLoopTasks();
            }
            return currentLoopInfos;
        }

        /// <summary>
        /// 通过id获取积分信息
        /// </summary>
        public TargetScoreInfo GetScoreInfoById(int id)
        {
            // Linear scan by config id that returns null when nothing matches; the daily and loop
            // lookups below work the same way.
            for (int i = 0; i < TargetScoreInfos.Count; i++)
            {
                if (TargetScoreInfos[i].id == id) return TargetScoreInfos[i];
            }

            return null;
        }

        /// <summary>
        /// 通过id获取每日信息
        /// </summary>
        public TargetDailyInfo GetDailyInfoById(int id)
        {
            for (int i = 0; i < TargetDailyInfos.Count; i++)
            {
                if (TargetDailyInfos[i].id == id) return TargetDailyInfos[i];
            }

            return null;
        }

        /// <summary>
        /// 通过id获取循环信息
        /// </summary>
        public TargetLoopInfo GetLoopInfoById(int id)
        {
            for (int i = 0; i < TargetLoopInfos.Count; i++)
            {
                if (TargetLoopInfos[i].id == id) return TargetLoopInfos[i];
            }

            return null;
        }

        /// <summary>
        /// 设置单个目标信息
        /// </summary>
        public void SetTargetDailyInfo(TargetDailyProto proto)
        {
            // A proto whose id matches no config entry is dropped without notice. A match replaces
            // any earlier proto, so later kill updates write into the new object.
            for (int i = 0; i < TargetDailyInfos.Count; i++)
            {
                if (TargetDailyInfos[i].id == proto.Id)
                {
                    TargetDailyInfos[i].proto = proto;
                    return;
                }
            }
        }

        /// <summary>
        /// 设置单个目标信息
        /// </summary>
        public void SetTargetLoopInfo(TargetLoopProto proto)
        {
            for (int i = 0; i < TargetLoopInfos.Count; i++)
            {
                if (TargetLoopInfos[i].id == proto.Id)
                {
                    TargetLoopInfos[i].proto = proto;
                    return;
                }
            }
        }

        /// <summary>
        /// 设置积分奖励信息
        /// </summary>
        public void SetTargetScoreInfo(byte[] bytes)
        {
            // Each byte holds eight tier flags, least significant bit first, indexed by position
            // in TargetScoreInfos rather than by id. Bytes 0x05, 0x01 mark positions 0, 2 and 8.
            // Bits beyond the list end are ignored, and clear bits never reset a status to false.
            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                var @byte = bytes[i];

                for (int j = 0; j < 8; j++)
                {
                    if ((@byte >> j & 1) != 0)
                    {
                        if (i * 8 + j < TargetScoreInfos.Count)
                            TargetScoreInfos[i * 8 + j].status = true;
                    }
                }
            }
        }

        /// <summary>
        /// 是否有可领取日常
        /// </summary>
        public bool HasDailyPrize()
        {
            // Unlike CheckDailyHD, this does not apply the jump system gate, so every loaded entry
            // counts.
            for (int i = 0; i < TargetDailyInfos.Count; i++)
            {
                var info = TargetDailyInfos[i];

                // Entries without a proto yet are skipped, as in CheckDailyHD.
                if (info.proto != null && info.proto.Progress >= info.db.targetCount && !info.proto.PrizeStatus)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 是否有可领取的积分
        /// </summary>
        public bool HasScorePrize()
        {
            for (int i = 0; i < TargetScoreInfos.Count; i++)
            {
                var info = TargetScoreInfos[i];

                // A tier is claimable when it is unclaimed and Score has reached needScore;
                // needScore 60 with Score 60 qualifies.
                if (!info.status && info.db.needScore <= Score)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 是否有可领取周常循环
        /// </summary>
        public bool HasLoopPrize()
        {
            for (int i = 0; i < TargetLoopInfos.Count; i++)
            {
                var info = TargetLoopInfos[i];

                // Looks only at banked rewards, without the LOOPTASK or jump gates that
                // CheckLoopHD applies.
                if (info.proto != null && info.proto.PrizeCount > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 每日刷新
        /// </summary>
        public void DailyUpdate()
        {
            // Loop entries are left untouched; only daily entries and score tiers are reset.
            foreach (var info in TargetDailyInfos)
            {
                if (info.proto != null)
                {
                    info.proto.AdStatus = false;
                    info.proto.PrizeStatus = false;

                    // Rows of type 26 keep their progress across the daily reset; all other rows
                    // restart at zero.
                    if (info.db.type != 26)
                        info.proto.Progress = 0;
                }
            }

            foreach (var info in TargetScoreInfos)
            {
                info.status = false;
            }

            // Assigned directly instead of through SetScore, so Target_ScorePrizeChange is not
            // raised; score nodes still register Target_DailyReset, which is raised below.
            Score = 0;

            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_DailyReset);
        }

        private void InitTotalScore()
        {
            // Sums the score of every daily row, whether or not its jump system is open.
            var dict = DB.GetAll<TargetDailyTaskDB>();

            foreach (var info in dict)
            {
                TotalScore += info.Value.score;
            }
        }

        private void InitTargetDailyTaskInfos()
        {
            var dict = DB.GetAll<TargetDailyTaskDB>();

            foreach (var info in dict)
            {
                var dailyInfo = new TargetDailyInfo(info.Key, info.Value);

                TargetDailyInfos.Add(dailyInfo);

                RegisterDailyHD(dailyInfo.id);
            }

            for (int i = 0; i < TargetDailyInfos.Count; i++)
            {
                TargetDailyInfos[i].KillMonsterTargetHandle();
            }
        }

        private void RemoveTargetDailyTaskInfo()
        {
            for (int i = 0; i < TargetDailyInfos.Count; i++)
            {
                TargetDailyInfos[i].RemoveMonsterTargetHandle();
            }
        }

        private void InitTargetLoopTaskInfos()
        {
            var dict = DB.GetAll<TargetLoopTaskDB>();

            foreach (var info in dict)
            {
                var loopInfo = new TargetLoopInfo(info.Key, info.Value);

                TargetLoopInfos.Add(loopInfo);

                RegisterLoopHD(loopInfo.id);
            }

            for (int i = 0; i < TargetLoopInfos.Count; i++)
            {
                TargetLoopInfos[i].KillMonsterTargetHandle();
            }
        }

        private void RemoveTargetLoopTaskInfo()
        {
            for (int i = 0; i < TargetLoopInfos.Count; i++)
            {
                TargetLoopInfos[i].RemoveMonsterTargetHandle();
            }
        }

        private void InitTargetScoreInfos()
        {
            var dict = DB.GetAll<TargetDailyScoreAwardDB>();

            foreach (var info in dict)
            {
                var scoreInfo = new TargetScoreInfo(info.Key, info.Value);

                TargetScoreInfos.Add(scoreInfo);

                RegisterScoreHD(scoreInfo.id);
            }
        }

        /// <summary>
        /// 验证并更新当前可见任务列表
        /// </summary>
        private void ValidateCurrentDailyTasks()
        {
            // Rebuilt from scratch in TargetDailyInfos order each time it runs.
            if (currentDailyInfos == null)
            {
                currentDailyInfos = new List<TargetDailyInfo>();
            }
            else
            {
                currentDailyInfos.Clear();
            }

            // 重新筛选符合条件的任务
            for (int i = 0; i < TargetDailyInfos.Count; i++)
            {
                var info = TargetDailyInfos[i];

                // 检查系统是否开启或者不需要检查系统开启条件
                if (info.db.jump <= 0 || AOT.Singleton<SystemOpener>.Ins.IsOpened(info.db.jump))
                {
                    currentDailyInfos.Add(info);
                }
            }
        }

        /// <summary>
        /// 验证并更新当前可见任务列表
        /// </summary>
        private void ValidateCurrentLoopTasks()
        {
            if (currentLoopInfos == null)
            {
                currentLoopInfos = new List<TargetLoopInfo>();
            }
            else
            {
                currentLoopInfos.Clear();
            }

            // 重新筛选符合条件的任务
            for (int i = 0; i < TargetLoopInfos.Count; i++)
            {
                var info = TargetLoopInfos[i];

                // 检查系统是否开启或者不需要检查系统开启条件
                if (info.db.jump <= 0 || AOT.Singleton<SystemOpener>.Ins.IsOpened(info.db.jump))
                {
                    currentLoopInfos.Add(info);
                }
            }
        }

        /// <summary>
        /// 系统开放时清空任务列表（需要重新计算）
        /// </summary>
        private void OnSystemOpen(object systemId)
        {
            // Only invalidates the caches; the filtered lists are recomputed on their next Get
            // call.
            currentDailyInfos = null;
            currentLoopInfos = null;
        }

        // 红点

        private void InitHD()
        {
            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(8), HDManager.GetHDID(25));
            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(8), HDManager.GetHDID(26));
        }

        private void RegisterDailyHD(int id)
        {
            // Each daily entry becomes a child of GetHDID(25). Its check delegate captures the id,
            // and its events cover the entry's own change and prize events plus the shared get-all
            // and reset events.
            var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(25), GetDailyHDKey(id), () => { return CheckDailyHD(id); });

            node.RegisterEvent(EventId.Target_TaskGetAllOk);
            node.RegisterEvent(EventId.Target_DailyReset);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_DailyTaskChangeKey, id));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_DailyPrizeGetKey, id));
        }

        public long GetDailyHDKey(int id)
        {
            return HDManager.GetHDID(25, TargetTaskType.DAILY, id);
        }

        private void RegisterLoopHD(int id)
        {
            // Loop nodes sit under GetHDID(26) and also register the LOOPTASK open event, because
            // CheckLoopHD is gated on that system.
            var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(26), GetLoopHDKey(id), () => { return CheckLoopHD(id); });

            node.RegisterEvent(EventId.Target_TaskGetAllOk);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_LoopTaskChangeKey, id));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_LoopPrizeGetKey, id));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, SystemId.LOOPTASK));
        }

        public long GetLoopHDKey(int id)
        {
            // The key uses base 25 like the daily and score keys; the LOOP type code keeps it
            // apart from a daily entry with the same id.
            return HDManager.GetHDID(25, TargetTaskType.LOOP, id);
        }

        private void RegisterScoreHD(int id)
        {
            // Score nodes share the daily parent GetHDID(25) and react to score changes, score
            // claims and the daily reset.
            var node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(25), GetScoreHDKey(id), () => { return CheckScoreHD(id); });

            node.RegisterEvent(EventId.Target_TaskGetAllOk);
            node.RegisterEvent(EventId.Target_ScorePrizeChange);
            node.RegisterEvent(EventId.Target_ScorePrizeGet);
            node.RegisterEvent(EventId.Target_DailyReset);
        }

        public long GetScoreHDKey(int id)
        {
            return HDManager.GetHDID(25, TargetTaskType.SCORE, id);
        }

        private bool CheckDailyHD(int id)
        {
            var info = GetDailyInfoById(id);

            if (info == null)
                return false;

            if (info.proto == null)
                return false;

            // An entry whose jump system is closed shows nothing even when its prize is claimable.
            if (info.db.jump > 0 && !AOT.Singleton<SystemOpener>.Ins.IsOpened(info.db.jump))
                return false;

            if (info.proto.Progress >= info.db.targetCount && !info.proto.PrizeStatus)
                return true;

            return false;
        }

        private bool CheckLoopHD(int id)
        {
            // The LOOPTASK gate comes first, so no entry is read while that system is closed.
            if (!AOT.Singleton<SystemOpener>.Ins.IsOpened(SystemId.LOOPTASK))
                return false;

            var info = GetLoopInfoById(id);
            
            if (info == null)
                return false;
            
            if (info.proto == null)
                return false;

            if (info.db.jump > 0 && !AOT.Singleton<SystemOpener>.Ins.IsOpened(info.db.jump))
                return false;

            if (info.proto.PrizeCount > 0)
                return true;

            return false;
        }

        private bool CheckScoreHD(int id)
        {
            var info = GetScoreInfoById(id);

            if (info == null)
                return false;

            if (!info.status && info.db.needScore <= Score)
                return true;

            return false;
        }
    }
}
