namespace HotUpdate.Play
{
    /// <summary>
    /// 受击种类（HurtInfo.type）
    /// </summary>
    public static class TakeDamageType
    {
        /// <summary>
        /// 修正：不带任何伤害标记（HurtType 位）的受击，只按击退、冲锋修正位置
        /// </summary>
        public const int AMEND = 0;
    }
}
