/*
 * Holds the player's current task state: one main-line task, one dungeon task, a pending and a
 * running task type, and an optional reach-point goal. Server updates call AddMainTask or
 * AddDungeonTask to create or replace a task, and the Refresh methods to push progress; each
 * raises task events for listeners. A kill callback subscribed in Initialize also advances type 6
 * main tasks locally through killMonsterCount, and AddMainTask and RefreshMainTaskCount overwrite
 * that counter with server values. A reach-point goal listens to self position updates and fires
 * its callback once the player is within range. Clean resets all of this and unsubscribes.
 */
using System;
using UnityEngine;
using HotUpdate.Event;
using AOT;
using HotUpdate.UI;
using Cysharp.Threading.Tasks;

namespace HotUpdate.Play
{
    /// <summary>
    /// 任务系统数据
    /// </summary>
    public class TaskData : DataSingleton<TaskData>
    {
        /// <summary>
        /// 寻路到达
        /// </summary>
        public ReachPointObject ReachPoint { get; private set; }

        #region 寻路方

        /// <summary>
        /// 等待执行的任务类型（任务类型在工具表定义）
        /// </summary>
        public int WaitDoTaskType { get; private set; }

        /// <summary>
        /// 就绪状态的任务ID（值为0表示不需要等待）
        /// </summary>
        public int WaitDoTaskId { get; private set; }

        /// <summary>
        /// 正在执行的任务类型
        /// </summary>
        public int DoingTaskType { get; set; }

        #endregion

        public override void Initialize()
        {
            base.Initialize();
            ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonster);
        }

