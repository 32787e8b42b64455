namespace HotUpdate.Play
{
    /// <summary>
    /// Second key of a badge id under a badge tree: Root is the tree's own node.
    /// </summary>
    public enum HDHotsPointType
    {
        Root = 0,
    }
}
