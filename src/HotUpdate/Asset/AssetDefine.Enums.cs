namespace HotUpdate.Asset
{
    /// <summary>
    /// 资源获取方式
    /// </summary>
    public enum AssetState
    {
        /// <summary>
        /// NotLoad is 0, so a new asset record starts in this state.
        /// </summary>
        NotLoad,     //无状态
        Loading,     //资源加载状态
        Loaded,      //资源加载完成
        /// <summary>
        /// Error is separate from NotLoad, so a failed load is not the same as an asset not yet
        /// loaded.
        /// </summary>
        Error        //资源出错
    }

    /// <summary>
    /// 资源释放标志
    /// </summary>
    public enum AssetReleaseTag
    {
        /// <summary>
        /// These values are 0, 1 and 2 and are not flags; they cannot be combined with bitwise OR.
        /// </summary>
        NotTimerRelease = 0,        //手动释放资源 不进入定时器 释放
        NotMemoryRelease = 1,        //不进入内存检测释放
        ImmedRelease = 2,        //立刻释放
    }

    public enum AssetReleasePriority
    {
        /// <summary>
        /// Lower number means kept longer; PriorityC at 2 is released first.
        /// </summary>
        PriorityA = 0,       //绝对保留 保留15秒
        PriorityB = 1,       //次级保留 高优先级释放
        PriorityC = 2,       //无条件无保留
    }

}
