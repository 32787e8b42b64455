/*
 * Message ids for module 99; requests run from 0 to 3 and server ids from 0 to 7.
 */
using LitJson;

namespace HotUpdate.Play
{
public static class WheelCMD
{
    public const int MOD_ID = 99;
    public const int C2S_WHEEL_INFO_GET = 0;
    public const int S2C_WHEEL_INFO_GET_OK = 0;
    public const int C2S_WHEEL = 1;
    public const int S2C_WHEEL_ERR = 1;
    public const int S2C_WHEEL_OK = 2;
    public const int C2S_WHEEL_PRIZE_GET = 2;
    public const int S2C_WHEEL_PRIZE_GET_ERR = 3;
    public const int S2C_WHEEL_PRIZE_GET_OK = 4;
    /// <summary>
    /// The broadcast (5) has no request, and it sits between the prize-get replies and the
    /// count-prize replies.
    /// </summary>
    public const int S2C_WHEEL_BROADCAST = 5;
    public const int C2S_WHEEL_COUNT_PRIZE_GET = 3;
    public const int S2C_WHEEL_COUNT_PRIZE_GET_ERR = 6;
    public const int S2C_WHEEL_COUNT_PRIZE_GET_OK = 7;
}
}
