namespace game
{
    public class SearchFriendReq
    {
        /// <summary>
        /// 要查找的 playFabId
        /// </summary>
        public string PlayFabId { get; set; }
    }
}
