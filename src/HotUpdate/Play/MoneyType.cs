namespace HotUpdate.Play
{
    /// <summary>
    /// Currencies the misc replies name, as CurrencyType ids.
    /// </summary>
    public enum MoneyType
    {
        /// <summary>
        /// 红钻（元宝）
        /// </summary>
        Rmb = CurrencyType.Gold,
        Exp = CurrencyType.Exp,
    }
}
