namespace HotUpdate.Play
{
    /// <summary>
    /// Red dots on an actor cell of the selection module.
    /// </summary>
    public enum ActorSelectMoudleHDItemHD
    {
        /// <summary> 前往 (可上阵/可培养) </summary>
        go = 1,
    }
}
