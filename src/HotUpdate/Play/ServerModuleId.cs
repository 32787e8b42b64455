namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（天赋），取自各模块的 CMD 表
    /// </summary>
    public enum ServerModuleId
    {
        Talent = TalentCMD.MOD_ID,
    }
}
