/*
 * Holds codes for the guild train room under module id 79. C2S codes run 0 to 2 and S2C codes run
 * 0 to 7, counted separately.
 */
namespace HotUpdate.Play
{
    public static class GuildTrainRoomCMD
	{
		public const int MOD_ID = 79;
		public const int C2S_GUILD_TRAIN_ROOM_MEMBERS_HURT_GET = 0;
		public const int S2C_GUILD_TRAIN_ROOM_MEMBERS_HURT_GET_ERR = 0;
		public const int S2C_GUILD_TRAIN_ROOM_MEMBERS_HURT_GET_OK = 1;
		/// <summary>
		/// Scene enter has only an ERR reply, and 3 and 4 follow it without a request of their own.
		/// </summary>
		public const int C2S_GUILD_TRAIN_ROOM_SCENE_ENTER = 1;
		public const int S2C_GUILD_TRAIN_ROOM_SCENE_ENTER_ERR = 2;
		public const int S2C_GUILD_TRAIN_ROOM_SCENE_END = 3;
		public const int S2C_GUILD_TRAIN_ROOM_HURT_UPDATE = 4;
		public const int C2S_GUILD_TRAIN_ROOM_SECTION_PRIZE_GET = 2;
		public const int S2C_GUILD_TRAIN_ROOM_SECTION_PRIZE_GET_ERR = 5;
		public const int S2C_GUILD_TRAIN_ROOM_SECTION_PRIZE_GET_OK = 6;
		public const int S2C_GUILD_TRAIN_ROOM_ADVERTISEMENT_UPDATE = 7;
	}
}
