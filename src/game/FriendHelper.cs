/*
 * Shared constants for the friend feature. They cover row kinds for the add-friend list, result
 * codes placed in the Code field of friend responses, and the accept or ignore values for
 * AcceptFriendReq.Status. A string key for recommended-list data is also defined here. The only
 * method replaces null text fields in a BFriendInfo.
 */
namespace game
{
    public class FriendHelper
    {
        /// <summary>
        /// Title-bar and entry row kinds for the invited and recommended sections of the add-friend
        /// list.
        /// </summary>
        public const int Friend_Add_Item_Type_Invited_TitleBar = 1;
        public const int Friend_Add_Item_Type_Invited_Item = 2;
        public const int Friend_Add_Item_Type_Recommended_TitleBar = 3;
        public const int Friend_Add_Item_Type_Recommended_Item = 4;
        
        // 通用
        public const int Code_OK                                     = 1;
        /// <summary>
        /// Numbers repeat across operations: -1 can mean a search error, the sender's own friend
        /// limit or a wrong waiting check. A code therefore has to be read against the request that
        /// produced it.
        /// </summary>
        public const int Code_Encounter_Fatal_Error                  = -1000;
        
        // 通用：搜索好友发生 PlayFab 错误
        public const int Code_SearchFriend_PlayFab_Error             = -1;

        // 通用：接受好友途中我的好友列表操作发生 PlayFab 错误
        public const int Code_AcceptFriend_IAddFriend_Failed_PlayFabError = -4;
        // 通用：接受好友途中对方的好友列表操作发生 PlayFab 错误
        // 需要将上面的错误情况回退
        public const int Code_AcceptFriend_FriendAddMe_Failed_PlayFabError  = -5;
        
        // 通用：忽略好友
        public const int Code_AcceptFriend_Ignore_OK = 2;

        // 通用：添加好友OK
        public const int Code_AddFriend_AddFriendDirectly_OK = 1;
        /// <summary>
        /// Both add outcomes count as success. Code 1 is the same value as Code_OK, and code 2
        /// marks a friend who was already added.
        /// </summary>
        public const int Code_AddFriend_HaveAddedBefore_OK = 2;
        
        // 通用：我的好友达到上线
        public const int Code_AddFriend_IHaveNoLimit = -1;
        // 通用：对方好友达到上限
        public const int Code_AddFriend_FriendHaveNoLimit = -2;

        // 通用：获取好友列表时发生 PlayFab 错误
        public const int Code_AddFriend_GetFriendList_Failed_PlayFabError = -3;
        // 通用：我的好友列表操作发生 PlayFab 错误
        public const int Code_AddFriend_IAddFriend_Failed_PlayFabError = -4;
        // 通用：对方的好友列表操作发生 PlayFab 错误
        // 需要将上面的错误情况回退
        public const int Code_AddFriend_FriendAddMe_Failed_PlayFabError  = -5;
                
        // 通用：好友请求错误
        public const int Code_IsFriendWaitingForAccept_Wrong = -1;
        
        /// <summary>
        /// Values for AcceptFriendReq.Status.
        /// </summary>
        public const int Accept_Type_Accept = 1;
        public const int Accept_Type_Ignore = 2;

        public const string FriendRecommendedListDataKey = "FRLDK";
        
        
        /// <summary>
        /// A null info is left unchanged. A null AvatarUrl or DisplayName becomes an empty string,
        /// while PlayFabId and Level are not touched.
        /// </summary>
        public static void FixBFriendInfoData(BFriendInfo info)
        {
            if (info == null)
            {
                return;
            }

            if (info.AvatarUrl == null)
            {
                info.AvatarUrl = "";
            }
            
            if (info.DisplayName == null)
            {
                info.DisplayName = "";
            }
        }
    }
}
