namespace HotUpdate.Play
{
    /// <summary>
    /// Special kinds start at 1; None (0) is a guide step with no special kind.
    /// </summary>
    public enum SpecialType
    {
        None = 0,
        MainDungeon = 1,
        Skill = 2,
        SwitchRace = 3,
    }
}
