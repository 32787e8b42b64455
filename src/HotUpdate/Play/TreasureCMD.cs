/*
 * Message ids for module 53, with each request followed by its replies.
 */
using System;
using LitJson;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
public static class TreasureCMD
{
    public const int MOD_ID = 53;
    /// <summary>
    /// GET_ALL has only an OK reply, and it shares the value 0 with its request.
    /// </summary>
    public const int C2S_TREASURE_GET_ALL = 0;
    public const int S2C_TREASURE_GET_ALL_OK = 0;
    public const int C2S_TREASURE_UPGRADE = 1;
    public const int S2C_TREASURE_UPGRADE_ERR = 1;
    /// <summary>
    /// The success reply to C2S_TREASURE_UPGRADE is named LEVEL_UPGRADE_OK and has the value 2.
    /// </summary>
    public const int S2C_TREASURE_LEVEL_UPGRADE_OK = 2;
    public const int C2S_TREASURE_PUT_ON = 2;
    public const int S2C_TREASURE_PUT_ON_ERR = 3;
    public const int S2C_TREASURE_PUT_ON_OK = 4;
    public const int C2S_TREASURE_TAKE_OFF = 3;
    public const int S2C_TREASURE_TAKE_OFF_ERR = 5;
    public const int S2C_TREASURE_TAKE_OFF_OK = 6;
}

}
