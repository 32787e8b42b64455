/*
 * Names the daily-target requests: fetching the data, claiming a score prize, and claiming daily
 * or loop task prizes one at a time or all at once; each claim has Err and Ok replies in
 * TargetResponseType.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 每日目标的请求号，取自 TargetDailyCMD
    /// </summary>
    public enum TargetRequestType
    {
        TargetDailyGet = TargetDailyCMD.C2S_TARGET_DAILY_GET,
        TargetScorePrizeGet = TargetDailyCMD.C2S_TARGET_SCORE_PRIZE_GET,
        TargetDailyTaskPrizeGet = TargetDailyCMD.C2S_TARGET_DAILY_TASK_PRIZE_GET,
        TargetDailyTaskPrizeAllGet = TargetDailyCMD.C2S_TARGET_DAILY_TASK_PRIZE_ALL_GET,
        TargetLoopTaskPrizeGet = TargetDailyCMD.C2S_TARGET_LOOP_TASK_PRIZE_GET,
        TargetLoopTaskPrizeAllGet = TargetDailyCMD.C2S_TARGET_LOOP_TASK_PRIZE_ALL_GET,
    }
}
