namespace HotUpdate.Play
{
    /// <summary>
    /// Spell kinds run 1 to 12. Passive is set apart at 100, so a range check such as "value at
    /// most 12" leaves it out.
    /// </summary>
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
        public const int RepelSelf = 201;
    }
}
