namespace HotUpdate.Play
{
    /// <summary>
    /// Request types as the idle, move, hit, jump and leader cast nodes name them; the values are
    /// those of BehaviorType, the type the requests' data carry.
    /// </summary>
    public static class Behavior
    {
        public const int IDLE = BehaviorType.IDLE;
        public const int MOVE_RUN = BehaviorType.MOVE;
        /// <summary> 服务器同步的移动 </summary>
        public const int SYNC = BehaviorType.MOVE_SYNC;
        public const int HIT = BehaviorType.HIT;
        public const int JUMP = BehaviorType.JUMP;
        /// <summary> 驱动跳跃的同步数据 </summary>
        public const int ACTION = BehaviorType.JUMP_SYNC;
        public const int HOP = BehaviorType.HOP;
        /// <summary> 施法的攻击段 (施法各段都以施法类型登记) </summary>
        public const int DAMAGE = BehaviorType.CAST;
        /// <summary> 取消施法 </summary>
        public const int CAST_CENCEL = BehaviorType.CAST_INTERRUPT;
        /// <summary> 松开输入, 结束蓄力 </summary>
        public const int INPUT_FINISH = BehaviorType.CAST_READYING_OFF;
    }
}
