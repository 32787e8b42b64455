namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：vip 和兑换商店。SysExchangeShop 是兑换商店的系统编号，也用作它的红点第一段。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HDDefine
    {
        public const int HotRoot = 3071;
        public const int VipEntry = SystemId.ROLE_VIP;
        public const int SysExchangeShop = SystemId.EXCHANGE_SHOP;
    }
}
