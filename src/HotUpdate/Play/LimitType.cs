namespace HotUpdate.Play
{
    /// <summary>
    /// 商品限购类型
    /// </summary>
    public enum LimitType
    {
        None = 0,   // 不限购
        Day = 1,    // 每日限购
        Week = 2,   // 每周限购
    }
}
