/*
 * Message codes for the diamond-dungeon module; C2S codes 0 to 2 and S2C codes 0 to 4 count up
 * separately, and S2C_DIAMOND_DUNGEON_END shares no stem with any request.
 */
namespace HotUpdate.Play
{
public static class DiamondDungeonCMD
{
	public const int MOD_ID = 55;
	public const int C2S_DIAMOND_DUNGEON_GET = 0;
	public const int S2C_DIAMOND_DUNGEON_GET_OK = 0;
	public const int C2S_DIAMOND_DUNGEON_ENTER = 1;
	public const int S2C_DIAMOND_DUNGEON_ENTER_ERR = 1;
	public const int C2S_DIAMOND_DUNGEON_SWEEP = 2;
	public const int S2C_DIAMOND_DUNGEON_SWEEP_ERR = 2;
	public const int S2C_DIAMOND_DUNGEON_SWEEP_OK = 3;
	public const int S2C_DIAMOND_DUNGEON_END = 4;
}
}
