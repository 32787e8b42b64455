/*
 * Names the server replies for info, task and score prize results, and a progress change notice.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 节日任务模块服务器回复的消息编号
    /// </summary>
    public enum FestiveTaskServerCode
    {
        Getinfo = 1,
        GetTaskPrizeOk = 2,
        GetTaskPrizeErr = 3,
        GetScorePrizeOk = 4,
        GetScorePrizeErr = 5,
        ProgressChange = 6,
    }
}
