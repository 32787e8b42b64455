namespace HotUpdate.Play
{
    /// <summary>
    /// 技能结算时生效的单位状态（StateType 的另一套名字）
    /// </summary>
    public static class StateEffective
    {
        /// <summary>
        /// 击退
        /// </summary>
        public const int Repel = StateType.REPELLING;
        /// <summary>
        /// 定身
        /// </summary>
        public const int Shock = StateType.FIXED_BODY;
        /// <summary>
        /// 眩晕
        /// </summary>
        public const int Dizzy = StateType.VERTIGO;
    }
}
