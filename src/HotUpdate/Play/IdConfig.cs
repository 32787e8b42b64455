namespace HotUpdate.Play
{
    /// <summary>
    /// System ids of the arena entries.
    /// </summary>
    public enum IdConfig
    {
        /// <summary>
        /// 3v3竞技场
        /// </summary>
        Arena3v3 = Arena3v3CMD.MOD_ID,
    }
}
