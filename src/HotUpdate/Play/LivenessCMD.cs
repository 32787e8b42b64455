/*
 * Holds liveness codes under module id 67, with C2S codes 0 to 2 and S2C codes 0 to 8 counted
 * separately.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
    public static class LivenessCMD
    {
		public const int MOD_ID = 67;
		public const int C2S_LIVENESS_INFO_GET = 0;
		public const int S2C_LIVENESS_INFO_GET_OK = 0;
		public const int S2C_LIVENESS_TASK_PROGRESS_UPGRADE = 1;
		public const int C2S_LIVENESS_TASK_PRIZE_GET = 1;
		public const int S2C_LIVENESS_TASK_PRIZE_GET_ERR = 2;
		public const int S2C_LIVENESS_TASK_PRIZE_GET_OK = 3;
		public const int C2S_LIVENESS_LEVEL_PRIZE_GET = 2;
		public const int S2C_LIVENESS_LEVEL_PRIZE_GET_ERR = 4;
		public const int S2C_LIVENESS_LEVEL_PRIZE_GET_OK = 5;
		/// <summary>
		/// S2C codes 6 to 8, like 1 above, stand alone with no C2S request in this class.
		/// </summary>
		public const int S2C_LIVENESS_BUY_SUC = 6;
		public const int S2C_LIVENESS_LEVELUP = 7;
		public const int S2C_LIVENESS_SEASON_END_BROADCAST = 8;
	}
}
