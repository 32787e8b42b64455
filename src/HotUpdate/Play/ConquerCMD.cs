/*
 * Message codes for the conquer module: C2S codes 0 to 7 and S2C codes 0 to 16, numbered
 * separately, so a value such as 0 appears once in each direction.
 */
namespace HotUpdate.Play
{
public static class ConquerCMD
{
	public const int MOD_ID = 83;
	/// <summary>
	/// S2C_CONQUER_ERR takes S2C value 0 and carries no request stem, which pushes
	/// S2C_CONQUER_GET_OK to 1.
	/// </summary>
	public const int S2C_CONQUER_ERR = 0;
	public const int C2S_CONQUER_GET = 0;
	public const int S2C_CONQUER_GET_OK = 1;
	public const int C2S_CONQUER_RECOMMEND_REFRESH = 1;
	public const int S2C_CONQUER_RECOMMEND_REFRESH_ERR = 2;
	public const int S2C_CONQUER_RECOMMEND_REFRESH_SUC = 3;
	public const int C2S_CONQUER_BUY_ENERGY_COUNT = 2;
	public const int S2C_CONQUER_BUY_ENERGY_COUNT_ERR = 4;
	public const int S2C_CONQUER_BUY_ENERGY_COUNT_OK = 5;
	public const int C2S_CONQUER_TARGET_MASTER_GET = 3;
	public const int S2C_CONQUER_TARGET_MASTER_GET_ERR = 6;
	public const int S2C_CONQUER_TARGET_MASTER_GET_OK = 7;
	public const int C2S_CONQUER_DUNGEON_ENTER = 4;
	public const int S2C_CONQUER_DUNGEON_ENTER_ERR = 8;
	public const int S2C_CONQUER_FIGHT_TIME = 9;
	public const int C2S_CONQUER_BATTLE_RECORD = 5;
	public const int S2C_CONQUER_BATTLE_RECORD_OK = 10;
	public const int C2S_CONQUER_PRIZE_GET = 6;
	public const int S2C_CONQUER_PRIZE_GET_ERR = 11;
	public const int S2C_CONQUER_PRIZE_GET_OK = 12;
	/// <summary>
	/// The PRIZE_GET stem has a third S2C code, ALREADY_GOT, after its _ERR and _OK.
	/// </summary>
	public const int S2C_CONQUER_PRIZE_ALREADY_GOT = 13;
	public const int C2S_CONQUER_PARDON_COURTIER = 7;
	public const int S2C_CONQUER_PARDON_COURTIER_ERR = 14;
	public const int S2C_CONQUER_PARDON_COURTIER_OK = 15;
	/// <summary>
	/// S2C_CONQUER_RELATION_CHANGE shares no stem with any request.
	/// </summary>
	public const int S2C_CONQUER_RELATION_CHANGE = 16;
}
}
