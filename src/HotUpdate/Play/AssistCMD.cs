/*
 * Message codes for module 92: get info (OK 0), get prize (ERR 1, OK 2), and a BUY_SUC code of 3
 * with no paired request.
 */
namespace HotUpdate.Play
{
    public static class AssistCMD
    {
        public const int MOD_ID = 92;

        public const int C2S_ASSIST_INFO_GET = 0;
        public const int S2C_ASSIST_INFO_GET_OK = 0;
        public const int C2S_ASSIST_PRIZE_GET = 1;
        public const int S2C_ASSIST_PRIZE_GET_ERR = 1;
        public const int S2C_ASSIST_PRIZE_GET_OK = 2;
        public const int S2C_ASSIST_BUY_SUC = 3;
    }
}
