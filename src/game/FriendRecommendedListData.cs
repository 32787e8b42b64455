/*
 * Holds recommended friend rows of type FriendAddItemData together with the time at which that
 * list expires.
 */
using System;
using System.Collections.Generic;

namespace game
{
    /// <summary>
    /// 智能推荐的好友列表
    /// </summary>
    public class FriendRecommendedListData
    {
        /// <summary>
        /// 到期时间
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// There is no initializer, so this stays null until it is assigned.
        /// </summary>
        public List<FriendAddItemData> RecommendedList { get; set; }
    }
}
