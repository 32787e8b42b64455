/*
 * Message codes for the dungeon module, with C2S codes 0 to 9 and S2C codes 0 to 20 counted
 * separately, so C2S_LEAVE_DUNGEON is 1 while S2C_LEAVE_DUNGEON_ERR is 0.
 */
namespace HotUpdate.Play
{
public static class DungeonCMD
{
	public const int MOD_ID = 20;
	/// <summary>
	/// C2S_DUNGEON_INDIVIDUAL_ENTER has no S2C code with its stem.
	/// </summary>
	public const int C2S_DUNGEON_INDIVIDUAL_ENTER = 0;
	public const int C2S_LEAVE_DUNGEON = 1;
	public const int S2C_LEAVE_DUNGEON_ERR = 0;
	/// <summary>
	/// S2C codes 1 to 6 share no stem with any request; S2C_TRIGGER_TOUCH_ERR and _OK (7 and 8)
	/// follow C2S_TRIGGER_TOUCH.
	/// </summary>
	public const int S2C_DUNGEON_TIME_LIMIT = 1;
	public const int S2C_DUNGEON_FINISHED = 2;
	public const int S2C_DUNGEON_TAKE_COST_OK = 3;
	public const int S2C_TRIGGERS = 4;
	public const int S2C_TRIGGER_ADD = 5;
	public const int S2C_TRIGGER_REMOVE = 6;
	public const int C2S_TRIGGER_TOUCH = 2;
	public const int S2C_TRIGGER_TOUCH_ERR = 7;
	public const int S2C_TRIGGER_TOUCH_OK = 8;
	/// <summary>
	/// S2C codes 9 and 12 are broadcasts that share no stem with any request.
	/// </summary>
	public const int S2C_MAIN_DUNGEON_FAIL_BROADCAST = 9;
	public const int C2S_MAIN_DUNGEON_NEXT = 3;
	public const int S2C_MAIN_DUNGEON_NEXT_ERR = 10;
	public const int C2S_MAIN_DUNGEON_CONTINUE = 4;
	public const int S2C_MAIN_DUNGEON_CONTINUE_ERR = 11;
	public const int S2C_MAIN_DUNGEON_TASK_CHANGE_BROADCAST = 12;
	public const int C2S_MAIN_DUNGEON_DAILY_PRIZE_GET = 5;
	public const int S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_ERR = 13;
	public const int S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_OK = 14;
	public const int C2S_MAIN_DUNGEON_LAST_INFO_GET = 6;
	public const int S2C_MAIN_DUNGEON_LAST_INFO_GET_OK = 15;
	public const int C2S_MAIN_DUNGEON_PRIZE_INFO_GET = 7;
	public const int S2C_MAIN_DUNGEON_PRIZE_INFO_GET_OK = 16;
	public const int C2S_MAIN_DUNGEON_PRIZE_GET = 8;
	public const int S2C_MAIN_DUNGEON_PRIZE_GET_ERR = 17;
	public const int S2C_MAIN_DUNGEON_PRIZE_GET_OK = 18;
	public const int C2S_MAIN_DUNGEON_SEAKILL = 9;
	public const int S2C_MAIN_DUNGEON_PRIZE_SEAKILL_ERR = 19;
	public const int S2C_MAIN_DUNGEON_SEAKILL_OK = 20;
}
}
