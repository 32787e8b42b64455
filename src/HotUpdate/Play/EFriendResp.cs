/*
 * Names the friend module's replies for fetch, remove, add and reply, search, recommend and
 * block-list results, along with online and offline notices.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 好友模块（EModId.Friend）服务器回复的消息编号
    /// </summary>
    public enum EFriendResp
    {
        Get_Ok = 1,
        Remove_Err = 2,
        Remove_Ok = 3,
        Add_Err = 4,
        Add_Req = 5,
        AddReply_Err = 6,
        AddReplied = 7,
        Add_Ok = 8,
        Search_Err = 9,
        Search_Ok = 10,
        Recommend_Ok = 11,
        BlackList_Err = 12,
        BlackList_Ok = 13,
        Online = 14,
        Offline = 15,
    }
}
