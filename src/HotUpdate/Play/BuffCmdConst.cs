namespace HotUpdate.Play
{
    /// <summary>
    /// Buff message ids (BuffCMD) under the names BuffResponser uses.
    /// </summary>
    public static class BuffCmdConst
    {
        public const int Add = BuffCMD.S2C_BUFF_ADDED;
        public const int Remove = BuffCMD.S2C_BUFF_REMOVED;
        public const int TimeChange = BuffCMD.S2C_BUFF_TIME_CHANGED;
    }
}
