namespace HotUpdate.Play
{
    /// <summary>
    /// Error codes of the slot machine replies, numbered from 1 in the order the replies list them.
    /// </summary>
    public enum ErrorCode
    {
        E_ERROR_SLOTMACHINE_ID = 1,                     // 无效id
        E_ERROR_SLOTMACHINE_COUNT = 2,                  // 非法次数
        E_ERROR_SLOTMACHINE_NOTINTIME = 3,              // 不在活动时间内
        E_ERROR_SLOTMACHINE_NOTENOUGH = 4,              // 消耗不足
        E_ERROR_SLOTMACHINE_NOTHAVE = 5,                // 没有奖励可领取
        E_ERROR_SLOTMACHINE_LOTTERYID = 6,              // 非法表id
        E_ERROR_SLOTMACHINE_COUNTPRIZENATCH = 7,        // 非法次数
        E_ERROR_SLOTMACHINE_COUNTPRIZEALREADY = 8,      // 已经领取过
        E_ERROR_SLOTMACHINE_COUNTPRIZENOTENOUGH = 9,    // 次数不足
        E_ERROR_SLOTMACHINE_COUNTPRIZEBAGFULL = 10,     // 背包空间不足
    }
}
