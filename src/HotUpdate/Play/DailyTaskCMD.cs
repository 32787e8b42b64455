/*
 * Message codes for the daily-task module, with S2C codes 0 to 11 and C2S codes 0 to 3 counted
 * separately; the first two S2C codes are declared before any request.
 */
namespace HotUpdate.Play
{
public static class DailyTaskCMD
{
	public const int MOD_ID = 0;
	public const int S2C_DAILY_TASK_PROGRESS_CHANGE = 0;
	public const int S2C_DAILY_TASK_DONE = 1;
	public const int C2S_DAILY_TASK_QUICK_DO = 0;
	public const int S2C_DAILY_TASK_QUICK_DO_ERR = 2;
	public const int S2C_DAILY_TASK_QUICK_DO_OK = 3;
	/// <summary>
	/// The EXTRA_PRIZE_GET stem has separate _START and _END requests, each with its own _ERR and
	/// _OK codes.
	/// </summary>
	public const int C2S_DAILY_TASK_EXTRA_PRIZE_GET_START = 1;
	public const int S2C_DAILY_TASK_EXTRA_PRIZE_GET_START_ERR = 4;
	public const int S2C_DAILY_TASK_EXTRA_PRIZE_GET_START_OK = 5;
	public const int C2S_DAILY_TASK_EXTRA_PRIZE_GET_END = 2;
	public const int S2C_DAILY_TASK_EXTRA_PRIZE_GET_END_ERR = 6;
	public const int S2C_DAILY_TASK_EXTRA_PRIZE_GET_END_OK = 7;
	/// <summary>
	/// S2C codes 8 and 9 have no C2S code with their stem.
	/// </summary>
	public const int S2C_DAILY_TASK_EXTRA_PRIZE_BROADCAST = 8;
	public const int S2C_DAILY_TASK_RESET = 9;
	public const int C2S_DAILY_TASK_CARRY_CANCEL = 3;
	public const int S2C_DAILY_TASK_CARRY_CANCEL_ERR = 10;
	public const int S2C_DAILY_TASK_CARRY_CANCEL_OK = 11;
}
}
