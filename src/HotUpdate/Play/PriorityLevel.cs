namespace HotUpdate.Play
{
    /// <summary>
    /// Receive priority of a message: the socket keeps queues 0, 1 and 2 and dispatches the higher
    /// one first; messages not registered go to 1.
    /// </summary>
    public enum PriorityLevel
    {
        LOW = 0,
        NORMAL = 1,
        /// <summary>
        /// 优先解析
        /// </summary>
        PRIORITY = 2,
    }
}
