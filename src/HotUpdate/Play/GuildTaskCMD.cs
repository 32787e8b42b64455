/*
 * Holds codes for guild task targets and medals. C2S codes run 0 to 4 and S2C codes run 0 to 11,
 * each series counted on its own, so 0 stands for both the target-get request and its ERR reply.
 */
namespace HotUpdate.Play
{
    public static class GuildTaskCMD
	{
		public const int MOD_ID = 0;
		public const int C2S_GUILD_TASK_PERSON_TARGET_GET = 0;
		public const int S2C_GUILD_TASK_PERSON_TARGET_GET_ERR = 0;
		public const int S2C_GUILD_TASK_PERSON_TARGET_GET_OK = 1;
		/// <summary>
		/// Progress change (2) and medal target completed (11) have no C2S partner in this class.
		/// </summary>
		public const int S2C_GUILD_TASK_PERSON_TARGET_PROGRESS_CHANGE = 2;
		public const int C2S_GUILD_TASK_PERSON_TARGET_PRIZE_GET = 1;
		public const int S2C_GUILD_TASK_PERSON_TARGET_PRIZE_ERR = 3;
		public const int S2C_GUILD_TASK_PERSON_TARGET_PRIZE_OK = 4;
		public const int C2S_GUILD_TASK_PERSON_TARGET_SCORE_PRIZE_GET = 2;
		public const int S2C_GUILD_TASK_PERSON_TARGET_SCORE_PRIZE_ERR = 5;
		public const int S2C_GUILD_TASK_PERSON_TARGET_SCORE_PRIZE_OK = 6;
		public const int C2S_GUILD_TASK_MEDAL_INFO_GET = 3;
		public const int S2C_GUILD_TASK_MEDAL_INFO_GET_ERR = 7;
		public const int S2C_GUILD_TASK_MEDAL_INFO_GET_OK = 8;
		public const int C2S_GUILD_TASK_MEDAL_PRIZE_GET = 4;
		public const int S2C_GUILD_TASK_MEDAL_PRIZE_ERR = 9;
		public const int S2C_GUILD_TASK_MEDAL_PRIZE_OK = 10;
		public const int S2C_GUILD_TASK_MEDAL_TARGET_COMPLETED = 11;
	}
}
