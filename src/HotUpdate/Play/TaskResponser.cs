/*
 * Handles the task module's server messages. OnInit maps each TaskAction code to a handler that
 * reads its fields from the ByteBuf in the server's order and forwards them to TaskData,
 * TaskModule, DungeonModule or SystemOpener. Reach-point replies close the loop that
 * TaskModule.DoReachTargetPoint opens. A new dungeon task is stored with its target counts before
 * TaskModule is asked to run it.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play {
    /// <summary>
    /// 任务系统响应
    /// </summary>
    public class TaskResponser : BaseResponser
    {
        /// <summary>
        /// 模块号
        /// </summary>
        public override int ModId => (int)SocketModuleIds.TASK;

        /// <summary>
        /// 响应初始化
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add((int)TaskAction.TaskProgress, OnTaskProgress);
            handlers.Add((int)TaskAction.TaskReachPointOk, OnTaskReachPointOk);
            handlers.Add((int)TaskAction.SubmitTaskErr, SubmitTaskErr);
            handlers.Add((int)TaskAction.SubmitTaskOK, SubmitTaskOK);
            handlers.Add((int)TaskAction.GetEscortPosErr, OnGetEscortPosErr);
            handlers.Add((int)TaskAction.GetEscortPosOK, OnGetEscortPosOK);
            handlers.Add((int)TaskAction.DungeonTaskNew, OnDungeonTaskNew);
            handlers.Add((int)TaskAction.DungeonTaskProgress, OnDungeonTaskProgress);
        }

        /// <summary>
        /// 插入优先级参数
        /// </summary>
        protected override void OnInitPriority() {
            base.OnInitPriority();
            RegisterProtoPriority((int)TaskAction.SubmitTaskOK, 2);
        }

        /// <summary>
        /// 任务进度回复
        /// </summary>
        private void OnTaskProgress(ByteBuf buf)
        {
            // The fields arrive as task id, then progress value, both Int32, and must be read in
            // that order.
            int taskID = SocketByteUtil.ReadInt32(buf);
            int value = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TaskData>.Ins.RefreshMainTaskCount(taskID, value);
        }

        /// <summary>
        /// 任务到达目的地回复
        /// </summary>
        private void OnTaskReachPointOk(ByteBuf buf)
        {
            // The flag comes first. The server cell x and y follow only when it is false, and they
            // go to ReachTargetPointFailed, which places the leader there and reruns the dungeon
            // task.
            bool ok = SocketByteUtil.ReadBool(buf);
            if (ok) {
                ManagedSingleton<TaskModule>.Ins.ReachTargetPointSucceed();
            } else {
                int x = SocketByteUtil.ReadInt32(buf);
                int y = SocketByteUtil.ReadInt32(buf);
                UnityEngine.Vector2 pos = MapTools.CoordToPosition(x, y);
                LogUtil.LogError($"到达任务目标点失败！！！服务器坐标=({x},{y}), 前端坐标={pos}");
                ManagedSingleton<TaskModule>.Ins.ReachTargetPointFailed(x, y);
            }
        }

        /// <summary>
        /// 提交任务失败
        /// </summary>
        private void SubmitTaskErr(ByteBuf buf)
        {
            var err = SocketByteUtil.ReadInt32(buf);
            // Known error codes get their own tip text; any other code still shows a tip with the
            // raw code.
            switch (err)
            {
                case (int)TaskErrCode.UndoTask:
                    //任务未完成
                    TipsUtils.ServerErrorCodeOpenTips("未完成", err);
                    break;
                case (int)TaskErrCode.BagFull:
                    // 背包不足
                    TipsUtils.ServerErrorCodeOpenTips("很抱歉，您的背包不足，无法领奖", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("提交任务失败：未定义的错误类型", err);
                    break;
            }
        }
        
        /// <summary>
        /// 提交任务
        /// </summary>
        private void SubmitTaskOK(ByteBuf buf)
        {
            // Read order is task id, item id, item count, while AddMainTask takes the count before
            // the item id. SystemOpener then checks features tied to the submitted task id.
            var taskid = SocketByteUtil.ReadInt32(buf);
            var itemId = SocketByteUtil.ReadInt32(buf);
            var itemCount = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TaskData>.Ins.AddMainTask(taskid, itemCount, itemId);
            Singleton<SystemOpener>.Ins.Check(SystemOpeningType.Task, taskid);
        }

        /// <summary>
        /// 获取护送目标位置失败响应
        /// </summary>
        private void OnGetEscortPosErr(ByteBuf buf) {
            var err = SocketByteUtil.ReadInt32(buf);
            switch (err) {
                case (int)TaskErrCode.NotExistMonster:
                    TipsUtils.ServerErrorCodeOpenTips("当前场景找不到对应的怪", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("查看护送目标的位置失败：未定义的错误类型", err);
                    break;
            }
        }

        /// <summary>
        /// 获取护送目标位置成功响应
        /// </summary>
        private void OnGetEscortPosOK(ByteBuf buf) {
            var pos = new Point(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
        }
        
        /// <summary>
        /// 收到新的地下城任务
        /// </summary>
        private void OnDungeonTaskNew(ByteBuf buf) {
            var proto = MessageUtils.DeSerialize<TaskProto>(buf);
            ManagedSingleton<TaskData>.Ins.AddDungeonTask(proto.TaskID);
            // TargetID and TargetCount are parallel lists read at the same index, so TargetCount
            // needs at least as many entries as TargetID. For example, TargetID [3, 7] with
            // TargetCount [1, 0] gives RefreshDungeonTaskCount(id, 1, 3) and then (id, 0, 7).
            foreach (var target in proto.Target) {
                for (int i = 0, cnt = target.TargetID.Count; i < cnt; i++) {
                    ManagedSingleton<TaskData>.Ins.RefreshDungeonTaskCount(proto.TaskID, target.TargetCount[i], target.TargetID[i]);
                }
            }

            // The task is run only after its counts are stored, and DoTask may still defer it
            // through CanDoTask.
            ManagedSingleton<TaskModule>.Ins.DoTask(TaskType.DUNGEON, proto.TaskID);
            ManagedSingleton<DungeonModule>.Ins.DungeonTaskNew();
        }

        /// <summary>
        /// 收到地下城任务更新
        /// </summary>
        private void OnDungeonTaskProgress(ByteBuf buf) {
            // Read order is task id, target id, count, while RefreshDungeonTaskCount takes the
            // count before the target id.
            int id = SocketByteUtil.ReadInt32(buf);
            int targetId = SocketByteUtil.ReadInt32(buf);
            int targetCount = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TaskData>.Ins.RefreshDungeonTaskCount(id, targetCount, targetId);
            ManagedSingleton<DungeonModule>.Ins.DungeonTaskProgress();
        }
        
    }
}
