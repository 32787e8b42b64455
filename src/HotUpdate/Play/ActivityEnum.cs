namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activity types (ActivelimitDB.type).
    /// </summary>
    public enum ActivityEnum
    {
        /// <summary> 巅峰竞技场（3v3） </summary>
        Arena3V3 = 8,
        /// <summary> 诸神之战 </summary>
        GodsFight = 11,
    }
}
