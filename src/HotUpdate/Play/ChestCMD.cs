/*
 * Message codes for the chest module; the single C2S request, C2S_CHEST_OPEN, is 0.
 */
namespace HotUpdate.Play
{
public static class ChestCMD
{
	public const int MOD_ID = 23;
	public const int S2C_CHEST_ADD = 0;
	public const int C2S_CHEST_OPEN = 0;
	public const int S2C_CHEST_OPEN_ERR = 1;
	public const int S2C_CHEST_OPEN_OK = 2;
	public const int S2C_CHEST_UNLOCK = 3;
}
}
