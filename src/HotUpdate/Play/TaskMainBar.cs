namespace HotUpdate.Play
{
    /// <summary>
    /// 打开任务主界面时传的页签
    /// </summary>
    public static class TaskMainBar
    {
        public enum Type
        {
            /// <summary>
            /// 每日任务
            /// </summary>
            EveryDay = Taskmainpage.Daily,
            /// <summary>
            /// 悬赏任务
            /// </summary>
            Reward = Taskmainpage.Loop,
        }
    }
}
