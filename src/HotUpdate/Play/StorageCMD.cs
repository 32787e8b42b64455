/*
 * Module 91 codes: C2S 0 and 1, and S2C 0 to 4; S2C 3 and 4 follow no listed request.
 */
namespace HotUpdate.Play
{
    public static class StorageCMD
    {
        public const int MOD_ID = 91;
        public const int C2S_STORAGE_INFO_GET = 0;
        public const int S2C_STORAGE_INFO_GET_OK = 0;
        public const int C2S_STORAGE_PRIZE_GET = 1;
        public const int S2C_STORAGE_PRIZE_GET_ERR = 1;
        public const int S2C_STORAGE_PRIZE_GET_OK = 2;
        public const int S2C_STORAGE_BUY = 3;
        public const int S2C_STORAGE_COUNT_ADD = 4;
    }
}
