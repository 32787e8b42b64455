/*
 * Names the three pass requests, info, task prize and level prize; all three are client-to-server
 * ids whatever their suffix.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 通行证（活跃度模块）的请求号，取自 LivenessCMD
    /// </summary>
    public enum SeasonPermitInnerModId
    {
        INFO_SC = LivenessCMD.C2S_LIVENESS_INFO_GET,
        TASK_PRIZE_CS = LivenessCMD.C2S_LIVENESS_TASK_PRIZE_GET,
        LEVEL_PRIZE_CS = LivenessCMD.C2S_LIVENESS_LEVEL_PRIZE_GET,
    }
}
