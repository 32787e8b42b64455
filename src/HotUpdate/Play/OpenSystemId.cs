namespace HotUpdate.Play
{
    /// <summary>
    /// System ids of the ranking (SystemId); Ring is the root of its badge nodes.
    /// </summary>
    public static class OpenSystemId
    {
        public const int FUNC_RANKING = SystemId.RANKING;
        public const int Ring = SystemId.RANKING;
        public const int Ring_RANK_DAY_PRIZE = SystemId.RANKING_DUNGEON_REWARD;
    }
}
