namespace HotUpdate.Play
{
    /// <summary>
    /// God protect (against heaven) dungeon message ids. The module has no CMD table; it uses the
    /// layout of the other single dungeons: requests get 0, enter 1, sweep 2; replies get ok 0,
    /// get error 1, sweep error 2, sweep ok 3, end 4.
    /// </summary>
    public static class ProtoTypeGodProtectDungeon
    {
        public const int Proto_AgainstHeavenDungeonGet = 0;
        public const int Proto_AgainstHeavenDungeonEnter = 1;
        public const int Proto_AgainstHeavenDungeonSweepList = 2;

        public const int Proto_AgainstHeavenDungeonGetOk = 0;
        public const int Proto_AgainstHeavenDungeonGetErr = 1;
        public const int Proto_AgainstHeavenDungeonSweepErr = 2;
        public const int Proto_AgainstHeavenDungeonSweepOk = 3;
        public const int Proto_AgainstHeavenDungeonStartBroadcast = 4;
    }
}
