namespace HotUpdate.Play
{
    /// <summary>
    /// Names of the unit animation clips the movement, pose and knock-down nodes play.
    /// </summary>
    public static class ClipType
    {
        public const string IDLE = "idle";
        public const string RUN = "run";
        public const string WALK = "walk";
        public const string WALK_BACK = "walk_back";
        public const string WALK_L = "walk_l";
        public const string WALK_R = "walk_r";
        public const string HIT = "hit";
        public const string DIE = "die";
        public const string PROVOKE = "provoke";
        /// <summary> 击倒: 受击、倒下、倒地、倒地待机 </summary>
        public const string JIDAO_HIT = AnimationConst.ANIM_JIDAO_HIT;
        public const string JIDAO_DOWN = AnimationConst.ANIM_JIDAO_DOWN;
        public const string JIDAO_FLOOR = AnimationConst.ANIM_JIDAO_GROUND;
        public const string JIDAO_IDLE = AnimationConst.ANIM_JIDAO_IDLE;
        /// <summary> 倒地起身 </summary>
        public const string GROUND_UP = AnimationConst.ANIM_GROUND_GET_UP;
    }
}
