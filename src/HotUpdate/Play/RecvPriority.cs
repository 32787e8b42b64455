using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 协议接收优先级（登记到 SocketModule 的排队级别）
    /// </summary>
    public enum RecvPriority
    {
        /// <summary>
        /// 改变玩家世界状态的协议：比未登记的协议先分发
        /// </summary>
        WORLD = ProtoPriority.A,
    }
}
