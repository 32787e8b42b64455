namespace HotUpdate.Play
{
    /// <summary>
    /// Material dungeons by their map type (MapType), the key of DungeonData's dungeon infos.
    /// </summary>
    public static class MaterialDungeonType
    {
        public const int Silver = MapType.SILVER_MOUNTAIN;
        public const int Spell = MapType.SPELL_MOUNTAIN;
    }
}
