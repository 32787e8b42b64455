namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activity types of the arena activities (LimitActivityDB.type).
    /// </summary>
    public enum ActivityChildType
    {
        /// <summary> 高阶竞技场 </summary>
        HeroicArena = 8,
    }
}
