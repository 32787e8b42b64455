/*
 * Names the three task requests, each answered by ids in TaskAction.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 任务模块的请求号，取自 TaskCMD
    /// </summary>
    public enum TaskRequestType
    {
        ReachPoint = TaskCMD.C2S_TASK_REACH_POINT,
        SubmitTask = TaskCMD.C2S_TASK_SUBMIT,
        GetEscortPos = TaskCMD.C2S_TASK_ESCORT_POS_GET,
    }
}
