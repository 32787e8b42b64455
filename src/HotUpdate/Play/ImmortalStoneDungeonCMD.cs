/*
 * Holds codes for the immortal stone dungeon, with C2S codes 0 to 3 and S2C codes 0 to 5 counted
 * separately.
 */
namespace HotUpdate.Play
{
    public static class ImmortalStoneDungeonCMD
	{
		public const int MOD_ID = 0;
		public const int C2S_IMMORTAL_STONE_DUNGEON_GET = 0;
		public const int S2C_IMMORTAL_STONE_DUNGEON_GET_OK = 0;
		/// <summary>
		/// Enter has only an ERR reply, so refresh bless takes 2 as both its C2S code and its ERR
		/// code.
		/// </summary>
		public const int C2S_IMMORTAL_STONE_DUNGEON_ENTER = 1;
		public const int S2C_IMMORTAL_STONE_DUNGEON_ENTER_ERR = 1;
		public const int C2S_IMMORTAL_STONE_DUNGEON_REFRESH_BLESS = 2;
		public const int S2C_IMMORTAL_STONE_DUNGEON_REFRESH_BLESS_ERR = 2;
		public const int S2C_IMMORTAL_STONE_DUNGEON_REFRESH_BLESS_OK = 3;
		public const int C2S_IMMORTAL_STONE_DUNGEON_CHOOSE_BLESS = 3;
		public const int S2C_IMMORTAL_STONE_DUNGEON_CHOOSE_BLESS_ERR = 4;
		public const int S2C_IMMORTAL_STONE_DUNGEON_CHOOSE_BLESS_OK = 5;
	}
}
