namespace HotUpdate.Play
{
    /// <summary>
    /// 据点类型（StrongpointDB.type）：1 为大本营，其后是各种营地；营地的占领者头像按类型抬高
    /// </summary>
    public enum StrongpointCampType
    {
        /// <summary>
        /// 怪物营地
        /// </summary>
        MonsterCamp = 2,
        /// <summary>
        /// 天族营地
        /// </summary>
        RaceSkyCamp = 3,
        /// <summary>
        /// 狂族营地
        /// </summary>
        RaceCrazyCamp = 4,
        /// <summary>
        /// 交换营地
        /// </summary>
        SwapCamp = 5,
    }
}
