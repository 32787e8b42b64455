namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activity types (LimitActivityDB.type).
    /// </summary>
    public enum ActivityEnum
    {
        /// <summary> 诸神之战 </summary>
        GodsFight = 11,
    }
}
