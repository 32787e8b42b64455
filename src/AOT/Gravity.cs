using GravityEngine;

namespace AOT
{
    /// <summary>
    /// 引力引擎数据上报
    /// </summary>
    public class Gravity : Singleton<Gravity>
    {
        /// <summary>
        /// 上报事件
        /// </summary>
        public void Track(string eventName)
        {
            GravityEngineAPI.Track(eventName);
        }

        /// <summary>
        /// 上报付费事件：金额单位为分，currency 如 CNY，payReason 付费原因，payMethod 付费方式
        /// </summary>
        public void TrackPay(int payAmount, string currency, string orderId, string payReason, string payMethod)
        {
            GravityEngineAPI.TrackPayEvent(payAmount, currency, orderId, payReason, payMethod);
        }
    }
}
