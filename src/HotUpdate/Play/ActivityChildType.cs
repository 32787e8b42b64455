namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activity types of the arena activities (ActivelimitDB.type).
    /// </summary>
    public enum ActivityChildType
    {
        /// <summary> 英雄竞技 (诸神之战, the activity the gods-fight windows use) </summary>
        HeroicArena = 11,
    }
}
