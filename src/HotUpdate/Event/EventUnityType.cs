namespace HotUpdate.Event
{
    /// <summary>
    /// Event Type
    /// </summary>
    public enum EventUnityType : byte
    {
        /// <summary>
        /// update调用
        /// </summary>
        Update = 0,
        /// <summary>
        /// FixedUpdate调用
        /// </summary>
        FixedUpdate = 1,
        /// <summary>
        /// LateUpdate调用
        /// </summary>
        LateUpdate = 2,

        /// <summary>
        /// 游戏开始
        /// </summary>
        AppStart = 3,

        /// <summary>
        /// 游戏退出
        /// </summary>
        AppQuit = 4,

        /// <summary>
        ///游戏挂起
        /// </summary>
        AppPause = 5,

        /// <summary>
        /// The underlying type is byte, so any new value must stay between 0 and 255.
        /// </summary>
        AppFoucs = 6,

        /// <summary>
        /// 常驻物体销毁（游戏关闭）
        /// </summary>
        OnDestroy = 7,

        /// <summary>
        /// 滚动列表的位置改变
        /// </summary>
        ScrollRectScrollChanged = 8,
    }
}
