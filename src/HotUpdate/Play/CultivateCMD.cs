/*
 * Message codes for the cultivate module, with C2S 0 to 3 and S2C 0 to 8 counted separately.
 */
namespace HotUpdate.Play
{
public static class CultivateCMD
{
	public const int MOD_ID = 63;
	public const int C2S_CULTIVATE_GET_ALL = 0;
	public const int S2C_CULTIVATE_GET_ALL_OK = 0;
	public const int C2S_CULTIVATE_START = 1;
	public const int S2C_CULTIVATE_START_ERR = 1;
	public const int S2C_CULTIVATE_START_OK = 2;
	public const int C2S_CULTIVATE_DIRECT_COMPLETE = 2;
	public const int S2C_CULTIVATE_DIRECT_COMPLETE_ERR = 3;
	public const int S2C_CULTIVATE_DIRECT_COMPLETE_OK = 4;
	/// <summary>
	/// S2C_CULTIVATE_SUB_TIME_ERR and _OK (5 and 6) have no C2S code with their stem, so the next
	/// request's replies continue at 7.
	/// </summary>
	public const int S2C_CULTIVATE_SUB_TIME_ERR = 5;
	public const int S2C_CULTIVATE_SUB_TIME_OK = 6;
	public const int C2S_CULTIVATE_COMPLETE = 3;
	public const int S2C_CULTIVATE_COMPLETE_ERR = 7;
	public const int S2C_CULTIVATE_COMPLETE_OK = 8;
}
}
