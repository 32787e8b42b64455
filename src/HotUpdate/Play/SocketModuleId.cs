namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（活跃度/战令），取自各模块的 CMD 表
    /// </summary>
    public enum SocketModuleId
    {
        LivenessModule = LivenessCMD.MOD_ID,
    }
}
