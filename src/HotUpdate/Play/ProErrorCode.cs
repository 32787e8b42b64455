namespace HotUpdate.Play
{
    /// <summary>
    /// Error codes of the vip replies, numbered from 1 within each reply.
    /// </summary>
    public static class ProErrorCode
    {
        // 领取vip奖励
        public const int VipCondition = 1;          // 等级未达成
        public const int VipPrizeRepeated = 2;      // 已领取
        public const int VipBagFull = 3;            // 背包已满

        // 领取vip任务奖励
        public const int VipTaskIdWrong = 1;        // 任务id非法
        public const int VipTaskNotComplete = 2;    // 任务未完成
        public const int VipTaskGetted = 3;         // 已领取
        public const int VipTaskBagFull = 4;        // 背包已满
    }
}
