/*
 * Lists the material dungeons as an enum whose values are map types, so each member can key
 * dungeon data directly.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 材料副本：值是副本数据的键（地图类型）
    /// </summary>
    public enum DungeonEnum
    {
        SilverDungeon = DungeonMapType.XiYou,
        DiamondDungeon = DungeonMapType.NanYou,
        SpellDungeon = DungeonMapType.XiKe,
        RuneDungeon = DungeonMapType.Rune,
        NecklaceDungeon = DungeonMapType.Necklace,
        CardDungeon = DungeonMapType.Card,
        PetDungeon = DungeonMapType.Mount,
    }
}
