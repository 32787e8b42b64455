namespace HotUpdate.Play
{
    /// <summary>
    /// 单位状态机的状态（StateType 的另一套名字）
    /// </summary>
    public static class UnitStateType
    {
        public const int MOVE = StateType.MOVING;
        /// <summary>
        /// 受击击退
        /// </summary>
        public const int HIT = StateType.REPELLING;
        /// <summary>
        /// 骑乘（载具）
        /// </summary>
        public const int MOUNTS = StateType.CARRY;
        /// <summary>
        /// 怪物 buff 改了待机动作
        /// </summary>
        public const int MONSTER_BUFFER = StateType.BUFF_IDLE_CLIP;
        public const int Dead = StateType.DEAD;
        /// <summary>
        /// 被怪物击杀，和 Dead 是同一个死亡状态
        /// </summary>
        public const int DeadMonster = StateType.DEAD;
    }
}
