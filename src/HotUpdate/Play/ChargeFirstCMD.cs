/*
 * Message codes for the first-charge module; C2S and S2C codes count up separately, and
 * S2C_CHARGE_FIRST_UPDATE_BROADCAST (3) shares no stem with any request.
 */
namespace HotUpdate.Play
{
public static class ChargeFirstCMD
{
	public const int MOD_ID = 35;
	public const int C2S_CHARGE_FIRST_INFO_GET = 0;
	public const int S2C_CHARGE_FIRST_INFO_GET_OK = 0;
	public const int C2S_CHARGE_FIRST_PRIZE_GET = 1;
	public const int S2C_CHARGE_FIRST_PRIZE_GET_ERR = 1;
	public const int S2C_CHARGE_FIRST_PRIZE_GET_OK = 2;
	public const int S2C_CHARGE_FIRST_UPDATE_BROADCAST = 3;
}
}
