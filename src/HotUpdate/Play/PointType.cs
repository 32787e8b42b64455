namespace HotUpdate.Play
{
    /// <summary>
    /// Skill point currencies of the races (CurrencyType 501 to 506, in race order).
    /// </summary>
    public enum PointType
    {
        COMMON = CurrencyType.WuLianPoint,
        FIRE = CurrencyType.YingLuoPoint,
        ICE = CurrencyType.ChangQiangPoint,
        THUNDER = CurrencyType.LingWuPoint,
        DARK = CurrencyType.TianYanPoint,
        GRASS = CurrencyType.FaXiangPoint,
    }
}
