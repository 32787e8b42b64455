namespace HotUpdate.Socket
{
    /// <summary>
    /// 协议分发优先级（SocketPriority 的取值）：界面刷新排队处理，即时事件当帧分发
    /// </summary>
    public static class EventQueuePriority
    {
        /// <summary>
        /// 界面刷新：进最低一级队列
        /// </summary>
        public const int UIUpdate = (int)SocketPriority.One;
        /// <summary>
        /// 立即分发
        /// </summary>
        public const int ImmediateEvent = (int)SocketPriority.Frame;
    }
}
