/*
 * Reply carrying recommended player profiles, together with a result code and message.
 */
namespace game
{
    public class GetRecommendedFriendsResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
        
        public BFriendInfo[] RecommendedList { get; set; }
    }
}
