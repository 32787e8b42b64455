/*
 * Names the daily-target replies: one Ok and one Err for each prize claim in TargetRequestType,
 * plus two progress broadcasts.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 每日目标的回复号，取自 TargetDailyCMD
    /// </summary>
    public enum TargetResponseType
    {
        /// <summary>
        /// The data fetch has only a success reply; no Err id exists for it.
        /// </summary>
        TargetDailyGetOk = TargetDailyCMD.S2C_TARGET_DAILY_GET_OK,
        TargetScorePrizeGetErr = TargetDailyCMD.S2C_TARGET_SCORE_PRIZE_GET_ERR,
        TargetScorePrizeGetOk = TargetDailyCMD.S2C_TARGET_SCORE_PRIZE_GET_OK,
        TargetDailyTaskPrizeGetErr = TargetDailyCMD.S2C_TARGET_DAILY_TASK_PRIZE_GET_ERR,
        TargetDailyTaskPrizeGetOk = TargetDailyCMD.S2C_TARGET_DAILY_TASK_PRIZE_GET_OK,
        TargetDailyTaskPrizeAllGetErr = TargetDailyCMD.S2C_TARGET_DAILY_TASK_PRIZE_ALL_GET_ERR,
        TargetDailyTaskPrizeAllGetOk = TargetDailyCMD.S2C_TARGET_DAILY_TASK_PRIZE_ALL_GET_OK,
        TargetLoopTaskPrizeGetErr = TargetDailyCMD.S2C_TARGET_LOOP_TASK_PRIZE_GET_ERR,
        TargetLoopTaskPrizeGetOk = TargetDailyCMD.S2C_TARGET_LOOP_TASK_PRIZE_GET_OK,
        TargetLoopTaskPrizeAllGetErr = TargetDailyCMD.S2C_TARGET_LOOP_TASK_PRIZE_ALL_GET_ERR,
        TargetLoopTaskPrizeAllGetOk = TargetDailyCMD.S2C_TARGET_LOOP_TASK_PRIZE_ALL_GET_OK,
        /// <summary>
        /// The two progress broadcasts answer no request; they are the only members here without a
        /// partner in TargetRequestType.
        /// </summary>
        TargetDailyProgressChangeBroadcast = TargetDailyCMD.S2C_TARGET_DAILY_PROGRESS_CHANGE_BROADCAST,
        TargetLoopProgressChangeBroadcast = TargetDailyCMD.S2C_TARGET_LOOP_PROGRESS_CHANGE_BROADCAST,
    }
}
