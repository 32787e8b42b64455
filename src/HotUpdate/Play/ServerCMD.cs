/*
 * Module 3 has one C2S code and one S2C code, both 0.
 */
namespace HotUpdate.Play
{
    public static class ServerCMD
    {
        public const int MOD_ID = 3;
        public const int C2S_SYNC_TIME = 0;
        public const int S2C_SYNC_TIME_OK = 0;
    }
}
