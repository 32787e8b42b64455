/*
 * Message codes for the charge-rebate module; C2S codes run 0 to 2 and S2C codes 0 to 4, each
 * request listed before the replies that share its stem.
 */
namespace HotUpdate.Play
{
public static class ChargeRebateCMD
{
	public const int MOD_ID = 37;
	public const int C2S_CHARGE_REBATE_INFO_GET = 0;
	public const int S2C_CHARGE_REBATE_INFO_GET_OK = 0;
	public const int C2S_CHARGE_REBATE_PRIZE_GET = 1;
	public const int S2C_CHARGE_REBATE_PRIZE_GET_ERR = 1;
	public const int S2C_CHARGE_REBATE_PRIZE_GET_OK = 2;
	public const int C2S_CHARGE_REBATE_FREE_PRIZE_GET = 2;
	public const int S2C_CHARGE_REBATE_FREE_PRIZE_GET_ERR = 3;
	public const int S2C_CHARGE_REBATE_FREE_PRIZE_GET_OK = 4;
}
}
