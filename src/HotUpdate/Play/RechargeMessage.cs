namespace HotUpdate.Play
{
    /// <summary>
    /// Recharge requests of the player (debug) module, DebugCMD, under the name the month card
    /// requester uses.
    /// </summary>
    public static class RechargeMessage
    {
        public const int Recharge = DebugCMD.C2S_CARD_MONTH_ACTIVE;
    }
}
