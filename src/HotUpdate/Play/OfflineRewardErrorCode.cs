namespace HotUpdate.Play
{
    /// <summary>
    /// Error codes of the offline reward claim, numbered from 1.
    /// </summary>
    public enum OfflineRewardErrorCode
    {
        Nothing = 1,    // 没有奖励可领取
        BagIsFull = 2,  // 背包已满
    }
}
