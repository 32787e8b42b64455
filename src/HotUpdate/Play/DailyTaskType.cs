namespace HotUpdate.Play
{
    /// <summary>
    /// 每日任务的任务类型（任务表 TaskType）
    /// </summary>
    public enum DailyTaskType
    {
        KillMonster = 1,
    }
}
