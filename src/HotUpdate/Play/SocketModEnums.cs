namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（排行榜）
    /// </summary>
    public static class SocketModEnums
    {
        public enum EMod
        {
            /// <summary>
            /// 排行榜没有 CMD 表；取一个其他模块都不用的模块号
            /// </summary>
            ERank = 21,
        }
    }
}
