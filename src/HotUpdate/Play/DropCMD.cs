/*
 * Message codes for the drop module: C2S 0 and 1 for the pick requests and S2C 0 to 7, where
 * S2C_SILVER_DROP (4) is declared before its pick request.
 */
namespace HotUpdate.Play
{
public static class DropCMD
{
	public const int MOD_ID = 16;
	public const int S2C_DROP = 0;
	public const int S2C_DROP_REMOVE = 1;
	public const int C2S_DROP_PICK = 0;
	public const int S2C_DROP_PICK_ERR = 2;
	public const int S2C_DROP_PICK_OK = 3;
	public const int S2C_SILVER_DROP = 4;
	public const int C2S_SILVER_PICK = 1;
	public const int S2C_SILVER_PICK_ERR = 5;
	public const int S2C_SILVER_PICK_OK = 6;
	public const int S2C_DROP_BROADCAST = 7;
}
}
