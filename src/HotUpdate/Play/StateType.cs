/*
 * Int states in two ranges: 0 to 17 without gaps, and 100 to 115. The region at the end adds alias
 * names, and several aliases share one value.
 */
namespace HotUpdate.Play
{
    public static class StateType
    {
        public const int INVALID = 0;
        public const int DEAD = 1;
        public const int RELIVE = 2;
        public const int SPIRITING = 3;
        public const int IDLING = 4;
        public const int SITING = 5;
        public const int MOVING = 6;
        public const int CAST_READY_START = 7;
        public const int CAST_READYING = 8;
        public const int CASTING = 9;
        public const int CAST_OFF = 10;
        public const int RUSHING = 11;
        public const int REPELLING = 12;
        public const int BEAT_BACK = 13;
        public const int JUMPING = 14;
        public const int HOPPING = 15;
        public const int COLLECTTING = 16;
        /// <summary>
        /// POSE (17) is the last value below 100, so a new state in the lower range would take 18.
        /// </summary>
        public const int POSE = 17;
        /// <summary>
        /// From here on, the values 100 to 115 are kept apart from the action states below 100.
        /// </summary>
        public const int FIXED_BODY = 100;
        public const int SPECIAL_FIXED_BODY = 101;
        public const int VERTIGO = 102;
        public const int TAUNT = 103;
        public const int NO_SELECTION = 104;
        public const int INVISIBLE = 105;
        public const int EYESIGHT = 106;
        public const int UN_COMMON_ATTACK = 107;
        public const int UN_SKILL_ATTACK = 108;
        public const int UN_USE_ITEM = 109;
        public const int CONFUSION = 110;
        public const int CARRY = 111;
        public const int BUFF_IDLE_CLIP = 112;
        public const int CARD_FRAME = 113;
        public const int NO_IDLE_SHOW = 114;
        /// <summary>
        /// 托管（自动战斗）中
        /// </summary>
        public const int AI = 115;

        #region 别名（调用处使用的其他写法）
        /// <summary>
        /// None is INVALID, which is 0, the value an unset int field holds.
        /// </summary>
        public const int None = INVALID;
        public const int Dead = DEAD;
        public const int Idle = IDLING;
        public const int Moving = MOVING;
        /// <summary>
        /// Cast and Casting are both 9, just as the pairs below share 14 and 16. Because aliases
        /// repeat values, a switch over this class can use only one name per value, and a number
        /// read back does not say which name was used.
        /// </summary>
        public const int Cast = CASTING;
        public const int Casting = CASTING;
        public const int Rush = RUSHING;
        public const int Jump = JUMPING;
        public const int Jumping = JUMPING;
        public const int Collect = COLLECTTING;
        public const int Collecting = COLLECTTING;
        /// <summary>
        /// Espousing maps to POSE, which is 17.
        /// </summary>
        public const int Espousing = POSE;
        /// <summary>
        /// 带待机动作的 buff
        /// </summary>
        public const int Buffed = BUFF_IDLE_CLIP;
        /// <summary>
        /// 被控制（眩晕）
        /// </summary>
        public const int Control = VERTIGO;
        /// <summary>
        /// Ai and AI are both 115 and differ only in case.
        /// </summary>
        public const int Ai = AI;
        #endregion
    }
}
