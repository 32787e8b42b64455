namespace HotUpdate.Play
{
    /// <summary>
    /// System ids (SystemId) under the names the slot machine uses.
    /// </summary>
    public enum OpenTag
    {
        /// <summary>
        /// 转盘（老虎机）
        /// </summary>
        TurnTable = SystemId.SLOT_MACHINE,
    }
}
