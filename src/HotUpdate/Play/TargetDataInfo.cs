/*
 * Wraps the target-task config rows with the runtime state the client tracks for each one. Each
 * constructor picks a single prize to display from its row. Daily and loop entries hold a server
 * proto that stays null until the owner assigns it, and their kill handlers change nothing while
 * it is null. For rows of type 6 the owner calls KillMonsterTargetHandle to subscribe to the task
 * module's kill callback. That callback advances progress and raises both a fixed change event and
 * an id-specific dynamic event; RemoveMonsterTargetHandle or Clear unsubscribes.
 */
using System.Linq;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// Type codes used as the middle argument of HDManager.GetHDID, so daily, loop and score
    /// entries with the same id get distinct keys.
    /// </summary>
    public class TargetTaskType
    {
        public const int SCORE = 1;     // 积分
        public const int DAILY = 2;     // 每日
        public const int LOOP = 3;      // 循环
    }

    /// <summary>
    /// The prize table is expected to hold at least one entry; the ad prize table may be absent,
    /// which leaves adItemData null. Only the first entry is shown.
    /// </summary>
    public class TargetDailyInfo
    {
        /// <summary>
        /// Config row id; the owner matches incoming server protos against it.
        /// </summary>
        public int id;
        /// <summary>
        /// Server state for this entry; Set and Get need it to be assigned first.
        /// </summary>
        public TargetDailyProto proto;
        public TargetDailyTaskDB db;
        public CommonItemData itemData;
        public CommonItemData adItemData;

        /// <summary>
        /// The item prize is used when the row has one; otherwise the currency prize is shown.
        /// </summary>
        public TargetDailyInfo(int id, TargetDailyTaskDB db)
        {
            this.id = id;
            this.db = db;
            if (db.PRIZE_ItemStruct != null)
            {
                itemData = new CommonItemData(db.PRIZE_ItemStruct.First().Key, db.PRIZE_ItemStruct.First().Value);
            }
            else
            {
                itemData = new CommonItemData(db.PRIZE_CurrencyStruct.First().Key, db.PRIZE_CurrencyStruct.First().Value);
            }

            if (db.PRIZE_AD_CurrencyStruct != null)
                adItemData = new CommonItemData(db.PRIZE_AD_CurrencyStruct.First().Key, db.PRIZE_AD_CurrencyStruct.First().Value);
        }

        /// <summary>
        /// 设置进度
        /// </summary>
        public void Set(int progress)
        {
            this.proto.Progress = progress;
        }

        /// <summary>
        /// 领取积分
        /// </summary>
        public void Get(bool isAd)
        {
            // Either claim, ad or normal, removes kill tracking for type 6 rows, so no further
            // kills are counted after the first claim.
            if (isAd)
                this.proto.AdStatus = true;
            else
                this.proto.PrizeStatus = true;

            RemoveMonsterTargetHandle();
        }

        // 主线怪物
        public void KillMonsterTargetHandle()
        {
            // Only rows of type 6 subscribe to kills; other rows receive progress through Set.
            if (db.type == 6)
            {
                ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }

        // 清理
        public void Clear()
        {
            // Unlike RemoveMonsterTargetHandle, this removes the handler without checking the row
            // type.
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
        }

        private void OnKillMonsterTargetHandle(int target, int count)
        {
            if (this.proto != null)
            {
                if (db.type == 6)
                {
                    // The kill target is not compared, so any kill counts. Progress is clamped at
                    // targetCount: progress 8 plus count 5 with targetCount 10 stores 10.
                    this.proto.Progress += count;
                    if (this.proto.Progress >= db.targetCount)
                        this.proto.Progress = db.targetCount;

                    AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_DailyTaskChange, null, id);
                    AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_DailyTaskChangeKey, id));
                }
            }
        }

        // 移除怪物击杀事件监听
        public void RemoveMonsterTargetHandle()
        {
            if (db.type == 6)
            {
                ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }
    }

    public class TargetLoopInfo
    {
        public int id;
        public TargetLoopProto proto;
        public TargetLoopTaskDB db;
        public CommonItemData itemData;

        public TargetLoopInfo(int id, TargetLoopTaskDB db)
        {
            this.id = id;
            this.db = db;
            if (db.PRIZE_ItemStruct != null)
            {
                itemData = new CommonItemData(db.PRIZE_ItemStruct.First().Key, db.PRIZE_ItemStruct.First().Value);
            }
            else
            {
                itemData = new CommonItemData(db.PRIZE_CurrencyStruct.First().Key, db.PRIZE_CurrencyStruct.First().Value);
            }
        }

        /// <summary>
        /// 设置进度
        /// </summary>
        public void Set(int progress, int count)
        {
            this.proto.Progress = progress;
            this.proto.PrizeCount = count;
        }

        /// <summary>
        /// 领取积分
        /// </summary>
        public void Get()
        {
            // Claiming clears all banked rewards and any partial progress at once; the kill
            // subscription stays active, so counting continues afterwards.
            this.proto.PrizeCount = 0;
            this.proto.Progress = 0;
        }

        // 清理
        public void Clear()
        {
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
        }

        // 主线怪物
        public void KillMonsterTargetHandle()
        {
            if (db.type == 6)
            {
                ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }

        /// <summary>
        /// There is no type check here because only type 6 rows subscribe this handler.
        /// </summary>
        private void OnKillMonsterTargetHandle(int target, int count)
        {
            if (this.proto == null)
                return;

            // Instead of clamping, reaching targetCount banks one reward and restarts from zero.
            // With targetCount 10, progress 8 and count 5, PrizeCount rises by 1 and Progress
            // becomes 0, dropping the extra 3. One large count never banks more than one reward.
            this.proto.Progress += count;

            if (this.proto.Progress >= db.targetCount)
            {
                this.proto.PrizeCount += 1;
                this.proto.Progress = 0;
            }


            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_LoopTaskChange, null, id);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_LoopTaskChangeKey, id));
        }

        // 移除怪物击杀事件监听
        public void RemoveMonsterTargetHandle()
        {
            if (db.type == 6)
            {
                ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }
    }

    public class TargetScoreInfo
    {
        public int id;
        /// <summary>
        /// Claimed flag for this score tier. It has no server proto and is set either by Get or by
        /// the owner's bitmask.
        /// </summary>
        public bool status;
        public TargetDailyScoreAwardDB db;
        public CommonItemData itemData;

        public TargetScoreInfo(int id, TargetDailyScoreAwardDB db)
        {
            this.id = id;
            this.db = db;
            if (db.PRIZE_ItemStruct != null)
            {
                itemData = new CommonItemData(db.PRIZE_ItemStruct.First().Key, db.PRIZE_ItemStruct.First().Value);
            }
            else
            {
                itemData = new CommonItemData(db.PRIZE_CurrencyStruct.First().Key, db.PRIZE_CurrencyStruct.First().Value);
            }
        }

        /// <summary>
        /// 领取积分
        /// </summary>
        public void Get()
        {
            this.status = true;
        }
    }
}
