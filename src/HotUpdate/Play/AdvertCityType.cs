namespace HotUpdate.Play
{
    /// <summary>
    /// 副本看广告的操作（看完广告回报服务器的 dungeonOp），与 DungeonRingWindow 等处的 1、2 同值
    /// </summary>
    public enum AdvertCityType
    {
        /// <summary> 获得门票进入 </summary>
        DungeonEnter = 1,
        /// <summary> 扫荡 </summary>
        Dungeon = 2,
    }
}
