namespace HotUpdate.Play
{
    /// <summary>
    /// 召唤界面的召唤类型（与 CallType 同一套编号，取 CallType 没用的号）
    /// </summary>
    public static class CollectType
    {
        /// <summary>
        /// 法宝召唤
        /// </summary>
        public const int FA_BAO_CALL = 8;
    }
}
