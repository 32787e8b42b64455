namespace HotUpdate.Play
{
    /// <summary>
    /// Sub-system ids of the ranking: the rank list and its daily prize.
    /// </summary>
    public enum LittleOpenSystemId
    {
        Ring_RANK = 1,
        Ring_RANK_DAY_PRIZE = 2,
    }
}
