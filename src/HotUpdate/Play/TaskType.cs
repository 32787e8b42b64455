namespace HotUpdate.Play
{
    /// <summary>
    /// Task kinds start at 1, so 0 matches no kind.
    /// </summary>
    public static class TaskType
    {
        public const int MAIN = 1;
        public const int DUNGEON = 2;
        /// <summary>
        /// 切换地图结束后继续执行的任务：副本任务
        /// </summary>
        public const int SceneEnd = DUNGEON;
    }

    /// <summary>A task goal under the task type that carries it: a find goal is the main task's.</summary>
    public static class TaskGoalType
    {
        public const int Find = TaskType.MAIN;
    }
}
