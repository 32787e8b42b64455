namespace HotUpdate.Play
{
    /// <summary>
    /// Task kinds start at 1, so 0 matches no kind.
    /// </summary>
    public static class TaskType
    {
        public const int MAIN = 1;
        public const int DUNGEON = 2;
    }
}
