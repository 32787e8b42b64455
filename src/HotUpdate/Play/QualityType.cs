namespace HotUpdate.Play
{
    /// <summary>
    /// 品质（ItemQuality 的另一套名字）
    /// </summary>
    public enum QualityType
    {
        White = ItemQuality.White,
        Green = ItemQuality.Green,
        Blue = ItemQuality.Blue,
        Purple = ItemQuality.Purple,
        Orange = ItemQuality.Orange,
        Red = ItemQuality.Red,
        Gold = ItemQuality.Gold,
        /// <summary>
        /// 青
        /// </summary>
        Cyan = ItemQuality.Qing,
        /// <summary>
        /// 粉
        /// </summary>
        Pink = ItemQuality.Feng,
        /// <summary>
        /// 彩
        /// </summary>
        Art = ItemQuality.Cai,
    }
}
