/*
 * Message codes for the connection module; C2S_TICK and S2C_TICK are both 0.
 */
namespace HotUpdate.Play
{
public static class ConnCMD
{
	public const int MOD_ID = 44;
	public const int C2S_TICK = 0;
	public const int S2C_TICK = 0;
}
}
