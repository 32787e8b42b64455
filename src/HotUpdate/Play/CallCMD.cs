/*
 * Message codes for module 51: C2S requests 0 to 3 and S2C replies 0 to 6. The progress change
 * code 6 is sent with no paired request.
 */
namespace HotUpdate.Play
{
    public static class CallCMD
    {
        public const int MOD_ID = 51;

        public const int C2S_CALL_GET = 0;
        public const int S2C_CALL_GET_OK = 0;
        public const int C2S_CALL = 1;
        public const int S2C_CALL_ERR = 1;
        public const int S2C_CALL_OK = 2;
        public const int C2S_CALL_CONFIG = 2;
        public const int S2C_CALL_CONFIG_OK = 3;
        public const int C2S_CALL_UPGRADE = 3;
        public const int S2C_CALL_UPGRADE_ERR = 4;
        public const int S2C_CALL_UPGRADE_OK = 5;
        public const int S2C_CALL_PROGRESS_CHANGE = 6;
    }
}
