using HotUpdate.Event;

namespace HotUpdate.Socket
{
    /// <summary>
    /// 网络事件
    /// </summary>
    public static class SocketEvent
    {
        /// 已连接
        public static readonly EventCode Connected = new ("Socket", "Connected");
        
        /// 连接错误
        public static readonly EventCode ConnectError = new("Socket", "ConnectError");

        /// 己关闭
        public static readonly EventCode Closed = new("Socket", "Closed");
    }
}
