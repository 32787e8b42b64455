namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids under the names their requesters and responsers use, taken from the CMD tables.
    /// Exchange and Festey have no CMD table (LimitExchangeCMD, whose replies the exchange shop
    /// reads, names module 0, the login's); they take ids no other module uses. Role, Play and
    /// SlotMachine are system ids (SystemId), the root keys of their systems' badge nodes.
    /// </summary>
    public static class ModuleId
    {
        public const int Recharge = DebugCMD.MOD_ID;
        public const int Role = SystemId.BASE_MAIN;
        public const int Play = SystemId.ACTOR;
        public const int Rune = RuneCMD.MOD_ID;
        public const int Card = PokerCMD.MOD_ID;
        public const int UseBp = LivenessCMD.MOD_ID;
        public const int Meditation = MeditationCMD.MOD_ID;
        public const int SlotLottery = WheelCMD.MOD_ID;
        public const int SlotMachine = SystemId.SLOT_MACHINE;
        public const int Exchange = 104;
        public const int Festey = 90;
    }
}
