namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids of the dungeon modules. The god protect (against heaven) dungeon has no CMD
    /// table; it takes an id no other module uses.
    /// </summary>
    public static class ProtoIDDungeon
    {
        public const int Ptoto_DungeonId = DungeonCMD.MOD_ID;
        public const int Proto_NecklaceId = NecklaceDungeonCMD.MOD_ID;
        public const int Proto_PetDungeonId = PetDungeonCMD.MOD_ID;
        public const int Ptoto_GodProtectDungeonId = 78;
    }
}
