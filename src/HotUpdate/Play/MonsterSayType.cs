namespace HotUpdate.Play
{
    /// <summary>
    /// How a unit speaks a chat row (UnitChatLogicer.Chat): 0 one random line, otherwise the lines
    /// in order.
    /// </summary>
    public static class MonsterSayType
    {
        public const int Random = 0;
        public const int Say = 1;
    }
}
