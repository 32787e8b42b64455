/*
 * Int spell kinds: 1 to 12 without gaps, Passive at 100, and Rush and RepelSelf at 200 and 201.
 * The region at the end gives extra names for values that already exist; it adds no new kinds.
 */
namespace HotUpdate.Play
{
    public static class SpellType
    {
        public const int Direction = 1;
        public const int Objective = 2;
        public const int Position = 3;
        public const int Dash = 4;
        public const int MoreDamage = 5;
        public const int AnnularMoreDamage = 6;
        public const int Thuggery = 7;
        public const int Through = 8;
        public const int Darts = 9;
        public const int Summon = 10;
        public const int MoreDirection = 11;
        public const int Halo = 12;
        public const int Passive = 100;
        /// <summary>
        /// 施法结果消息里施法者自己位移的记录（冲锋、自身后退），和伤害记录的种类（HurtType.Normal 等）
        /// 放在同一个字段里，取 200 起以免重复
        /// </summary>
        public const int Rush = 200;
        /// <summary>
        /// RepelSelf is the next value after Rush, so a further displacement record would take 202.
        /// </summary>
        public const int RepelSelf = 201;

        #region 别名（调用处使用的其他写法）
        /// <summary>
        /// 通用（方向）技能：飞行终点沿施法者朝向
        /// </summary>
        public const int GENERAL = Direction;
        /// <summary>
        /// 单体目标技能
        /// </summary>
        public const int UNIT = Objective;
        /// <summary>
        /// POSITION differs from Position only in case; both are 3. UNIT and SCAN are both
        /// Objective (2), so a value of 2 cannot tell them apart, and one switch cannot list both
        /// as case labels.
        /// </summary>
        public const int POSITION = Position;
        /// <summary>
        /// 第二段伤害带第二受击动作的目标技能
        /// </summary>
        public const int SCAN = Objective;
        /// <summary>
        /// 以施法者为中心的光环技能
        /// </summary>
        public const int Self = Halo;
        /// <summary>
        /// 预警区域放在施法者脚下的环形多段伤害技能
        /// </summary>
        public const int FastCoord = AnnularMoreDamage;
        /// <summary>
        /// 冲刺穿透技能：预警用最终一击的区域
        /// </summary>
        public const int FastThrough = Through;
        #endregion
    }
}
