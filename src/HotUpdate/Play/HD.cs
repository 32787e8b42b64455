namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：通行证和仙石。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HD
    {
        #region 通行证
        public const int NewBee2 = 3001;
        public const int Get_Hunt_Prize = 3002;
        public const int Hunt_Tip = 3003;
        public const int Level_Tip = 3004;
        public const int Dungeon_Tip = 3005;
        public const int Call_Tip = 3006;
        public const int Momentum_Levelup_Prize = 3007;
        public const int Role_Level_Tip = 3008;
        public const int Role_Equip_Tip = 3009;
        public const int Pet_Level_Tip = 3010;
        public const int Poker_Level_Tip = 3011;
        #endregion

        #region 仙石
        public const int Immortal_Stone = 3021;
        public const int immortal_stone_qh = 3022;
        public const int immortal_stone_forge = 3023;
        #endregion
    }
}
