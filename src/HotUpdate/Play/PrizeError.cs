namespace HotUpdate.Play
{
    /// <summary>
    /// Error codes of a prize claim, numbered from 1 as the server's error codes are.
    /// </summary>
    public enum PrizeError
    {
        TimeOffsetErr = 1,  // 非法id
        StatusErr = 2,      // 领取档位状态错误
        RmbNenough = 3,     // 领取条件不足
        GotPrized = 4,      // 档位已领取
        BagFull = 5,        // 背包已满
    }
}
