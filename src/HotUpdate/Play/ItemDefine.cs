namespace HotUpdate.Play
{
    /// <summary>
    /// Several names share the value 10014, so converting that value back to a name gives only one
    /// of them.
    /// </summary>
    public enum ItemIDDefine
    {
        Exp = 4,
        IntensifyStone2 = 3020,
        IntensifyStone3 = 3021,
        ZhiYinLing = 3023,
        PetDrawCard_One = 10014,
        PetDrawCard_Two = 10051,
        PetDrawCard_Three = 10014,
        PetDrawCard_Four = 10014,
        PetDrawCard_Five = 10014,
        PetDrawCard_Six = 10014,
    }

    /// <summary>
    /// 道具品质
    /// </summary>
    public enum ItemQuality
    {
        /// <summary>
        /// Default is -1 and sits outside the colour range. White starts at 0 and each later colour
        /// counts up by one, ending with Cai at 9.
        /// </summary>
        Default = -1,
        /// <summary>
        /// 白
        /// </summary>
        White,
        /// <summary>
        /// 绿
        /// </summary>
        Green,
        /// <summary>
        /// 蓝
        /// </summary>
        Blue,
        /// <summary>
        /// 紫
        /// </summary>
        Purple,
        /// <summary>
        /// 橙
        /// </summary>
        Orange,
        /// <summary>
        /// 红
        /// </summary>
        Red,
        /// <summary>
        /// 金
        /// </summary>
        Gold,
        /// <summary>
        /// 晴
        /// </summary>
        Qing,
        /// <summary>
        /// 风
        /// </summary>
        Feng,
        /// <summary>
        /// 彩
        /// </summary>
        Cai,
    }
}
