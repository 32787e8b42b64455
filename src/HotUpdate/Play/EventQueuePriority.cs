using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// Receive priorities of messages (see PriorityLevel and SocketPriority).
    /// </summary>
    public static class EventQueuePriority
    {
        /// <summary>
        /// 界面刷新：优先解析
        /// </summary>
        public const int UIUpdate = (int)PriorityLevel.PRIORITY;
        /// <summary>
        /// 收到当帧就分发，不排队
        /// </summary>
        public const int ImmediateEvent = (int)SocketPriority.Frame;
    }
}
