/*
 * Message ids for module 101; requests run from 0 to 4, and each is followed by its replies.
 */
using LitJson;

namespace HotUpdate.Play
{
public static class WarCMD
{
    public const int MOD_ID = 101;
    public const int C2S_WAR_INFO_GET = 0;
    public const int S2C_WAR_INFO_GET_OK = 0;
    /// <summary>
    /// Enter has both an error reply (1) and an OK reply (2), unlike info get, which has only an
    /// OK.
    /// </summary>
    public const int C2S_WAR_ENTER = 1;
    public const int S2C_WAR_ENTER_ERR = 1;
    public const int S2C_WAR_ENTER_OK = 2;
    public const int C2S_WAR_SCENE_INFO_GET = 2;
    public const int S2C_WAR_SCENE_INFO_GET_OK = 3;
    public const int C2S_WAR_EXCHANGE = 3;
    public const int S2C_WAR_EXCHANGE_ERR = 4;
    public const int S2C_WAR_EXCHANGE_OK = 5;
    public const int C2S_WAR_DAILY_PRIZE_GET = 4;
    public const int S2C_WAR_DAILY_PRIZE_GET_ERR = 6;
    public const int S2C_WAR_DAILY_PRIZE_GET_OK = 7;
    /// <summary>
    /// Ids 8 to 11 are broadcasts with no request: gate kill, god kill, occupation and hero kill.
    /// </summary>
    public const int S2C_WAR_KILL_GATE_BROADCAST = 8;
    public const int S2C_WAR_KILL_GOD_BROADCAST = 9;
    public const int S2C_WAR_OCCUPY_BROADCAST = 10;
    public const int S2C_WAR_KILL_HERO_BROADCAST = 11;
}
}
