namespace HotUpdate.Play
{
    /// <summary>
    /// Month card message ids (CardMonthCMD). Requests and replies are numbered separately, so
    /// Info is both the info request and its reply.
    /// </summary>
    public static class MonthCardMessage
    {
        public const int Info = CardMonthCMD.C2S_CARD_MONTH_DAILY_INFO_GET;
        public const int FreePrizeGet = CardMonthCMD.C2S_CARD_MONTH_FREE_GET;
        public const int DailyPrizeGet = CardMonthCMD.C2S_CARD_MONTH_DAILY_PRIZE_GET;

        public const int FreePrizeGetErr = CardMonthCMD.S2C_CARD_MONTH_FREE_GET_ERR;
        public const int Recharge = CardMonthCMD.S2C_CARD_MONTH_ACTIVE_OK;
        public const int DailyPrizeGetErr = CardMonthCMD.S2C_CARD_MONTH_DAILY_PRIZE_GET_ERR;
        public const int DailyPrizeGetOk = CardMonthCMD.S2C_CARD_MONTH_DAILY_PRIZE_GET_OK;
    }
}
