namespace HotUpdate.Play
{
    /// <summary>
    /// VIP 任务奖励状态：已领取为 1（VipData 按此填 Status）
    /// </summary>
    public enum VipTaskStatus
    {
        unreceived = 0,
        received = 1,
    }
}
