namespace HotUpdate.Play
{
    /// <summary>
    /// Card-dungeon blessing types. 1 to 5 bless one five-element camp (the hero's wuxing); 6 to
    /// 8 bless a pair of races.
    /// </summary>
    public enum BlessType
    {
        /// <summary> 战士: Warrior 与 Monster </summary>
        BlessTypeWarrior = 6,
        /// <summary> 法师: Magic 与 Beast </summary>
        BlessTypeMonk = 7,
        /// <summary> 刺客: Shadow 与 God </summary>
        BlessTypeThief = 8,
    }
}
