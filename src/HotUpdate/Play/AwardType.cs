namespace HotUpdate.Play
{
    /// <summary>
    /// Reward kinds as the currency-change event reports them; Currency is currency 1, the one the
    /// cultivate window shows and charges for finishing at once.
    /// </summary>
    public enum AwardType
    {
        Currency = 1,
    }
}
