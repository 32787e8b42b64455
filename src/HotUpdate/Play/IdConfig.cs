namespace HotUpdate.Play
{
    /// <summary>
    /// System ids of the arena entries (SystemId).
    /// </summary>
    public enum IdConfig
    {
        /// <summary>
        /// 高级（巅峰）竞技场，3v3
        /// </summary>
        Arena3v3 = SystemId.HIGHARENA,
    }
}
