/*
 * Message codes for the cosmetic module: each C2S request 0 to 3 is listed before the S2C codes
 * that share its stem, which count up separately from 0 to 6.
 */
namespace HotUpdate.Play
{
public static class CosmeticCMD
{
	public const int MOD_ID = 17;
	public const int C2S_COSMETIC_GET_ALL = 0;
	public const int S2C_COSMETIC_GET_ALL_OK = 0;
	public const int C2S_COSMETIC_UPGRADE = 1;
	public const int S2C_COSMETIC_UPGRADE_ERR = 1;
	public const int S2C_COSMETIC_UPGRADE_OK = 2;
	public const int C2S_COSMETIC_USE = 2;
	public const int S2C_COSMETIC_USE_ERR = 3;
	public const int S2C_COSMETIC_USE_OK = 4;
	public const int C2S_COSMETIC_COLLECT = 3;
	public const int S2C_COSMETIC_COLLECT_ERR = 5;
	public const int S2C_COSMETIC_COLLECT_OK = 6;
}
}
