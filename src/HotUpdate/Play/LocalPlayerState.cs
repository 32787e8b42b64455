namespace HotUpdate.Play
{
    /// <summary>
    /// Unit states (StateType) of a cast being readied.
    /// </summary>
    public static class LocalPlayerState
    {
        public const int CAST_READYING = StateType.CAST_READYING;
        /// <summary>
        /// 强制读条：读条开始
        /// </summary>
        public const int CAST_READYING_FORCE = StateType.CAST_READY_START;
    }
}
