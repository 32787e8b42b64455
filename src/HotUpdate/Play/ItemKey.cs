namespace HotUpdate.Play
{
    /// <summary>
    /// Item ids the code names.
    /// </summary>
    public enum ItemKey
    {
        /// <summary>
        /// 公会贡献
        /// </summary>
        Guild_Donate = CurrencyType.Contribution,
    }
}
