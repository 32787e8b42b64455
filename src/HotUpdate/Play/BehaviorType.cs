/*
 * Behavior ids as int constants rather than an enum, so they compare directly with raw ints. DEAD
 * starts at 1, leaving 0 unused, and the values run to 21. BLOW_UP takes REPEL's value instead of
 * a value of its own.
 */
namespace HotUpdate.Play
{
    public static class BehaviorType
    {
        public const int DEAD = 1;
        public const int SPIRIT = 2;
        public const int RELIVE = 3;
        public const int IDLE = 4;
        public const int SIT = 5;
        public const int MOVE = 6;
        public const int MOVE_SYNC = 7;
        public const int CAST = 8;
        public const int CAST_OFF = 9;
        public const int CAST_INTERRUPT = 10;
        public const int CAST_READYING_OFF = 11;
        public const int HIT = 12;
        /// <summary>
        /// BLOW_UP equals REPEL (13), so a C# switch cannot have separate case labels for both:
        /// that is a duplicate case value. Whatever tells the two apart has to come from data other
        /// than this number.
        /// </summary>
        public const int REPEL = 13;
        public const int JUMP = 14;
        public const int JUMP_SYNC = 15;
        public const int HOP = 16;
        public const int COLLECT = 17;
        public const int COLLECT_SYNC = 18;
        public const int POSE = 19;
        public const int POSE_OVER = 20;
        public const int PROVOKE = 21;
        /// <summary>
        /// 击飞: a repel of type UP, which the repel node leaves to the blow-up node.
        /// </summary>
        public const int BLOW_UP = REPEL;
    }
}
