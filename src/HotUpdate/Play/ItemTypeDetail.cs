namespace HotUpdate.Play
{
    /// <summary>
    /// Item ids of currencies shown as items (CurrencyType).
    /// </summary>
    public enum ItemTypeDetail
    {
        VipExp = CurrencyType.VipExp,
    }
}
