/*
 * Message codes for module 24: info, level prize, online prize and sign-in prize requests, with
 * numbers 0 to 3, and their replies.
 */
namespace HotUpdate.Play
{
    public static class BoonCMD
    {
        public const int MOD_ID = 24;

        public const int C2S_BOON_INFO_GET = 0;
        public const int S2C_BOON_INFO_GET_OK = 0;
        public const int C2S_LEVEL_PRIZE_GET = 1;
        /// <summary>
        /// In the level prize pair, OK takes the lower value and ERR the higher, unlike the online
        /// and sign-in pairs. Code must not assume ERR is always OK minus one.
        /// </summary>
        public const int S2C_LEVEL_PRIZE_GET_OK = 1;
        public const int S2C_LEVEL_PRIZE_GET_ERR = 2;
        public const int C2S_ONLINE_PRIZE_GET = 2;
        public const int S2C_ONLINE_PRIZE_GET_ERR = 3;
        public const int S2C_ONLINE_PRIZE_GET_OK = 4;
        public const int C2S_SIGNIN_PRIZE_GET = 3;
        public const int S2C_SIGNIN_PRIZE_GET_ERR = 5;
        public const int S2C_SIGNIN_PRIZE_GET_OK = 6;
    }
}
