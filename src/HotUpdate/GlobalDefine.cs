/// 全局定义
/// </summary>
namespace HotUpdate
{
    public static class GlobalDefine
    {
        /// <summary>
        /// Height, in world units, added to a followed target's focus point.
        /// </summary>
        public const float UNIT_FOCUSE_OFFSET_HEIGHT = 1.0f; //跟随目标的默认偏移高度

        /// <summary>
        /// 购买日志（BackstageModule.Goodslog）的商品种类：1 月卡和广告礼包，2 首充，3 礼包，4 入口礼包，5 商店礼包
        /// </summary>
        public enum UmEvent
        {
            EntranceBuy = 4,
        }

        /// <summary>
        /// 购买日志的动作：1 展示，2 发起支付，3 支付完成
        /// </summary>
        public enum UmGoodState
        {
            Showed = 1,
            StartPay = 2,
        }
    }
}
