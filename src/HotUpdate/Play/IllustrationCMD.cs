/*
 * Holds illustration codes under module id 49. Get-all has only an OK reply, and upgrade replies
 * with S2C 1 or 2.
 */
namespace HotUpdate.Play
{
    public static class IllustrationCMD
	{
		public const int MOD_ID = 49;
		public const int C2S_ILLUSTRATION_GET_ALL = 0;
		public const int S2C_ILLUSTRATION_GET_ALL_OK = 0;
		public const int C2S_ILLUSTRATION_UPGRADE = 1;
		public const int S2C_ILLUSTRATION_UPGRADE_ERR = 1;
		public const int S2C_ILLUSTRATION_LEVEL_UPGRADE_OK = 2;
	}
}
