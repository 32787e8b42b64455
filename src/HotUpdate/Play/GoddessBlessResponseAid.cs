/*
 * Names the replies for full info, open error, open success, and close at end time.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 女神祝福模块服务器回复的消息编号
    /// </summary>
    public enum GoddessBlessResponseAid
    {
        GetAll = 1,
        OpenErr = 2,
        OpenOk = 3,
        EndTimeCloseOk = 4,
    }
}
