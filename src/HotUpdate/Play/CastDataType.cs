namespace HotUpdate.Play
{
    /// <summary>
    /// Kinds of cast data, as the spell tables name them in CastDataType (the cast data pool is
    /// kept per kind).
    /// </summary>
    public static class CastDataType
    {
        /// <summary> 位置/方向/目标技能 </summary>
        public const int General = 1;
        /// <summary> 冲锋 </summary>
        public const int Dash = 4;
        /// <summary> 多段伤害 </summary>
        public const int MoreDamage = 5;
        /// <summary> 飞镖 </summary>
        public const int Darts = 9;
        /// <summary> 光环 </summary>
        public const int Halo = 12;
    }
}
