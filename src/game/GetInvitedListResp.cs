/*
 * Reply listing invitation entries as strings, together with a result code and message.
 */
namespace game
{
    public class GetInvitedListResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
        
        public string[] Friends { get; set; }
    }
}
