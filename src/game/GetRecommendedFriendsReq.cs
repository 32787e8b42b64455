namespace game
{
    public class GetRecommendedFriendsReq
    {
        /// <summary>
        /// 玩家 PlayFabId
        /// </summary>
        public string PlayFabId { get; set; }

        /// <summary>
        /// 页码，从 0 开始
        /// </summary>
        public int PageNo { get; set; }
    }
}
