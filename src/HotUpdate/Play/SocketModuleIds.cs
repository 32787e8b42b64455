namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（任务），取自各模块的 CMD 表
    /// </summary>
    public enum SocketModuleIds
    {
        TASK = TaskCMD.MOD_ID,
    }
}
