namespace HotUpdate.Play
{
    /// <summary>
    /// Sub-system ids of the ranking (SystemId): the dungeon rank list and its daily prize.
    /// </summary>
    public enum LittleOpenSystemId
    {
        Ring_RANK = SystemId.RANKING_DUNGEON,
        Ring_RANK_DAY_PRIZE = SystemId.RANKING_DUNGEON_REWARD,
    }
}
