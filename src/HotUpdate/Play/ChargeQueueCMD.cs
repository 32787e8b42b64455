/*
 * Message codes for the charge-queue module; C2S codes run 0 to 2 and S2C codes 0 to 4, each
 * request listed before the replies that share its stem.
 */
namespace HotUpdate.Play
{
public static class ChargeQueueCMD
{
	public const int MOD_ID = 43;
	public const int C2S_CHARGE_QUEUE_INFO_GET = 0;
	public const int S2C_CHARGE_QUEUE_INFO_GET_OK = 0;
	public const int C2S_CHARGE_QUEUE_PRIZE_GET = 1;
	public const int S2C_CHARGE_QUEUE_PRIZE_GET_ERR = 1;
	public const int S2C_CHARGE_QUEUE_PRIZE_GET_OK = 2;
	public const int C2S_CHARGE_QUEUE_FREE_PRIZE_GET = 2;
	public const int S2C_CHARGE_QUEUE_FREE_PRIZE_GET_ERR = 3;
	public const int S2C_CHARGE_QUEUE_FREE_PRIZE_GET_OK = 4;
}
}
