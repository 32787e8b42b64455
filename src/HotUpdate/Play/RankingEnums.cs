namespace HotUpdate.Play
{
    /// <summary>
    /// 排行榜模块的协议号和错误码
    /// </summary>
    public static class RankingEnums
    {
        /// <summary>
        /// 请求（本期、上期、点赞）和回复各自编号：每个请求先回错误再回成功，被点赞是服务器推送
        /// </summary>
        public enum EMsgId
        {
            DEFAULT_GET = 0,
            LAST_GET = 1,
            DEFAULT_LOVE = 2,

            DEFAULT_GET_ERR = 0,
            DEFAULT_GET_OK = 1,
            LAST_GET_ERR = 2,
            LAST_GET_OK = 3,
            DEFAULT_LOVE_ERR = 4,
            DEFAULT_LOVE_OK = 5,
            DEFAULT_LOVE_ME_OK = 6,
        }

        /// <summary>
        /// 错误回复带的错误码
        /// </summary>
        public enum Err
        {
            SERVER_TYPE = 1,
            RANK_TYPE = 2,
            PAGE = 3,
            PER_PAGE_NUM = 4,
            DATA_ERR = 5,
        }
    }
}
