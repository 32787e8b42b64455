/*
 * Message codes for the climb module: C2S codes 0 to 5 and S2C codes 0 to 10, numbered separately
 * in declaration order, so C2S_CLIMB_SWEEP is 2 while the S2C codes with its stem are 3 and 4.
 */
namespace HotUpdate.Play
{
public static class ClimbCMD
{
	public const int MOD_ID = 26;
	public const int C2S_CLIMB_GET = 0;
	public const int S2C_CLIMB_GET_OK = 0;
	public const int C2S_CLIMB_SECTION_PRIZE_GET = 1;
	public const int S2C_CLIMB_SECTION_PRIZE_GET_ERR = 1;
	public const int S2C_CLIMB_SECTION_PRIZE_GET_OK = 2;
	public const int C2S_CLIMB_SWEEP = 2;
	public const int S2C_CLIMB_SWEEP_ERR = 3;
	public const int S2C_CLIMB_SWEEP_OK = 4;
	public const int C2S_CLIMB_SCENE_ENTER = 3;
	public const int S2C_CLIMB_SCENE_ENTER_ERR = 5;
	public const int S2C_CLIMB_SCENE_PASSED = 6;
	public const int C2S_CLIMB_LAYER_GET = 4;
	public const int S2C_CLIMB_LAYER_GET_ERR = 7;
	public const int S2C_CLIMB_LAYER_GET_OK = 8;
	public const int S2C_CLIMB_LAYER_FIRST_PASSED = 9;
	public const int S2C_CLIMB_LAYER_PASSED_BROADCAST = 10;
	/// <summary>
	/// C2S_CLIMB_OPEN has no S2C code with its stem here.
	/// </summary>
	public const int C2S_CLIMB_OPEN = 5;
}
}
