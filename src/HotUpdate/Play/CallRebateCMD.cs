/*
 * Message codes for module 101: an info request with OK 0, and a prize request with ERR 1 and OK
 * 2.
 */
namespace HotUpdate.Play
{
    public static class CallRebateCMD {
        public const int MOD_ID = 101;

        public const int C2S_CALL_REBATE_INFO_GET = 0;
        public const int S2C_CALL_REBATE_INFO_GET_OK = 0;
        public const int C2S_CALL_REBATE_PRIZE_GET = 1;
        public const int S2C_CALL_REBATE_PRIZE_GET_ERR = 1;
        public const int S2C_CALL_REBATE_PRIZE_GET_OK = 2;
    }
}
