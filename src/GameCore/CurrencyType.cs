namespace GameCore
{
    /// <summary>Sub-types of the currency items (item Type 1), as PlayerItemData.AddCurrency reads them.</summary>
    public enum CurrencyType
    {
        Diamonds = 5,
    }
}
