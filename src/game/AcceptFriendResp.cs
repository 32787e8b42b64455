/*
 * Result code and message returned after accepting or ignoring a friend request.
 */
namespace game
{
    public class AcceptFriendResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
    }
}
