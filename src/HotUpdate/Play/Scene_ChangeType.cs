namespace HotUpdate.Play
{
    /// <summary>
    /// 场景切换事件（Events.Scene_Change）的参数：切换后的地图类型（MapType）。
    /// 组队副本关心回到主线地图（离开组队副本）和进入组队副本两种。
    /// </summary>
    public enum Scene_ChangeType
    {
        /// <summary>
        /// 回到主线地图
        /// </summary>
        InitedBefore_Out_Of_MainCity = MapType.MAIN_DUNGEON,
        /// <summary>
        /// 进入组队副本
        /// </summary>
        InitedAfter_Into_MainCity = MapType.TEAM_DUNGEON,
    }
}
