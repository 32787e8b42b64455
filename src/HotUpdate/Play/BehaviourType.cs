namespace HotUpdate.Play
{
    /// <summary>
    /// Request types as the leader's collect and jump nodes and the monster nodes name them; the
    /// values are those of BehaviorType. The Break types are the server syncs that end a collect
    /// or a jump early.
    /// </summary>
    public static class BehaviourType
    {
        /// <summary> 带动作名的休闲请求 (IdleData) </summary>
        public const int Clip = BehaviorType.IDLE;
        public const int Cast = BehaviorType.CAST;
        public const int Repel = BehaviorType.REPEL;
        public const int Jump = BehaviorType.JUMP;
        public const int JumpBreak = BehaviorType.JUMP_SYNC;
        public const int Collect = BehaviorType.COLLECT;
        public const int CollectBreak = BehaviorType.COLLECT_SYNC;
    }
}
