/*
 * Message codes for the chieftain module, with C2S codes 0 to 2 and S2C codes 0 to 8 counted
 * separately in declaration order.
 */
namespace HotUpdate.Play
{
public static class ChieftainCMD
{
	public const int MOD_ID = 0;
	public const int C2S_CHIEFTAIN_GET = 0;
	public const int S2C_CHIEFTAIN_GET_OK = 0;
	public const int C2S_CHIEFTAIN_SCENE_ENTER = 1;
	public const int S2C_CHIEFTAIN_SCENE_ENTER_ERR = 1;
	public const int C2S_CHIEFTAIN_BOSS_HURT_RANK_GET = 2;
	public const int S2C_CHIEFTAIN_BOSS_HURT_RANK_GET_ERR = 2;
	public const int S2C_CHIEFTAIN_BOSS_HURT_RANK_GET_OK = 3;
	/// <summary>
	/// S2C codes 4 to 8 are broadcasts whose stems match no C2S request.
	/// </summary>
	public const int S2C_CHIEFTAIN_BOSS_HURT_RANK_BROADCAST = 4;
	public const int S2C_CHIEFTAIN_BOSS_BE_KILLED_BROADCAST = 5;
	public const int S2C_CHIEFTAIN_BOSS_REFRESH_BROADCAST = 6;
	public const int S2C_CHIEFTAIN_BOSS_HURT_RANK_REMOVE_BROADCAST = 7;
	public const int S2C_CHIEFTAIN_DROP_BELONG_BROADCAST = 8;
}
}
