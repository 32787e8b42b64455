namespace HotUpdate.Play
{
    /// <summary>
    /// Limit prize push ids (LimitPrizeCMD) under the names LimitPrizeResponster uses.
    /// </summary>
    public static class LimitPrizeCmdConst
    {
        public const int StartUp = LimitPrizeCMD.S2C_LIMIT_PRIZE_START;
        public const int Shutdown = LimitPrizeCMD.S2C_LIMIT_PRIZE_END;
        public const int HotPointLoad = LimitPrizeCMD.S2C_HOT_LOADED;
    }
}
