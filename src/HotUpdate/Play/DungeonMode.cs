/*
 * Names four dungeon modes as int constants equal to map types, so they key dungeon data without
 * conversion.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 副本模式：副本数据的键，同地图类型
    /// </summary>
    public static class DungeonMode
    {
        public const int Main = DungeonMapType.Main;
        public const int Diamond = DungeonMapType.NanYou;
        public const int Cilmb = DungeonMapType.Climb;
        public const int CardMountain = DungeonMapType.Card;
    }
}
