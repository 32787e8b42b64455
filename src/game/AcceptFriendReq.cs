/*
 * Request to accept or ignore another player's pending friend request, with both players
 * identified by PlayFab ids.
 */
namespace game
{
    public class AcceptFriendReq
    {
        // 详见 FriendHelper.Accept_Type_Accept，FriendHelper.Accept_Type_Ignore
        public int Status { get; set; }
        
        public string PlayFabId { get; set; }

        public string FriendPlayFabId { get; set; }
    }
}
