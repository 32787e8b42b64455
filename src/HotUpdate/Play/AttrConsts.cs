namespace HotUpdate.Play
{
    /// <summary>
    /// Attribute numbering of the attribute panels (not AttrType's).
    /// </summary>
    public static class AttrConsts
    {
        public enum AttrEnum
        {
            Attack = 1,     // 攻击
            MaxHp,          // 生命
            Defense,        // 防御
            Crit,           // 暴击率
            CritLevel,      // 暴击等级
            CritHurt,       // 暴击伤害
            TopCrit,        // 高级暴击率
            TopCritHurt,    // 高级暴击伤害
            MaxCrit,        // 极致暴击率
            MaxCritHurt,    // 极致暴击伤害
        }
    }
}
