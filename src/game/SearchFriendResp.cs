/*
 * Search reply holding the found player's profile, a code and a message; -1 marks a PlayFab error.
 */
namespace game
{
    public class SearchFriendResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
        
        public BFriendInfo Info { get; set; }
    }
}
