namespace HotUpdate
{
    public enum CameraState
    {
        /// <summary>
        /// NONE is before initialisation; NO is idle after it.
        /// </summary>
        NONE, //未初始化前的状态
        NO, //初始化后空闲状态
        ZOOM_IN, //镜头拉近
        ZOOM_IN_COMPLETE, //镜头已经拉近
        ZOOM_OUT, //镜头拉远
        ZOOM_OUT_COMPLETE, //镜头已经拉远
        RESET //重置镜头
    }
}
