/*
 * Holds a task's client-side state: its config row and one TaskTargetInfo for each non-empty
 * target id listed in that row. Reset loads the row for the task type, disposes and clears the old
 * targets, builds new ones, and can apply a starting count to one target. UpdateCount forwards
 * later counts to a target. Finished is recomputed by SetFinished, which each target also calls
 * once it finishes. It is true only when every target is finished.
 */
using AOT;
using HotUpdate.Event;
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class TaskInfo
    {
        public int Id { get; private set; }
        public int Type { get; private set; }
        public TaskBaseDB Db { get; private set; }
        /// <summary>
        /// Keyed by target id and rebuilt on every Reset.
        /// </summary>
        public Dictionary<int, TaskTargetInfo> Targets { get; private set; } = new Dictionary<int, TaskTargetInfo>();
        public bool Finished { get; private set; }
        public TaskInfo(int taskType, int taskId, int targetCount = 0, int targetId = -1)
        {
            Reset(taskType, taskId, targetCount, targetId);
        }
        ///
        ///     重置任务信息
        ///     
        public void Reset(int taskType, int taskId, int targetCount = 0, int targetId = -1)
        {
            Id = taskId;
            Type = taskType;
            // Db must be loaded before InitCount reads Db.Targets. Only the dungeon type assigns
            // Db; other types log an error and leave Db as it was.
            GetDB(taskType);
            // Old targets are disposed before clearing so their kill-monster handlers are removed
            // from TaskModule.
            foreach (var item in Targets.Values)
            {
                item.Dispose();
            }
            Targets.Clear();
            InitCount(targetCount, targetId);
        }

        public void Dispose()
        {
            foreach (var item in Targets.Values)
            {
                item.Dispose();
            }
            Targets.Clear();
        }

        /// <summary>
        /// When targetId matches no target, no count changes; SetFinished is recomputed instead.
        /// </summary>
        public void UpdateCount(int targetCount, int targetId)
        {
            var info = GetTargetInfo(targetId);
            if (info == null)
            {
                SetFinished();
                return;
            }
            info.UpdateCount(targetCount);
        }

        /// <summary>
        /// Returns at the first unfinished target; with no targets at all, Finished becomes true.
        /// </summary>
        public void SetFinished()
        {
            foreach (var item in Targets.Values)
            {
                if (!item.Finished)
                {
                    Finished = false;
                    return;
                }
            }
            Finished = true;
        }


        public TaskTargetInfo GetTargetInfo(int targetId = 0)
        {
            // A targetId of 0 means the first target listed in the row; for example, Targets
            // {"501", "502"} resolves to 501.
            if (targetId == 0)
            {
                targetId = int.Parse(Db.Targets[0]);
            }
            if (Targets.TryGetValue(targetId, out var tar))
            {
                return tar;
            }
            LogUtil.LogError($"任务没有对应任务目标，taskId={Id}，targetId={targetId}");
            return null;
        }

        private void GetDB(int taskType)
        {
            switch (taskType)
            {
                case TaskType.DUNGEON:
                    Db = DB.Get<CopyTaskDB>(Id);
                    break;
                default:
                    LogUtil.LogError($"未定义的任务类型：{taskType}");
                    break;
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the same target id appears twice in Db.Targets.
        /// </summary>
        private void InitCount(int targetCount = 0, int targetId = -1)
        {
            int id;
            for (int i = 0; i < Db.Targets.Length; i++)
            {
                if (!string.IsNullOrEmpty(Db.Targets[i]))
                {
                    id = int.Parse(Db.Targets[i]);
                    // MergeTargetCount from the CopyTaskDB row is passed to every target, so each
                    // one can work out its share of a merged chain.
                    Targets.Add(id, new TaskTargetInfo(id, (Db as CopyTaskDB).MergeTargetCount,this));
                }
            }
            // The default targetId of -1 skips the starting count; finished state is still
            // computed.
            if(targetId > -1)
            {
                GetTargetInfo(targetId)?.UpdateCount(targetCount);
            }
            SetFinished();
        }
    }
}
