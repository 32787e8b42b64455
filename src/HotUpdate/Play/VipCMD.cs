/*
 * Message ids for module 69; requests run from 0 to 2 and server ids from 0 to 5.
 */
using LitJson;

namespace HotUpdate.Play
{
public static class VipCMD
{
    public const int MOD_ID = 69;
    public const int C2S_VIP_INFO_GET = 0;
    public const int S2C_VIP_INFO_GET_OK = 0;
    public const int C2S_VIP_LEVEL_PRIZE_GET = 1;
    public const int S2C_VIP_LEVEL_PRIZE_GET_ERR = 1;
    public const int S2C_VIP_LEVEL_PRIZE_GET_OK = 2;
    public const int C2S_VIP_TASK_PRIZE_GET = 2;
    public const int S2C_VIP_TASK_PRIZE_GET_ERR = 3;
    public const int S2C_VIP_TASK_PRIZE_GET_OK = 4;
    /// <summary>
    /// The task progress update (5) is pushed by the server and has no request id.
    /// </summary>
    public const int S2C_VIP_TASK_PROGRESS_UPGRADE = 5;
}
}
