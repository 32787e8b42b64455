namespace GameCore
{
    /// <summary>
    /// The fish stats a collecting buff changes; the value is the slot in the StatsChange lists
    /// (CollectingData.StatsChange).
    /// </summary>
    public enum PlayerFishAttributesBuffType
    {
        StrugglingPower = 0,
        Speed = 1,
        Vigilance = 2,
    }
}
