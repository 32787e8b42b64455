namespace HotUpdate.Play
{
    /// <summary>
    /// 商品消耗/奖励的种类：消耗类型 0 为人民币（真实付费）；Diamond（钻石，即绑定元宝）和 VipExp（VIP 经验）是货币
    /// </summary>
    public enum RewardType
    {
        RMB = 0,
        Diamond = CurrencyType.GoldBound,
        VipExp = CurrencyType.VipExp,
    }
}
