namespace HotUpdate.Play
{
    /// <summary>
    /// 各模块错误回复共用的错误码
    /// </summary>
    public static class CommonMsg
    {
        public enum EnumCommon
        {
            /// <summary>
            /// 服务暂不可用（帮派通用错误的 1 也是它）
            /// </summary>
            UNAVAILABLE = 1,
            /// <summary>
            /// cd 冷却中；取在组队副本错误码（1 到 28）之外
            /// </summary>
            CD = 29,
        }
    }
}
