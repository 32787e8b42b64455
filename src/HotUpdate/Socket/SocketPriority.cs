namespace HotUpdate.Socket
{
    /// <summary>
    /// 协议接收优先级。排队的优先级有三级：0、1、2，每级一个接收队列，高的先分发，未登记的协议进 1；
    /// Three 是级数（队列个数）；Frame 的协议不排队，收到当帧就分发。
    /// </summary>
    public enum SocketPriority
    {
        /// <summary>
        /// 最低一级
        /// </summary>
        One = 0,
        /// <summary>
        /// 中间一级（未登记的协议）
        /// </summary>
        Two = 1,
        /// <summary>
        /// 级数：队列为 One 到 Three 之前
        /// </summary>
        Three = 3,
        /// <summary>
        /// 立即分发
        /// </summary>
        Frame = 3,
    }
}
