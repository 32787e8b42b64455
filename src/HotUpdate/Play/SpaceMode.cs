namespace HotUpdate.Play
{
    /// <summary>
    /// 场景模式（地图类型 MapType 的另一套名字）
    /// </summary>
    public static class SpaceMode
    {
        /// <summary>
        /// 主城（主线地图）
        /// </summary>
        public const int MainTown = MapType.MAIN_DUNGEON;
    }
}
