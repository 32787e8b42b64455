namespace HotUpdate.Play
{
    /// <summary>
    /// PK 判定看的单位状态编号（StateMachine 的状态类型，210 起，不和 StateType 重合）
    /// </summary>
    public static class EEffectState
    {
        /// <summary>
        /// 无敌：不能被选为攻击目标
        /// </summary>
        public const int Invincible = 210;
        /// <summary>
        /// 远离：只有带穿透的单位能打到
        /// </summary>
        public const int Remote = 211;
        /// <summary>
        /// 穿透远离
        /// </summary>
        public const int RemotePierce = 212;
    }
}
