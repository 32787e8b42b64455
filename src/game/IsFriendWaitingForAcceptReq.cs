/*
 * Asks whether a friend request between these two players is awaiting acceptance.
 */
namespace game
{
    public class IsFriendWaitingForAcceptReq
    {
        public string PlayFabId { get; set; }

        public string FriendPlayFabId { get; set; }
    }
}
