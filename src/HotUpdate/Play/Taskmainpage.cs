namespace HotUpdate.Play
{
    /// <summary>
    /// 任务主界面的页签（下标）
    /// </summary>
    public enum Taskmainpage
    {
        /// <summary>
        /// 每日任务
        /// </summary>
        Daily = 0,
        /// <summary>
        /// 悬赏（循环）任务
        /// </summary>
        Loop = 1,
    }
}
