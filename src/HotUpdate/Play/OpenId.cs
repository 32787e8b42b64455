namespace HotUpdate.Play
{
    /// <summary>
    /// Dungeons by map type (MapType) under the names the dungeon result window uses.
    /// </summary>
    public enum OpenId
    {
        Arena = MapType.ARENA,
        GodsFight = MapType.GODS_FIGHT,
        SpellDungeon = MapType.SPELL_MOUNTAIN,
        WuxingDungeon = MapType.WUXING_MOUNTAIN,
        RuneDungeon = MapType.RUNE_MOUNTAIN,
        ClimbGame = MapType.CLIMB_MOUNTAIN,
        /// <summary>
        /// 金灵（戒指）副本
        /// </summary>
        GoldDungeon = MapType.RING_MOUNTAIN,
        CardlDungeon = MapType.CARD_MOUNTAIN,
        AwakenDungeon = MapType.AWAKEN_MOUNTAIN,
        GodDungeon = MapType.GOD_PROTECT_MOUNTAIN,
        EncounterDungeon = MapType.ENCOUNTER_JIULI_MOUNTAIN,
        EncounterShaDungeon = MapType.ENCOUNTER_MONEY_MOUSE_MOUNTAIN,
        GuildPractice = MapType.GUILD_TRANIROOM_MOUNTAIN,
        Conquer = MapType.CONQUER,
    }
}
