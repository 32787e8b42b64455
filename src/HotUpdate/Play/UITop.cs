namespace HotUpdate.Play
{
    /// <summary>
    /// The system id under which MainArenaDungeonView opens its result windows: the arena's.
    /// </summary>
    public enum UITop
    {
        Left = SystemId.ARENA,
    }
}
