/*
 * Names the drop module messages: drops and removals, member and silver pick requests with their
 * Ok and Err replies, and pick broadcasts.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 掉落模块的消息编号：请求和回复共用一套，各不相同
    /// </summary>
    public enum DropCmdConst
    {
        Drop = 1,
        Remove = 2,
        MemberPickErr = 3,
        MemberPickOk = 4,
        SilverDrop = 5,
        SilverPickErr = 6,
        SIlverPickOk = 7,
        BroadcastPick = 8,
        MemberPick = 9,
        SilverPick = 10,
    }
}
