namespace HotUpdate.Play
{
    /// <summary>
    /// Unit kinds (UnitType) under the names the pose and collect helpers use; a poser is made as
    /// a helper actor.
    /// </summary>
    public static class ModeType
    {
        public const int Monster = UnitType.MONSTER;
        public const int Collect = UnitType.COLLECTION;
        public const int GodProtect = UnitType.GOD_PROTECT;
        public const int Poser = UnitType.ACTOR;
    }
}
