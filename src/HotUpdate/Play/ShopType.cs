namespace HotUpdate.Play
{
    /// <summary>
    /// Shop tabs start at 1; 10 is the recharge tab. No member has the value 0, so a default ShopType
    /// matches no tab.
    /// </summary>
    public enum ShopType
    {
        Recommend = 1,
        Step = 2,
        GiftPack = 3,
        LimitTime = 4,
        Daily = 5,
        Currency = 6,
        Guild = 7,
        Ring = 8,
        Arena = 9,
        /// <summary>
        /// 充值
        /// </summary>
        Charge = 10,
        TeamDungeon = 11,
        HighArena = 12,
        Panacea = 13,
        Voucher = 14,
        GoldBound = 15,
        Material = 16,
        /// <summary>
        /// 连续充值
        /// </summary>
        ContinuteCharge = 17,
    }
}
