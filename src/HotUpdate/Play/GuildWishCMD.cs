/*
 * Holds codes for guild wishes, with C2S codes 0 to 7 and S2C codes 0 to 18 in two separate
 * series. Wish, give and thanks each add a BROADCAST code after their ERR and OK replies, so each
 * of those three requests maps to three S2C values.
 */
namespace HotUpdate.Play
{
    public static class GuildWishCMD
	{
		public const int MOD_ID = 0;
		public const int C2S_GUILD_WISH_GET = 0;
		public const int S2C_GUILD_WISH_GET_ERR = 0;
		public const int S2C_GUILD_WISH_GET_OK = 1;
		public const int C2S_GUILD_WISH = 1;
		public const int S2C_GUILD_WISH_ERR = 2;
		public const int S2C_GUILD_WISH_OK = 3;
		public const int S2C_GUILD_WISH_BROADCAST = 4;
		public const int C2S_GUILD_WISH_GIVE = 2;
		public const int S2C_GUILD_WISH_GIVE_ERR = 5;
		public const int S2C_GUILD_WISH_GIVE_OK = 6;
		public const int S2C_GUILD_WISH_GIVE_BROADCAST = 7;
		public const int C2S_GUILD_WISH_PRIZE_GET = 3;
		public const int S2C_GUILD_WISH_PRIZE_GET_ERR = 8;
		public const int S2C_GUILD_WISH_PRIZE_GET_OK = 9;
		public const int C2S_GUILD_WISH_THANKS = 4;
		public const int S2C_GUILD_WISH_THANKS_ERR = 10;
		public const int S2C_GUILD_WISH_THANKS_OK = 11;
		public const int S2C_GUILD_WISH_THANKS_BROADCAST = 12;
		/// <summary>
		/// The list getter and the two record getters, 5 to 7, each take an ERR and OK pair, and
		/// these end the S2C series at 18.
		/// </summary>
		public const int C2S_GUILD_WISH_LIST_GET = 5;
		public const int S2C_GUILD_WISH_LIST_GET_ERR = 13;
		public const int S2C_GUILD_WISH_LIST_GET_OK = 14;
		public const int C2S_GUILD_WISH_RECEIVE_RECORD_GET = 6;
		public const int S2C_GUILD_WISH_RECEIVE_RECORD_GET_ERR = 15;
		public const int S2C_GUILD_WISH_RECEIVE_RECORD_GET_OK = 16;
		public const int C2S_GUILD_WISH_GIVE_RECORD_GET = 7;
		public const int S2C_GUILD_WISH_GIVE_RECORD_GET_ERR = 17;
		public const int S2C_GUILD_WISH_GIVE_RECORD_GET_OK = 18;
	}
}
