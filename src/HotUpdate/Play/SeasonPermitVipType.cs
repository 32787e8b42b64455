namespace HotUpdate.Play
{
    /// <summary>
    /// 通行证档位：PermitIsBuy 按它下标，普通在前，高级在后
    /// </summary>
    public enum SeasonPermitVipType
    {
        Normal = 0,
        Vip = 1,
    }
}
