/*
 * Message ids for module 56; requests run from 0 to 4 and server ids from 0 to 6.
 */
using LitJson;

namespace HotUpdate.Play
{
public static class WuxingDungeonCMD
{
    public const int MOD_ID = 56;
    public const int C2S_WUXING_DUNGEON_GET = 0;
    public const int S2C_WUXING_DUNGEON_GET_OK = 0;
    public const int C2S_WUXING_DUNGEON_ENTER = 1;
    public const int S2C_WUXING_DUNGEON_ENTER_ERR = 1;
    public const int C2S_WUXING_DUNGEON_SWEEP = 2;
    public const int S2C_WUXING_DUNGEON_SWEEP_ERR = 2;
    public const int S2C_WUXING_DUNGEON_SWEEP_OK = 3;
    /// <summary>
    /// END (4) comes from the server and has no request id.
    /// </summary>
    public const int S2C_WUXING_DUNGEON_END = 4;
    public const int C2S_WUXING_DUNGEON_PRIZE_GET = 3;
    /// <summary>
    /// Both prize requests, single (3) and all (4), share the reply ids 5 and 6.
    /// </summary>
    public const int C2S_WUXING_DUNGEON_PRIZE_GET_ALL = 4;
    public const int S2C_WUXING_DUNGEON_PRIZE_GET_ERR = 5;
    public const int S2C_WUXING_DUNGEON_PRIZE_GET_OK = 6;
}
}
