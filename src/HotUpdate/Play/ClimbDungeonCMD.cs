/*
 * Message codes for the climb-dungeon module; S2C_CLIMB_DUNGEON_END (2) shares no stem with any
 * request.
 */
namespace HotUpdate.Play
{
public static class ClimbDungeonCMD
{
	public const int MOD_ID = 26;
	public const int C2S_CLIMB_DUNGEON_GET = 0;
	public const int S2C_CLIMB_DUNGEON_GET_OK = 0;
	public const int C2S_CLIMB_DUNGEON_ENTER = 1;
	public const int S2C_CLIMB_DUNGEON_ENTER_ERR = 1;
	public const int S2C_CLIMB_DUNGEON_END = 2;
}
}
