/*
 * Holds login and hero codes, with C2S codes 0 to 3 and S2C codes 0 to 9 numbered apart.
 */
namespace HotUpdate.Play
{
	public static class LoginCMD
	{
		public const int MOD_ID = 0;
		public const int C2S_LOGIN = 0;
		public const int S2C_LOGIN_ERR = 0;
		public const int S2C_USER_DATA = 1;
		public const int C2S_CREATE_HERO = 1;
		public const int S2C_CREATE_HERO_ERR = 2;
		public const int C2S_SELECT_HERO = 2;
		public const int S2C_SELECT_HERO_ERR = 3;
		/// <summary>
		/// Login OK and online OK (4 and 5) come after the select-hero error rather than beside the
		/// login request, since S2C values follow declaration order.
		/// </summary>
		public const int S2C_LOGIN_OK = 4;
		public const int S2C_LOGIN_ONLINE_OK = 5;
		public const int C2S_DELETE_HERO = 3;
		public const int S2C_DELETE_HERO_ERR = 6;
		public const int S2C_DELETE_HERO_OK = 7;
		public const int S2C_USER_BAN_OK = 8;
		public const int S2C_BAN_OK = 9;
	}
}
