namespace HotUpdate.Play
{
    /// <summary>
    /// Special kinds start at 1, so a default value of 0 matches no member.
    /// </summary>
    public enum SpecialType
    {
        MainDungeon = 1,
        Skill = 2,
        SwitchRace = 3,
    }
}
