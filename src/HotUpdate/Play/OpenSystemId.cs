namespace HotUpdate.Play
{
    /// <summary>
    /// System ids of the ranking; Ring is the root of its badge nodes.
    /// </summary>
    public static class OpenSystemId
    {
        public static readonly int FUNC_RANKING = (int)SystemDefine.Opener_Rank;
        public static readonly int Ring = FUNC_RANKING;
        public static readonly int Ring_RANK_DAY_PRIZE = (int)LittleOpenSystemId.Ring_RANK_DAY_PRIZE;
    }
}
