/*
 * Names the festive task requests for info, task prize and score prize.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 节日任务模块请求的消息编号
    /// </summary>
    public enum FestiveTaskRequestCode
    {
        Getinfo = 1,
        GetTaskPrize = 2,
        GetScorePrize = 3,
    }
}
