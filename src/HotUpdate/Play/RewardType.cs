namespace HotUpdate.Play
{
    /// <summary>
    /// 商品消耗/奖励的种类：消耗类型 0 为人民币（真实付费），VipExp 为 VIP 经验（货币）
    /// </summary>
    public enum RewardType
    {
        RMB = 0,
        VipExp = CurrencyType.VipExp,
    }
}
