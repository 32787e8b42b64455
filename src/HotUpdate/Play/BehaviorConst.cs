namespace HotUpdate.Play
{
    /// <summary>
    /// Request and state types the beat-back node uses. Behavior_Repel is both the request type of
    /// a repel (BehaviorType.REPEL) and the unit state the node sets while it runs: its value 13 is
    /// also StateType.BEAT_BACK.
    /// </summary>
    public static class BehaviorConst
    {
        public const int Behavior_Repel = BehaviorType.REPEL;
        public const int Behavior_CastSpell = BehaviorType.CAST;
        public const int Behavior_Move = StateType.MOVING;
        /// <summary> 受击中 (没有单位状态与之对应, 不会生效) </summary>
        public const int Behavior_BeHit = -1;
    }
}
