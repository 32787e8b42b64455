namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：通行证和仙石。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HD
    {
        #region 通行证
        public const int NewBee2 = 3001;
        public const int Get_Hunt_Prize = SystemId.PASS;
        public const int Hunt_Tip = SystemId.PERMIT_HUNT;
        public const int Level_Tip = SystemId.PERMIT_DUNGEON; // 关卡战令（PermitData 按 PermitType.Dungeon 判断）
        public const int Dungeon_Tip = SystemId.PERMIT_LEVEL; // 等级战令（PermitData 按 PermitType.Level 判断）
        public const int Call_Tip = SystemId.PERMIT_CALL;
        public const int Momentum_Levelup_Prize = SystemId.BATTLE_PASS;
        public const int Role_Level_Tip = SystemId.ACTOR_BATTLE_PASS;
        public const int Role_Equip_Tip = SystemId.EQUIP_BATTLE_PASS;
        public const int Pet_Level_Tip = SystemId.PET_BATTLE_PASS;
        public const int Poker_Level_Tip = SystemId.CARD_BATTLE_PASS;
        #endregion

        #region 仙石
        public const int Immortal_Stone = SystemId.MAGIC_STONE;
        public const int immortal_stone_qh = 3022;
        public const int immortal_stone_forge = SystemId.MAGIC_STONE_FORGE;
        #endregion
    }
}
