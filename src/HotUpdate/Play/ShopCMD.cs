/*
 * Module 6 shop codes: C2S runs 0 to 3 and S2C runs 0 to 6, with each request followed by its
 * replies; S2C 5 and 6 follow no listed request.
 */
namespace HotUpdate.Play
{
    public static class ShopCMD
    {
        public const int MOD_ID = 6;
        public const int C2S_SHOP_BUY = 0;
        public const int S2C_SHOP_BUY_ERR = 0;
        public const int S2C_SHOP_BUY_OK = 1;
        public const int C2S_SHOP_GET_BUY_HISTORY = 1;
        public const int S2C_SHOP_GET_BUY_HISTORY_OK = 2;
        public const int C2S_SHOP_GET_LOOP_IDX = 2;
        public const int S2C_SHOP_GET_LOOP_IDX_OK = 3;
        public const int C2S_SHOP_CONFIG_GET = 3;
        public const int S2C_SHOP_CONFIG_GET_OK = 4;
        public const int S2C_SHOP_PRIVILEGE_ACTIVE_BROADCAST = 5;
        public const int S2C_SHOP_NEW_BROADCAST = 6;
    }
}
