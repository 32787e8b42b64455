/*
 * Message codes for the discount module; S2C_DISCOUNT_BUY has no request.
 */
namespace HotUpdate.Play
{
public static class DiscountCMD
{
	public const int MOD_ID = 0;
	public const int C2S_DISCOUNT_INFO_GET = 0;
	public const int S2C_DISCOUNT_INFO_GET_OK = 0;
	public const int S2C_DISCOUNT_BUY = 1;
}
}
