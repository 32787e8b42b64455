/*
 * Module 102 codes: three C2S requests, 0 to 2, and S2C codes 0 to 4. The info request pairs with
 * GET_OK at 0, and each prize request has an ERR code followed by an OK code.
 */
namespace HotUpdate.Play
{
    public static class SingleChargeRebateCMD
    {
        public const int MOD_ID = 102;
        public const int C2S_SINGLE_CHARGE_REBATE_INFO_GET = 0;
        public const int S2C_SINGLE_CHARGE_REBATE_INFO_GET_OK = 0;
        public const int C2S_SINGLE_CHARGE_REBATE_PRIZE_GET = 1;
        public const int S2C_SINGLE_CHARGE_REBATE_PRIZE_GET_ERR = 1;
        public const int S2C_SINGLE_CHARGE_REBATE_PRIZE_GET_OK = 2;
        public const int C2S_SINGLE_CHARGE_REBATE_FREE_PRIZE_GET = 2;
        public const int S2C_SINGLE_CHARGE_REBATE_FREE_PRIZE_GET_ERR = 3;
        public const int S2C_SINGLE_CHARGE_REBATE_FREE_PRIZE_GET_OK = 4;
    }
}
