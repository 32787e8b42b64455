/*
 * Answer to the waiting check, where -1 equals Code_IsFriendWaitingForAccept_Wrong.
 */
namespace game
{
    public class IsFriendWaitingForAcceptResp
    {
        // 详见 FriendHelper.Code_OK 常量
        public int Code { get; set; }
        
        public string Msg { get; set; }
    }
}
