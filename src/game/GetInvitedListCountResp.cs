/*
 * Two invitation counts: one for deep-link invites and one for friend invites.
 */
namespace game
{
    public class GetInvitedListCountResp
    {
        public int DeepLinkInvitedCount { get; set; }
        
        public int FriendInvitedCount { get; set; }
    }
}
