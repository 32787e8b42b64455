/*
 * Home page reply holding a result code, a message, friend entries as strings and recommended
 * player profiles.
 */
namespace game
{
    public class GetHomePageResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
        
        public string[] Friends { get; set; }

        public BFriendInfo[] RecommendedList { get; set; }
    }
}
