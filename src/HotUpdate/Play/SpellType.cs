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
    }
}
