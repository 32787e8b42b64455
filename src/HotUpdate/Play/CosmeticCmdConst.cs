/*
 * Gives the cosmetic module's request and reply ids names covering fetching all cosmetics,
 * upgrading, wearing and collecting.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Cosmetic message ids (CosmeticCMD) under the names CosmeticRequester and CosmeticResponser
    /// use.
    /// </summary>
    public static class CosmeticCmdConst
    {
        public const int GetInfo = CosmeticCMD.C2S_COSMETIC_GET_ALL;
        /// <summary>
        /// Get is the server's reply to GetInfo, not a request; each name ending in Err or Ok is a
        /// reply to the request just above it.
        /// </summary>
        public const int Get = CosmeticCMD.S2C_COSMETIC_GET_ALL_OK;
        public const int UpdateCosmetic = CosmeticCMD.C2S_COSMETIC_UPGRADE;
        public const int UpdateErr = CosmeticCMD.S2C_COSMETIC_UPGRADE_ERR;
        public const int UpdateOk = CosmeticCMD.S2C_COSMETIC_UPGRADE_OK;
        public const int DressUp = CosmeticCMD.C2S_COSMETIC_USE;
        public const int DressUpErr = CosmeticCMD.S2C_COSMETIC_USE_ERR;
        public const int DressUpOk = CosmeticCMD.S2C_COSMETIC_USE_OK;
        public const int Collect = CosmeticCMD.C2S_COSMETIC_COLLECT;
        public const int CollectErr = CosmeticCMD.S2C_COSMETIC_COLLECT_ERR;
        public const int CollectOk = CosmeticCMD.S2C_COSMETIC_COLLECT_OK;
    }
}
