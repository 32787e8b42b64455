/*
 * Defines two separate integer vocabularies. The first is bit flags describing how a damage number
 * should look, combined with bitwise OR. The second is plain record kinds numbered 0 to 8. The
 * helper methods test the flags, so a single value can satisfy several of them.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 伤害飘字
    /// </summary>
    public static class HurtType
    {
        public const int MUST = 1; // 必中
        public const int BLOCKING = 2; // 招架
        public const int CRIT = 4; // 特殊攻击-暴击 白色
        public const int CRITICAL = 8; // 暴击 黄色
        public const int DOUBLE_HIT = 16; // 连击加成
        public const int DEAD = 32; // 死亡
        public const int FIVE_RESTRAINT = 64;  // 属性克制
        public const int FIVE_BE_RESTRAINTED = 128; //属性被相克
        public const int DEEP_HURT = 256; // 穿透伤害
        public const int SHIELD_HP = 512; // 护盾吸收伤害
        public const int CRIT_HIGH = 1024; //高暴击
        public const int CRIT_HIGHEST = 2048; //极暴击
        public const int SHIELD = 16384; // 犯狗带盾
        public const int BREAK = 32768; // 破盾
        public const int DODGE = 65536; //闪避
        public const int IMMUNE = 131072; //免疫
        public const int BUFF = 262144;    // buff伤害

        /// <summary>
        /// 施法结果消息里每条记录的种类（与上面的位标记无关）：普通伤害、闪避、击退、冲锋位移、招架、
        /// 被动特效、破 buff、分离、背锁
        /// </summary>
        public const int Normal = 0;
        /// <summary>
        /// These values overlap the flag values (Miss equals MUST, Block equals CRIT), so a value
        /// must be read in the context it came from.
        /// </summary>
        public const int Miss = 1;
        public const int Repel = 2;
        public const int Rush = 3;
        public const int Block = 4;
        public const int Passive = 5;
        public const int BuffBreak = 6;
        public const int Separation = 7;
        public const int BackLock = 8;

        public static bool IsHPHurt(int type)
        {
            // Example: CRIT | DEAD = 36 returns true here because the CRIT bit is set.
            return ((type & MUST) > 0 || (type & CRIT) > 0 || (type & CRITICAL) > 0 || (type & DOUBLE_HIT) > 0);
        }

        public static bool IsNoHurt(int type)
        {
            // HurtPool.Show drops any hit carrying one of these bits before choosing an effect.
            return ((type & DODGE) >0 || (type & BLOCKING) > 0 || (type & SHIELD) > 0 || (type & BREAK) > 0);
        }

        public static bool IsDeadHurt(int type)
        {
            return (type & DEAD) > 0;
        }

    }
}
