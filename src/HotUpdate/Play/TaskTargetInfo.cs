/*
 * Tracks progress of one task target, which may be one stage in a chain of merged targets whose
 * config counts add up. Refresh loads the target row, sums the total count across the merged ids
 * and the counts of stages before this one, and subscribes to kill-monster notifications for kill
 * targets. Dispose removes that subscription. UpdateCount turns the count within this stage into
 * an overall count, updates the remaining and finished state, notifies the owning TaskInfo once
 * finished, and raises a refresh event.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TaskTargetInfo
    {
        public int Id { get; private set; }
        public int Type { get; private set; }
        public TaskTargetDB Db { get; private set; }
        public int TotalTargetCount { get; private set; }
        public int TargetCount { get; private set; }
        public int RemainCount { get; private set; }
        public bool Finished { get; private set; }

        /// <summary>
        /// curTargetCount is the count reported for this stage alone. preTargetCount is the summed
        /// targetCount of the merged stages listed before this one.
        /// </summary>
        private int curTargetCount;
        private int preTargetCount;
        private TaskInfo taskInfo;
        private bool killMonsterTargetHandled;
        /// <summary>
        /// taskInfo may be null; updates then only raise the refresh event.
        /// </summary>
        public TaskTargetInfo(int targetId, int[] mergeTargetCount,  TaskInfo taskInfo = null)
        {
            this.taskInfo = taskInfo;
            Refresh(targetId, mergeTargetCount);
        }

        public void Dispose()
        {
            if (killMonsterTargetHandled)
            {
                ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }
        public void Refresh(int targetId, int[] mergeTargetCount)
        {
            // All counters are reset so Refresh can reuse an instance. A missing row leaves Id 0
            // and Type -1 and makes no subscription.
            curTargetCount = 0;
            preTargetCount = 0;
            TotalTargetCount = 0;
            TargetCount = 0;
            RemainCount = 0;
            Finished = false;

            Db = DB.Get<TaskTargetDB>(targetId);
            if (Db == null)
            {
                Id = 0;
                Type = -1;
                LogUtil.LogError($"获取不存在的任务目标DB，id={targetId}");
                return;
            }
            Id = Db.id;
            Type = Db.type;
            GetTotalTargetCount(mergeTargetCount);
            // Before any update, the remaining count is the total minus the counts of earlier
            // stages.
            RemainCount = TotalTargetCount - preTargetCount;
            KillMonsterTargetHandle();
        }

        public void UpdateCount(int targetCount)
        {
            // Example with merged stages counting 5 and 10, this target being the second: Total is
            // 15 and pre is 5, so UpdateCount(4) gives TargetCount 9 and RemainCount 6.
            curTargetCount = targetCount;
            TargetCount = preTargetCount + curTargetCount;
            RemainCount = Mathf.Max(TotalTargetCount - TargetCount, 0);
            // Finished only moves from false to true. A later, lower count does not clear it, and
            // after finishing the owner is told again on every update.
            if (!Finished && RemainCount <= 0)
            {
                Finished = true;
            }
            if (Finished)
            {
                taskInfo?.SetFinished();
            }
            // Raised on every update, even when nothing finished, with the owning TaskInfo
            // (possibly null) as the argument.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Refresh_Dungeon_Task_Count, null, taskInfo);
        }
        public static string GetTaskTargetDesc(string desc, int type, int targetCount, int[] extraArg)
        {
            // A null argument array becomes a single zero so extraArg[0] can always be read.
            if (extraArg == null)
            {
                extraArg = new int[1];
            }
            // Every type formats desc with extraArg[0], except PetCampDungeon, which uses
            // targetCount.
            switch (type)
            {
                case (int)CfgTaskTargetType.DayTypeDungeon:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.RankBattle:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.LimitCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.ActivityCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.advanturousPlot:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.DailyCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.TalentCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.EntrustCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.SerialCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.MultiTeamCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.PetActivityCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.PetCampDungeon:
                    return string.Format(desc, targetCount); //暴动巢穴不需要extraArg[0]的参数
                case (int)CfgTaskTargetType.RayCopy:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.HomeTreasureSeal:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.HomeTreasureTask:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.KillBossExp:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.KillMonsterExp:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.OutToGetMoney:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.HuntingPet:
                    return string.Format(desc, extraArg[0]);//目标任务直接使用额外参数显示，不需要在用targetcount
                case (int)CfgTaskTargetType.StarTower:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.WorldBoss:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.PublicEvent:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.DevilHand:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.MagicRealm:
                    return string.Format(desc, extraArg[0]);
                case (int)CfgTaskTargetType.RiddleCopy:
                    return string.Format(desc, extraArg[0]);

                default:
                    return string.Format(desc, extraArg[0]);
            }
        }

        private void GetTotalTargetCount(int[] mergeTargetCount)
        {
            // Without a merge list, the total is this row's own targetCount and preTargetCount
            // stays 0.
            if (mergeTargetCount == null)
            {
                TotalTargetCount = Db.targetCount;
                return;
            }

            TaskTargetDB tempDB;
            bool equal = true;
            // The total sums every listed stage, while preTargetCount sums only the stages before
            // this target's id. If the id is not in the list at all, every stage counts as earlier
            // and RemainCount starts at 0.
            for (int i = 0, iMax = mergeTargetCount.Length; i < iMax; i++)
            {
                // Each merged id must have a TaskTargetDB row, because its targetCount is read
                // directly.
                tempDB = DB.Get<TaskTargetDB>(mergeTargetCount[i]);
                TotalTargetCount += tempDB.targetCount;
                if (Id == mergeTargetCount[i])
                {
                    equal = false;
                }
                if (equal)
                {
                    preTargetCount += tempDB.targetCount;
                }
            }
        }

        private void KillMonsterTargetHandle()
        {
            // The flag records the subscription so Dispose removes it only when it was added.
            if ((CfgTaskTargetType)Type == CfgTaskTargetType.KillMonsters)
            {
                killMonsterTargetHandled = true;
                ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonsterTargetHandle);
            }
        }
        private void OnKillMonsterTargetHandle(int target, int count)
        {
            // A targetID of 0 accepts kills of any monster. Reported kills add to this stage's own
            // count before UpdateCount recomputes the totals.
            if (Db.targetID == target || Db.targetID == 0)
            {
                UpdateCount(curTargetCount + count);
            }
        }
    }
}
