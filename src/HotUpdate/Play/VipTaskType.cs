namespace HotUpdate.Play
{
    /// <summary>
    /// VIP 任务类型：每日任务为 0，主要任务为 1（VipData 按此填 TaskType）
    /// </summary>
    public enum VipTaskType
    {
        everyday = 0,
        main = 1,
    }
}
