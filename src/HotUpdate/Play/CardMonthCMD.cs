/*
 * Message codes for the month-card module: MOD_ID plus C2S and S2C codes, each direction counted
 * from 0 on its own, so equal values recur across directions.
 */
namespace HotUpdate.Play
{
public static class CardMonthCMD
{
	public const int MOD_ID = 57;
	public const int C2S_CARD_MONTH_DAILY_INFO_GET = 0;
	public const int S2C_CARD_MONTH_DAILY_INFO_GET_OK = 0;
	public const int C2S_CARD_MONTH_FREE_GET = 1;
	public const int S2C_CARD_MONTH_FREE_GET_ERR = 1;
	public const int S2C_CARD_MONTH_ACTIVE_OK = 2;
	public const int C2S_CARD_MONTH_DAILY_PRIZE_GET = 2;
	public const int S2C_CARD_MONTH_DAILY_PRIZE_GET_ERR = 3;
	public const int S2C_CARD_MONTH_DAILY_PRIZE_GET_OK = 4;
}
}