        public override void Clean()
        {
            ClearDoTask();
            MainTask = null;
            DungeonTask?.Dispose();
            DungeonTask = null;
            killMonsterCount = 0;
            // Releases the goal's effect and stops watching position updates.
            if (ReachPoint != null)
                RemoveReachPointTask();
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonster);
            base.Clean();
        }

        /// <summary>
        /// 设置任务执行状态为等待开始
        /// </summary>
        /// <param name="taskType">任务类型</param>
        /// <param name="taskId">任务ID</param>
        public void SetWaitDoTask(int taskType, int taskId)
        {
            WaitDoTaskType = taskType;
            WaitDoTaskId = taskId;
        }

        /// <summary>
        /// 清除等待任务
        /// </summary>
        public void ClearWaitDoTask()
        {
            // A type and id of zero mean no task is pending.
            SetWaitDoTask(0, 0);
        }

        /// <summary>
        /// 清除任务执行状态
        /// </summary>
        public void ClearDoTask()
        {
            ClearWaitDoTask();
            DoingTaskType = 0;
        }

        /// <summary>
        /// 比较两个副本波数谁大
        /// </summary>
        public int DungeonTaskWaveCompare(int task1, int task2)
        {
            // Returns the CompareTo result of the two rows' waves; waves 3 and 5 give a negative
            // value.
            var dB1 = DB.Get<CopyTaskDB>(task1);
            var dB2 = DB.Get<CopyTaskDB>(task2);

            return dB1.wave.CompareTo(dB2.wave);
        }

        /// <summary>
        /// 有无该任务
        /// </summary>
        public bool HasTask(int taskType, int taskId)
        {
            // Type 1 checks the main task and type 2 the dungeon task; any other type returns
            // false.
            switch (taskType)
            {
                case 1:
                    if (MainTask != null && MainTask.Id == taskId)
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (DungeonTask != null && DungeonTask.Id == taskId)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        #region 主线

        /// <summary>
        /// 主线任务
        /// </summary>
        public MainTaskInfo MainTask { get; private set; }

        /// <summary>
        /// 添加或更新主线任务
        /// </summary>
        public void AddMainTask(int taskId, int targetCount = 0, int nextTaskId = 0)
        {
            // There are three cases. With no main task, one is created. The same id completes the
            // task, which then either advances in place to nextTaskId or is cleared when
            // nextTaskId is 0. Any other id is logged and ignored.
            if (MainTask == null)
            {
                MainTask = new MainTaskInfo(taskId, targetCount);

                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Add_Main_Task, null, MainTask);
                AOT.Singleton<GuideMgr>.Ins.Check(GuideType.TaskReceive, taskId);

                AOT.Singleton<SystemOpener>.Ins.Check(SystemOpeningType.Task, taskId - 1, -1);

            }
            else if (MainTask.Id == taskId)
            {
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Finished, null, null, true);

                if (nextTaskId != 0)
                {
                    MainTask.Reset(nextTaskId, targetCount);
                }
                else
                {
                    MainTask = null;
                }
                // Runs with nextTaskId even when it is 0 and the task was just cleared.
                AOT.Singleton<GuideMgr>.Ins.Check(GuideType.TaskReceive, nextTaskId);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Switch_Main_Task, null, MainTask);
            }
            else
            {
                LogUtil.LogError($"无法切换主线任务，当前主线任务不是该任务：curId={MainTask.Id}，id={taskId}");
            }

            // Runs on every path, including the mismatch branch, so the local kill counter always
            // takes the given targetCount.
            killMonsterCount = targetCount;
        }

        /// <summary>
        /// 刷新主线任务进度
        /// </summary>
        public void RefreshMainTaskCount(int taskId, int targetCount)
        {
            // Requires MainTask to be set. On a matching id, the local kill counter is synced to
            // the server count before the task itself is refreshed.
            if (MainTask.Id == taskId)
            {
                killMonsterCount = targetCount;
                MainTask.RefreshCount(targetCount);
                if (MainTask.IsFinish)
                {
                    // The finish popup opens only while at least one full-screen UI is counted;
                    // the guide check runs either way.
                    if (AOT.Singleton<UIController>.Ins.FullScreenCount > 0)
                    {
                        AOT.Singleton<ViewManager>.Ins.Open<TaskFinishPopView>(UIRootType.Top, taskId);
                    }

                    AOT.Singleton<GuideMgr>.Ins.Check(GuideType.TaskFinish, MainTask.Id);
                }
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Refresh_Main_Task_Count, null, MainTask);
            }
            else
            {
                LogUtil.LogError($"无法刷新主线任务进度，当前主线任务不是该任务：curId={MainTask.Id}，id={taskId}");
                return;
            }

        }

        /// <summary>
        /// Local kill tally for the main task; it is seeded by AddMainTask and RefreshMainTaskCount
        /// and advanced by OnKillMonster.
        /// </summary>
        private int killMonsterCount;

        /// <summary>
        /// 击杀怪物事件处理
        /// </summary>
        private void OnKillMonster(int target, int count)
        {
            if (MainTask == null)
                return;

            if (MainTask.Db.type == 6)
            {
                // A targetID of 0 lets any monster count toward the task.
                if (MainTask.Db.targetID == target || MainTask.Db.targetID == 0)
                {
                    killMonsterCount += count;
                    // Past the goal the counter keeps growing, but no refresh or event is sent.
                    // With targetCount 10, counter 9 and count 3, it becomes 12 and the task keeps
                    // its earlier count. Landing exactly on targetCount still refreshes.
                    if (killMonsterCount > MainTask.Db.targetCount)
                        return;

                    MainTask.RefreshCount(killMonsterCount);

                    AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Refresh_Main_Task_Count, null, MainTask);
                }
            }
        }

        #endregion

        #region 寻路任务

        public void AddReachPointTask(Vector3 position, float range, Action cb, Effect effect)
        {
            // Only the old effect is released here; the old callback is discarded without being
            // invoked.
            if (ReachPoint != null)
                ReachPoint.effect?.Release();

            ReachPoint = new ReachPointObject(position, range, cb, effect);

            AOT.Singleton<EventModule>.Ins.WatchEvent(Events.Self_UpdatePosition, OnMoveMoving);
        }

        public void RemoveReachPointTask()
        {
            if (ReachPoint == null)
                return;

            AOT.Singleton<EventModule>.Ins.RemoveEvent(Events.Self_UpdatePosition, OnMoveMoving);

            ReachPoint.effect?.Release();
            ReachPoint = null;
        }

        private void OnMoveMoving()
        {
            if (ReachPoint == null)
                return;

            // Strict less-than: standing exactly at range does not trigger.
            if (Vector3.Distance(GlobalModule.SelfData.Unit.Body.Position3D, ReachPoint.position) < ReachPoint.range)
            {
                // The callback runs before the goal is removed, so ReachPoint is still set while
                // it executes.
                ReachPoint.cb?.Invoke();
                ReachPoint.effect?.Release();
                RemoveReachPointTask();
            }
        }

        #endregion

        #region 副本

        /// <summary>
        /// 副本任务
        /// </summary>
        public TaskInfo DungeonTask { get; private set; }

        public void AddDungeonTask(int taskId, int targetCount = 0, int targetId = -1)
        {
            if (DungeonTask == null)
            {
                // The first dungeon task is created here. Later calls reset the existing object in
                // place, so anyone holding the reference sees the new task.
                DungeonTask = new TaskInfo(2, taskId, targetCount, targetId);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Add_Dungeon_Task, null, DungeonTask);
            }
            else
            {
                DungeonTask.Reset(2, taskId, targetCount, targetId);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Switch_Dungeon_Task, null, DungeonTask);
            }

            // On map type 1, the system-open and guide checks run, using the main dungeon layer
            // and the new task's wave.
            if (AOT.Singleton<SceneModule>.Ins.MapType == 1)
            {
                AOT.Singleton<SystemOpener>.Ins.Check(SystemOpeningType.MainDungeon, -1, -1);
                AOT.Singleton<GuideMgr>.Ins.Check(GuideType.MainDungeon, ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer, DB.Get<CopyTaskDB>(DungeonTask.Id).wave);
            }

        }

        /// <summary>
        /// 直接清除当前副本任务
        /// </summary>
        /// <param name="taskId">塞0即直接清除；否则当副本任务和指定id一样才会被清除</param>
        public void RemoveDungeonTask(int taskId = 0)
        {
            // An id of 0 clears unconditionally, even when no task is set; a non-zero id needs a
            // current task and must match it.
            if (taskId == 0 || DungeonTask.Id == taskId)
            {
                DungeonTask = null;
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Task_Remove_Dungeon_Task);
            }
            else
            {
                LogUtil.LogError($"无法移除副本，当前副本任务不是该任务：curId={DungeonTask.Id}，id={taskId}");
                return;
            }
        }

        /// <summary>
        /// 刷新副本任务进度
        /// </summary>
        public void RefreshDungeonTaskCount(int taskId, int targetCount, int targetId)
        {
            // Both failure cases only log, leaving any current task unchanged.
            if (DungeonTask != null)
            {
                if (DungeonTask.Id == taskId)
                {
                    DungeonTask.UpdateCount(targetCount, targetId);
                }
                else
                {
                    LogUtil.LogError($"无法刷新副本任务进度，当前副本任务不是该任务：当前任务={DungeonTask.Id}，新任务={taskId}");
                    return;
                }
            }
            else
            {
                LogUtil.LogError($"无法刷新副本任务进度，当前没有副本任务，新任务={taskId}");
                return;
            }

        }

        /// <summary>
        /// 是否是可以合并减小计数的任务
        /// </summary>
        public bool IsMergeTask(int taskId1, int taskId2)
        {
            // Only taskId1's MergeTargetCount list is searched, so the relation is one-way: the
            // result is true when taskId2 appears in it.
            var dB = DB.Get<CopyTaskDB>(taskId1);
            if (dB.MergeTargetCount != null && dB.MergeTargetCount.Length > 0)
            {
                for (int i = 0; i < dB.MergeTargetCount.Length; i++)
                {
                    if (dB.MergeTargetCount[i] == taskId2)
                        return true;
                }
            }

            return false;
        }

        #endregion
    }
}
