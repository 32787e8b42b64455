/*
 * Holds one row of the add-friend list. Type says whether the row is a title bar or a player row,
 * and FriendInfo holds the player, with null for title bars. Two comparisons decide whether rows
 * match.
 */
using cfg;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace game
{
    public class FriendAddItemData
    {
        public int Type;
        public BFriendInfo FriendInfo;
        public int Extra;

        /// <summary>
        /// 是否相等，只判断PlayFabId 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool EqualsPlayFabId(FriendAddItemData data)
        {
            // Reference equality is checked first, so two rows whose FriendInfo is null, such as
            // title bars, count as the same player; data must not be null.
            if (this.FriendInfo == data.FriendInfo)
            {
                return true;
            }
            if (this.FriendInfo != null && data.FriendInfo != null &&
                this.FriendInfo.PlayFabId == data.FriendInfo.PlayFabId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否相等
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Equals(FriendAddItemData data)
        {
            // Full comparison: Type and Extra must match, then level, avatar URL, display name and
            // PlayFabId, unless both rows share the same FriendInfo object.
            if (this.Type != data.Type || this.Extra != data.Extra)
            {
                return false;
            }
            if (this.FriendInfo == data.FriendInfo)
            {
                return true;
            }
            if (this.FriendInfo != null && data.FriendInfo != null &&
                this.FriendInfo.Level == data.FriendInfo.Level && 
                this.FriendInfo.AvatarUrl == data.FriendInfo.AvatarUrl &&
                this.FriendInfo.DisplayName == data.FriendInfo.DisplayName &&
                this.FriendInfo.PlayFabId == data.FriendInfo.PlayFabId)
            {
                return true;
            }
            return false;
        }
    }
}
