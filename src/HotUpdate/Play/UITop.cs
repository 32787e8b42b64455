namespace HotUpdate.Play
{
    /// <summary>
    /// A system id as the dungeon views name it when they open their result windows (Left: the
    /// arena's; the card and diamond dungeons cast their own numbers).
    /// </summary>
    public enum UITop
    {
        Left = SystemId.ARENA,
    }
}
