/*
 * Names task replies: submitting and fetching the escort position each have Err and OK ids,
 * reaching a point has only an OK id, and the progress and dungeon-task ids have no request in
 * TaskRequestType.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 任务模块的回复号，取自 TaskCMD
    /// </summary>
    public enum TaskAction
    {
        TaskProgress = TaskCMD.S2C_TASK_PROGRESS,
        TaskReachPointOk = TaskCMD.S2C_TASK_REACH_POINT_OK,
        SubmitTaskErr = TaskCMD.S2C_TASK_SUBMIT_ERR,
        SubmitTaskOK = TaskCMD.S2C_TASK_SUBMIT_OK,
        GetEscortPosErr = TaskCMD.S2C_TASK_ESCORT_POS_GET_ERR,
        GetEscortPosOK = TaskCMD.S2C_TASK_ESCORT_POS_GET_OK,
        DungeonTaskNew = TaskCMD.S2C_DUNGEON_TASK_NEW,
        DungeonTaskProgress = TaskCMD.S2C_DUNGEON_TASK_PROGRESS,
    }
}
