/*
 * Message ids for the title module, whose module number is 31; the request and reply sequences
 * overlap, so C2S_TITLE_LIST and S2C_TITLE_LIST_OK are both 0.
 */
using LitJson;

namespace HotUpdate.Play
{
public static class TitleCMD
{
    public const int MOD_ID = 31;
    public const int C2S_TITLE_LIST = 0; 
    public const int S2C_TITLE_LIST_OK = 0;
    public const int C2S_TITLE_ACTIVE = 1;
    public const int S2C_TITLE_ACTIVE_ERR = 1;
    public const int S2C_TITLE_ACTIVE_OK = 2;
    public const int C2S_TITLE_RENEWAL = 2;
    public const int S2C_TITLE_RENEWAL_ERR = 3;
    public const int S2C_TITLE_RENEWAL_OK = 4;
    public const int C2S_TITLE_UPGRADE = 3;
    public const int S2C_TITLE_UPGRADE_ERR = 5;
    public const int S2C_TITLE_UPGRADE_OK = 6;
    public const int C2S_TITLE_WEAR = 4;
    public const int S2C_TITLE_WEAR_ERR = 7;
    public const int S2C_TITLE_WEAR_OK = 8;
    /// <summary>
    /// The wear broadcast (9) and the expiry notice (10) come from the server and have no request
    /// id.
    /// </summary>
    public const int S2C_TITLE_WEAR_BROADCAST = 9;
    public const int S2C_TITLE_EXPIRED = 10;
}
}
