namespace HotUpdate.Play
{
    /// <summary>
    /// 全局常量
    /// </summary>
    public static class Globaler
    {
        public const int ZERO = 0;
        public const int ONE = 1;
        /// <summary>
        /// 毫秒与秒的换算（1 秒 = 1000 毫秒）
        /// </summary>
        public const float MILLISECONDS_TO_SECONDS = 1000f;
    }
}
