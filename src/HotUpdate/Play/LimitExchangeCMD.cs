/*
 * Holds limit exchange codes. Info get has only an OK reply (S2C 0), while exchange and refresh
 * take the ERR and OK pairs 1–2 and 3–4.
 */
namespace HotUpdate.Play
{
    public static class LimitExchangeCMD
	{
		public const int MOD_ID = 0;
		public const int C2S_LIMIT_EXCHANGE_INFO_GET = 0;
		public const int S2C_LIMIT_EXCHANGE_INFO_GET_OK = 0;
		public const int C2S_LIMIT_EXCHANGE = 1;
		public const int S2C_LIMIT_EXCHANGE_ERR = 1;
		public const int S2C_LIMIT_EXCHANGE_OK = 2;
		public const int C2S_LIMIT_EXCHANGE_REFRESH = 2;
		public const int S2C_LIMIT_EXCHANGE_REFRESH_ERR = 3;
		public const int S2C_LIMIT_EXCHANGE_REFRESH_OK = 4;
	}
}
