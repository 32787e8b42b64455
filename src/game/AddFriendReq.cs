/*
 * Add-friend request carrying the sender's own profile, the sender's current friend count and the
 * target player's id.
 */
namespace game
{
    public class AddFriendReq
    {
        public BFriendInfo MySelf { get; set; }

        public int MyFriendCount { get; set; }
        
        /// <summary>
        /// 对方玩家 id
        /// </summary>
        public string FriendPlayFabId { get; set; }
    }
}
