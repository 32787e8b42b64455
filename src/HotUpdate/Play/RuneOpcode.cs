namespace HotUpdate.Play
{
    /// <summary>
    /// 符印模块的请求号和回复号（两个方向各自编号；每个请求先回错误再回成功，获取全部只回成功）
    /// </summary>
    public enum RuneOpcode
    {
        getAll = 0,
        upgrade = 1,
        allUpgrade = 2,
        qualityUpgrade = 3,

        getAllOk = 0,
        upgradeErr = 1,
        upgradeOk = 2,
        allUpgradeErr = 3,
        allUpgradeOk = 4,
        qualityUpgradeErr = 5,
        qualityUpgradeOk = 6,
    }
}
