namespace HotUpdate.Play
{
    /// <summary>
    /// Second key of a badge id: how the badge shows.
    /// </summary>
    public enum HDBehaviour
    {
        Normal = 0,
    }
}
