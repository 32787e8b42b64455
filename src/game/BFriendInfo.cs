/*
 * Player profile shown in friend lists: id, display name, avatar address and level.
 */
namespace game
{
    public class BFriendInfo
    {
        public string PlayFabId { get; set; }
        
        public string DisplayName { get; set; }
        
        /// <summary>
        /// FriendHelper.FixBFriendInfoData turns a null value here into an empty string.
        /// </summary>
        public string AvatarUrl { get; set; }
        
        public int Level { get; set; }
    }
}
