/*
 * Gives unit types two sets of names, upper-case and mixed-case, that share the same values.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 单位类型（UnitType 的另一套名字）：场景消息里的对象种类，以及按类型取单位列表
    /// </summary>
    public static class UnitTypes
    {
        public const int HERO = UnitType.HERO;
        public const int MONSTER = UnitType.MONSTER;
        public const int PET = UnitType.PET;
        public const int GODPROTECT = UnitType.GOD_PROTECT;
        /// <summary>
        /// 按英雄 id 标识的助战单位
        /// </summary>
        public const int HEROACTOR = UnitType.HERO_ACTOR;
        /// <summary>
        /// 按整数 guid 标识的助战角色
        /// </summary>
        public const int ACTOR = UnitType.ACTOR;
        /// <summary>
        /// 采集物等场景物件
        /// </summary>
        public const int OBJECT = UnitType.COLLECTION;

        /// <summary>
        /// Mixed-case aliases: Hero equals HERO, and Collections equals OBJECT, so two names with
        /// one value cannot both be case labels in one switch.
        /// </summary>
        public const int Hero = HERO;
        public const int Monster = MONSTER;
        public const int Pet = PET;
        public const int Escort = UnitType.ESCORT;
        public const int Tombstone = UnitType.TOMBSTONE;
        public const int NPC = UnitType.NPC;
        public const int Collections = UnitType.COLLECTION;
        /// <summary>
        /// BonfirePoint maps to CAMPFIRE, and GamePost to POST.
        /// </summary>
        public const int BonfirePoint = UnitType.CAMPFIRE;
        public const int GamePost = UnitType.POST;
        public const int Chest = UnitType.CHEST;
    }
}
