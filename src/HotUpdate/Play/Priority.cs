namespace HotUpdate.Play
{
    /// <summary>
    /// Receive priorities of messages (see PriorityLevel).
    /// </summary>
    public static class Priority
    {
        /// <summary>
        /// 外观变化：优先解析
        /// </summary>
        public const int APPEARANCE = (int)PriorityLevel.PRIORITY;
    }
}
