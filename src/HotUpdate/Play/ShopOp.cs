/*
 * Keeps shop requests and replies in one enum: only Buy has an error reply, the three gets answer
 * with an Ok id, and the two privilege broadcasts arrive with no request.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 商店模块的请求号和回复号（两个方向各自编号），取自 ShopCMD
    /// </summary>
    public enum ShopOp
    {
        Buy = ShopCMD.C2S_SHOP_BUY,
        GetBuyHistory = ShopCMD.C2S_SHOP_GET_BUY_HISTORY,
        GetLoopIdx = ShopCMD.C2S_SHOP_GET_LOOP_IDX,
        ConfigGet = ShopCMD.C2S_SHOP_CONFIG_GET,

        BuyErr = ShopCMD.S2C_SHOP_BUY_ERR,
        BuyOk = ShopCMD.S2C_SHOP_BUY_OK,
        GetBuyHistoryOk = ShopCMD.S2C_SHOP_GET_BUY_HISTORY_OK,
        GetLoopIdxOk = ShopCMD.S2C_SHOP_GET_LOOP_IDX_OK,
        ConfigGetOk = ShopCMD.S2C_SHOP_CONFIG_GET_OK,
        PrivilegeActive = ShopCMD.S2C_SHOP_PRIVILEGE_ACTIVE_BROADCAST,
        NewPrivilegeActive = ShopCMD.S2C_SHOP_NEW_BROADCAST,
    }
}
