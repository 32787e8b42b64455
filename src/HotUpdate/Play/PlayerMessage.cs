namespace HotUpdate.Play
{
    /// <summary>
    /// Purchase requests of the player (debug) module, DebugCMD.
    /// </summary>
    public static class PlayerMessage
    {
        public const int DailyRechargeBuy = DebugCMD.C2S_DAILY_CHARGE_BUY;
    }
}
