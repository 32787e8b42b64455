/*
 * Holds process-wide static player, server, charge, viewport and shortcut values that other
 * modules read and write directly, plus the one SelfData instance. The only logic,
 * GetServerOpenWeek, divides the milliseconds between ServerTime.Time and serverStamp by
 * 604800000, the number of milliseconds in seven days. During the first seven days after opening
 * it returns 0.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class GlobalModule
    {
        /// <summary>
        /// 充值红点数据
        /// </summary>
        public static List<int> chargeRmd;
        /// <summary>
        /// 通用经验系数
        /// </summary>
        public static KVDB comCf = new KVDB();

        #region Self

        /// <summary>
        /// Created once when the class loads, and its setter is private. Other code resets it with
        /// SelfData.Clean rather than replacing it.
        /// </summary>
        public static SelfData SelfData { get; private set; } = new SelfData();

        #endregion

        public static int GetServerOpenWeek()
        {
            // The cast and integer division truncate. Example: 13 days after opening is
            // 1,123,200,000 ms, and dividing by 604,800,000 gives 1.
            return (int)((Singleton<ServerTime>.Ins.Time - serverStamp) / 604800000);
        }

        #region 玩家数据

        /// <summary>
        /// loginDays, serverStamp and serverDays start at -1 until something assigns them.
        /// </summary>
        public static int loginDays = -1;
        public static long curLoginTime = 0;
        /// <summary>
        /// 服务器开服时间
        /// </summary>
        public static long serverStamp = -1; //开服时间
        /// <summary>
        /// 开服天数
        /// </summary>
        public static int serverDays = -1;
        public static long totalChargeRMB = 0;//累计充值钻石数
        public static long totalRealRmb = 0;//充值PC给的元宝总数
        public static int todayChargeRMB = 0;//今日充值钻石数
        public static int monthChargeRMB = 0;//月卡价格
        public static long monthChargeTime = 0;//月卡剩余
        public static float voucherRato = 0;//代金券抵扣比率

        #endregion

        #region Scene

        /// <summary>
        /// 可视区域的坐标Y的一半
        /// </summary>
        public static int viewportHalfWidth = 2000;
        public static int viewportHalfHeight = 2000;

        #endregion


        public static float ForceLockMaxDist { get; } = 20.0f;

        #region 键盘快捷键
        /// <summary>
        /// 跳过 / 采集快捷键, 为空时不生效
        /// </summary>
        public static string pickOrSkipShortcutKey = string.Empty;
        public static KeyCode pickOrSkipShortcutKeyCode = KeyCode.None;
        #endregion

        #region 充值折扣
        public static int rmb2VipExp = 0;
        /// <summary>
        /// 今日礼券兑换次数
        /// </summary>
        public static int LoveNum = 0;
        #endregion
    }
}
