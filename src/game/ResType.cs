namespace game
{
    /// <summary>
    /// Item ids of the currencies (1000 + the currency sub-type of the item table: 1001 hooks,
    /// 1002 cash, 1003 pearls/resin, ...).
    /// </summary>
    public enum ResType
    {
        Resin = 1003,
    }
}
