/*
 * Collects dungeon type names as int constants for looking up dungeon data. Most of them alias a
 * map type, and several names share one value.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 副本类型：副本数据的键，和 DungeonMapType 的地图类型同值（材料副本 10 银两、11 钻石、12 法术、14 符文、
    /// 16 项链、18 卡牌、20 坐骑；13 五行；15 登龙塔；17 神力；21 神佑）
    /// </summary>
    public static class DungeonType
    {
        public const int Arena = DungeonMapType.Arena;
        public const int InfiniteWealth = DungeonMapType.XiYou;
        public const int Material = DungeonMapType.NanYou;
        /// <summary>
        /// Material and Equipment share the NanYou value, just as Ring and Boss share GodForce, so
        /// one switch cannot list both names of a pair as separate cases.
        /// </summary>
        public const int Equipment = DungeonMapType.NanYou;
        public const int Discipline = DungeonMapType.XiKe;
        public const int Wuxing = DungeonMapType.Wuxing;
        public const int WUXING = DungeonMapType.Wuxing;
        public const int InfiniteFire = DungeonMapType.Rune;
        public const int Climb = DungeonMapType.Climb;
        public const int Necklace = DungeonMapType.Necklace;
        public const int Ring = DungeonMapType.GodForce;
        public const int Boss = DungeonMapType.GodForce;
        public const int Card = DungeonMapType.Card;
        public const int InfiniteWind = DungeonMapType.OthersBoss;
        public const int InfiniteSales = DungeonMapType.Mount;
        public const int GodProtect = DungeonMapType.YCDungeon;
        public const int GOD_PROTECT = DungeonMapType.YCDungeon;
        public const int GODSFIGHT = DungeonMapType.GodFight;
        /// <summary>
        /// Legion and Esoterica take literal values rather than a map type constant.
        /// </summary>
        public const int Legion = 24;
        public const int Esoterica = 32;
    }
}
