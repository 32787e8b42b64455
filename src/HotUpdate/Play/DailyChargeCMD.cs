/*
 * Message codes for the daily-charge module; S2C_DAILY_CHARGE_BUY (3) has no C2S code with its
 * stem.
 */
namespace HotUpdate.Play
{
public static class DailyChargeCMD
{
	public const int MOD_ID = 97;
	public const int C2S_DAILY_CHARGE_INFO_GET = 0;
	public const int S2C_DAILY_CHARGE_INFO_GET_OK = 0;
	public const int C2S_DAILY_CHARGE_PRIZE_GET = 1;
	public const int S2C_DAILY_CHARGE_PRIZE_GET_ERR = 1;
	public const int S2C_DAILY_CHARGE_PRIZE_GET_OK = 2;
	public const int S2C_DAILY_CHARGE_BUY = 3;
}
}
