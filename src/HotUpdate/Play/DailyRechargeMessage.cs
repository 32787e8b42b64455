/*
 * Names the daily recharge messages so that requests and replies can be switched on without raw
 * numbers.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 每日充值模块的消息编号：请求和回复共用一套，各不相同
    /// </summary>
    public enum DailyRechargeMessage
    {
        GetInfoOk = 1,
        GetPrizeOk = 2,
        GetPrizeErr = 3,
        BuyOk = 4,
        GetInfo = 5,
        GetPrize = 6,
    }
}
