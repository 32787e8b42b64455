namespace HotUpdate.Play
{
    /// <summary>
    /// SDK 上报（SDKHandler.Report）的类型，取自 SDKReportType
    /// </summary>
    public static class SDKAccessPoint
    {
        /// <summary>
        /// 进入游戏（地图加载完成）
        /// </summary>
        public const int ArriveInGame_BisDK = SDKReportType.ENTER_GAME;
    }
}
