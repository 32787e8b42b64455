namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids for the daily recharge: its own module, and the player (debug) module that takes
    /// purchases.
    /// </summary>
    public static class Modid
    {
        public const int DailyRecharge = DailyChargeCMD.MOD_ID;
        public const int Player = DebugCMD.MOD_ID;
    }
}
