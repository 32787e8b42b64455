/*
 * Holds lottery codes under module id 42. Info get has only an OK reply, and each later request n
 * takes an ERR and OK pair, S2C 2n−1 and 2n; next (4) gives 7 and 8.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
	public static class LotteryCMD
	{
		public const int MOD_ID = 42;
		public const int C2S_LOTTERY_INFO_GET = 0;
		public const int S2C_LOTTERY_INFO_GET_OK = 0;
		public const int C2S_LOTTERY_DO = 1;
		public const int S2C_LOTTERY_DO_ERR = 1;
		public const int S2C_LOTTERY_DO_OK = 2;
		public const int C2S_LOTTERY_COUNT_PRIZE_GET = 2;
		public const int S2C_LOTTERY_COUNT_PRIZE_GET_ERR = 3;
		public const int S2C_LOTTERY_COUNT_PRIZE_GET_OK = 4;
		public const int C2S_LOTTERY_PRIZE_SELECT = 3;
		public const int S2C_LOTTERY_PRIZE_SELECT_ERR = 5;
		public const int S2C_LOTTERY_PRIZE_SELECT_OK = 6;
		public const int C2S_LOTTERY_NEXT = 4;
		public const int S2C_LOTTERY_NEXT_ERR = 7;
		public const int S2C_LOTTERY_NEXT_OK = 8;
	}
}
