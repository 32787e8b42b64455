/*
 * Puts rune requests and replies in one enum: getAll answers with getAllOk only, while each
 * upgrade request (single, all, quality) answers with either an Err or an Ok id.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 符印模块的请求号和回复号，取自 RuneCMD
    /// </summary>
    public enum RuneOpcode
    {
        getAll = RuneCMD.C2S_RUNE_GET_ALL,
        upgrade = RuneCMD.C2S_RUNE_UPGRADE,
        allUpgrade = RuneCMD.C2S_RUNE_ALL_UPGRADE,
        qualityUpgrade = RuneCMD.C2S_RUNE_QUALITY_UPGRADE,

        getAllOk = RuneCMD.S2C_RUNE_GET_ALL_OK,
        upgradeErr = RuneCMD.S2C_RUNE_UPGRADE_ERR,
        upgradeOk = RuneCMD.S2C_RUNE_UPGRADE_OK,
        allUpgradeErr = RuneCMD.S2C_RUNE_ALL_UPGRADE_ERR,
        allUpgradeOk = RuneCMD.S2C_RUNE_ALL_UPGRADE_OK,
        qualityUpgradeErr = RuneCMD.S2C_RUNE_QUALITY_UPGRADE_ERR,
        qualityUpgradeOk = RuneCMD.S2C_RUNE_QUALITY_UPGRADE_OK,
    }
}
