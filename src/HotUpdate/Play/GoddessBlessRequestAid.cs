/*
 * Names the two goddess bless requests: fetch all and open.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 女神祝福模块请求的消息编号
    /// </summary>
    public enum GoddessBlessRequestAid
    {
        GetAll = 1,
        Open = 2,
    }
}
