/*
 * Module 80 codes: the info request and its reply share 0, and the prize request (C2S 1) has ERR
 * at 1 and OK at 2.
 */
namespace HotUpdate.Play
{
    public static class SystemOpenCMD
    {
        public const int MOD_ID = 80;
        public const int C2S_SYSTEM_OPEN_INFO_GET = 0;
        public const int S2C_SYSTEM_OPEN_INFO_GET_OK = 0;
        public const int C2S_SYSTEM_PRIZE_GET = 1;
        public const int S2C_SYSTEM_PRIZE_GET_ERR = 1;
        public const int S2C_SYSTEM_PRIZE_GET_OK = 2;
    }
}
