/*
 * Wraps the rank module id in a nested enum, so callers write SocketModEnums.EMod.ERank.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 服务器模块号（排行榜），取自 RankCMD
    /// </summary>
    public static class SocketModEnums
    {
        public enum EMod
        {
            ERank = RankCMD.MOD_ID,
        }
    }
}
