/*
 * Gives dungeon ids as int constants equal to map types; Ring takes the GodForce map type and Pet
 * takes the Mount map type.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 副本编号：副本数据的键，同地图类型
    /// </summary>
    public static class DungeonId
    {
        public const int Silver = DungeonMapType.XiYou;
        public const int Spell = DungeonMapType.XiKe;
        public const int Wuxing = DungeonMapType.Wuxing;
        public const int Rune = DungeonMapType.Rune;
        public const int Necklace = DungeonMapType.Necklace;
        public const int Ring = DungeonMapType.GodForce;
        public const int Pet = DungeonMapType.Mount;
    }
}
