/*
 * Message codes for the consume-rebate module: two C2S requests, 0 and 1, and three S2C codes, 0
 * to 2.
 */
namespace HotUpdate.Play
{
public static class ConsumeRebateCMD
{
	public const int MOD_ID = 0;
	public const int C2S_CONSUME_REBATE_INFO_GET = 0;
	public const int S2C_CONSUME_REBATE_INFO_GET_OK = 0;
	public const int C2S_CONSUME_REBATE_PRIZE_GET = 1;
	public const int S2C_CONSUME_REBATE_PRIZE_GET_ERR = 1;
	public const int S2C_CONSUME_REBATE_PRIZE_GET_OK = 2;
}
}
