namespace HotUpdate.Play
{
    /// <summary>
    /// Request types as the move, hit, pose, provoke, relive and repel nodes name them; the values
    /// are those of BehaviorType. SKILL_ONE is a pet's status while it uses its first skill.
    /// </summary>
    public static class ActionType
    {
        public const int RELIVE = BehaviorType.RELIVE;
        public const int MOVE = BehaviorType.MOVE;
        public const int SKILL_ONE = BehaviorType.CAST;
        public const int HIT = BehaviorType.HIT;
        public const int REPEL = BehaviorType.REPEL;
        public const int POSE = BehaviorType.POSE;
        public const int POSE_IMMED_OVER = BehaviorType.POSE_OVER;
        public const int PROVOKE = BehaviorType.PROVOKE;
    }
}
