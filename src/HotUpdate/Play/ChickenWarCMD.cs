/*
 * Message codes for the chicken-war module: two C2S requests, 0 and 1, and S2C codes 0 to 8, of
 * which 3 to 8 share no stem with any request.
 */
namespace HotUpdate.Play
{
public static class ChickenWarCMD
{
	public const int MOD_ID = 95;
	public const int C2S_CHICKEN_WAR_SCENE_ENTER = 0;
	public const int S2C_CHICKEN_WAR_SCENE_ENTER_ERR = 0;
	public const int C2S_CHICKEN_WAR_SCENE_INFO_GET = 1;
	public const int S2C_CHICKEN_WAR_SCENE_INFO_GET_ERR = 1;
	public const int S2C_CHICKEN_WAR_SCENE_INFO_GET_OK = 2;
	public const int S2C_CHICKEN_WAR_SCORE_CHANGED = 3;
	public const int S2C_CHICKEN_WAR_FINISHED = 4;
	public const int S2C_CHICKEN_WAR_HERO_CHANGED = 5;
	public const int S2C_CHICKEN_WAR_SURVIVAL_PRIZE_CHANGED = 6;
	public const int S2C_CHICKEN_WAR_SURVIVAL_FINISHED = 7;
	public const int S2C_CHICKEN_WAR_ENTER_SCENE = 8;
}
}
