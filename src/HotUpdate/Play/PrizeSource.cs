namespace HotUpdate.Play
{
    /// <summary>
    /// Where a purchase reported to the backstage came from, beside PayType's sdk (1) and
    /// commodity (2).
    /// </summary>
    public enum PrizeSource
    {
        /// <summary>
        /// 战令（赛季通行证）
        /// </summary>
        Track = 3,
    }
}
