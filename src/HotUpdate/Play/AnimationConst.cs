/*
 * String constants naming unit animation clips. As const values they are compiled into each
 * caller, so changing one needs those callers rebuilt.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Names of the unit animation clips.
    /// </summary>
    public static class AnimationConst
    {
        /// <summary>
        /// Idle and ANIM_IDLE hold the same string, so changing only one would make them name
        /// different clips.
        /// </summary>
        public const string Idle = "idle";
        public const string Hit = "hit";

        // 击飞/击倒 (BlowUpAction)
        public const string ANIM_IDLE = "idle";
        public const string ANIM_REPEL_HIT = "repel_hit";
        public const string ANIM_JIFEI = "jifei";
        public const string ANIM_JIFEI_AIR = "jifei_air";
        public const string ANIM_JIFEI_HIT = "jifei_hit";
        public const string ANIM_JIFEI_DOWN = "jifei_down";
        public const string ANIM_JIFEI_GROUND = "jifei_ground";
        public const string ANIM_JIDAO_HIT = "jidao_hit";
        public const string ANIM_JIDAO_DOWN = "jidao_down";
        public const string ANIM_JIDAO_GROUND = "jidao_ground";
        public const string ANIM_JIDAO_IDLE = "jidao_idle";
        public const string ANIM_GROUND_GET_UP = "ground_get_up";
    }
}
