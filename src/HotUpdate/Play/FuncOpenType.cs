namespace HotUpdate.Play
{
    /// <summary>
    /// 地图功能区的功能类型（地图功能区表 func）：有副本入口的几种
    /// </summary>
    public enum FuncOpenType
    {
        /// <summary>
        /// 技能
        /// </summary>
        Skill = 1,
        /// <summary>
        /// 阴兵
        /// </summary>
        YinBing = 2,
        /// <summary>
        /// 变身
        /// </summary>
        BianShen = 3,
    }
}
