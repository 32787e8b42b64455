/*
 * Result code and message returned for an add-friend request.
 */
namespace game
{
    public class AddFriendResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
    }
}
