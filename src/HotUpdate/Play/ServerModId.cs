namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（宠物、广告），取自 CMD 表
    /// </summary>
    public enum ServerModId
    {
        Pet = PetCMD.MOD_ID,
        AdvertisementInfo = AdvertisementCMD.MOD_ID,
    }
}
