/*
 * Names the prize claim failures: codes 1 to 6 belong to task prizes, and codes 7 to 11 belong to
 * score prizes.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 节日任务领奖失败的错误码（服务器发回）
    /// </summary>
    public enum FestiveTaskRequestErr
    {
        TaskPrizeIdErr = 1,
        TaskPrizeTieErr = 2,
        TaskPrizeExit = 3,
        TaskPrizeFull = 4,
        TaskPrizeNotFinish = 5,
        TaskPrizeNotRepeated = 6,
        ScorePrizeTieErr = 7,
        ScorePrizeExit = 8,
        ScorePrizeFull = 9,
        ScorePrizeNotScore = 10,
        ScorePrizeDayErr = 11,
    }
}
