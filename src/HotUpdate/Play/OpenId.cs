namespace HotUpdate.Play
{
    /// <summary>
    /// Dungeons under the names the dungeon result window uses: the system ids (SystemId) it is
    /// opened with, and for the resource dungeons the map types (MapType) of their infos.
    /// </summary>
    public enum OpenId
    {
        Arena = SystemId.ARENA,
        AwakenDungeon = SystemId.AWAKEN,
        ClimbGame = SystemId.CLIMB_MOUNTAIN,
        WuxingDungeon = SystemId.WUXING_MOUNTAIN,
        /// <summary>
        /// 金灵（戒指）副本
        /// </summary>
        GoldDungeon = SystemId.RING_MOUNTAIN,
        GodDungeon = SystemId.GOD_PROTECT_MOUNTAIN,
        GuildPractice = SystemId.GUILD_PRACTICE,
        Conquer = SystemId.CONQUER,
        EncounterDungeon = SystemId.ENCOUNTER,
        /// <summary>
        /// 奇遇-财鼠
        /// </summary>
        EncounterShaDungeon = SystemId.MONEYMOUSE_ENCOUNTER,
        GodsFight = SystemId.GODSFIGHT,
        SpellDungeon = MapType.SPELL_MOUNTAIN,
        RuneDungeon = MapType.RUNE_MOUNTAIN,
        CardlDungeon = MapType.CARD_MOUNTAIN,
    }
}
