/*
 * Holds immortal stone codes under module id 94, with C2S codes 0 to 4 and S2C codes 0 to 9
 * numbered apart.
 */
namespace HotUpdate.Play
{
    public static class ImmortalStoneCMD
	{
		public const int MOD_ID = 94;
		public const int C2S_IMMORTAL_STONES_GET = 0;
		public const int S2C_IMMORTAL_STONES_GET_OK = 0;
		public const int C2S_IMMORTAL_STONE_PUT_ON = 1;
		public const int S2C_IMMORTAL_STONE_PUT_ON_ERR = 1;
		public const int S2C_IMMORTAL_STONE_PUT_ON_OK = 2;
		public const int C2S_IMMORTAL_STONE_TAKE_OFF = 2;
		public const int S2C_IMMORTAL_STONE_TAKE_OFF_ERR = 3;
		public const int S2C_IMMORTAL_STONE_TAKE_OFF_OK = 4;
		/// <summary>
		/// Only QH gets a BROADCAST code (7) besides its ERR and OK replies, so the FJ replies
		/// start at 8.
		/// </summary>
		public const int C2S_IMMORTAL_STONE_QH = 3;
		public const int S2C_IMMORTAL_STONE_QH_ERR = 5;
		public const int S2C_IMMORTAL_STONE_QH_OK = 6;
		public const int S2C_IMMORTAL_STONE_QH_BROADCAST = 7;
		public const int C2S_IMMORTAL_STONE_FJ = 4;
		public const int S2C_IMMORTAL_STONE_FJ_ERR = 8;
		public const int S2C_IMMORTAL_STONE_FJ_OK = 9;
	}
}
