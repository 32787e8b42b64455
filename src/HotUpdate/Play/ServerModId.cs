namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（宠物、广告），有 CMD 表的取自 CMD 表
    /// </summary>
    public enum ServerModId
    {
        /// <summary>
        /// 宠物没有 CMD 表；取一个其他模块都不用的模块号
        /// </summary>
        Pet = 32,
        AdvertisementInfo = AdvertisementCMD.MOD_ID,
    }
}
