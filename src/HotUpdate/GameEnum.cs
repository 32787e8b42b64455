namespace HotUpdate
{
    /// <summary>
    /// 按名字引用的编号分组
    /// </summary>
    public static class GameEnum
    {
        /// <summary>
        /// 红点编号的第一段（HDManager.GetHDID 的 key1）；取在系统编号之外，不和按系统编号登记的红点重合
        /// </summary>
        public static class HdType
        {
            /// <summary>
            /// 系统图标，第二段是系统编号
            /// </summary>
            public const long SystemIcon = 2001;
            /// <summary>
            /// 女神祝福入口
            /// </summary>
            public const long Godbless = 2002;
            /// <summary>
            /// 入口活动
            /// </summary>
            public const long Entrance = 2003;
        }
    }
}
