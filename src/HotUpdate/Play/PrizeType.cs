namespace HotUpdate.Play
{
    /// <summary>
    /// Currency prizes of a pass row, as the currency ids the prize items show.
    /// </summary>
    public enum PrizeType
    {
        Gold = CurrencyType.GoldBound,          // 绑定金币
        Fragment = CurrencyType.PokerFragment,  // 卡牌碎片
    }
}
