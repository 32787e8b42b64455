/*
 * Maps the liveness reply names onto LivenessCMD ids. As const fields they are fixed at compile
 * time and can serve as case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Liveness (season pass) reply ids (LivenessCMD) under the names SeasonPermitResponser uses.
    /// </summary>
    public static class LivenessProtoType
    {
        /// <summary>
        /// Each error reply has its own id, separate from its matching success reply, so a handler
        /// can branch on the id alone.
        /// </summary>
        public const int LivenessInfoGetOk = LivenessCMD.S2C_LIVENESS_INFO_GET_OK;
        public const int LivenessTaskProgressUpgrade = LivenessCMD.S2C_LIVENESS_TASK_PROGRESS_UPGRADE;
        public const int LivenessTaskPrizeGetErr = LivenessCMD.S2C_LIVENESS_TASK_PRIZE_GET_ERR;
        public const int LivenessTaskPrizeGetOk = LivenessCMD.S2C_LIVENESS_TASK_PRIZE_GET_OK;
        public const int LivenessLevelPrizeGetErr = LivenessCMD.S2C_LIVENESS_LEVEL_PRIZE_GET_ERR;
        public const int LivenessLevelPrizeGetOk = LivenessCMD.S2C_LIVENESS_LEVEL_PRIZE_GET_OK;
        public const int LivenessBuySuccess = LivenessCMD.S2C_LIVENESS_BUY_SUC;
        public const int LivenessLevelUp = LivenessCMD.S2C_LIVENESS_LEVELUP;
        public const int LivenessActivitySeasonEnd = LivenessCMD.S2C_LIVENESS_SEASON_END_BROADCAST;
    }
}
