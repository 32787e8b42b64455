/*
 * Groups rank ids and error codes as enums nested in a static class, so callers write
 * RankingEnums.EMsgId and RankingEnums.Err.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 排行榜模块的协议号和错误码
    /// </summary>
    public static class RankingEnums
    {
        /// <summary>
        /// 请求（本期、上期、点赞）和回复，取自 RankCMD；被点赞是服务器推送
        /// </summary>
        public enum EMsgId
        {
            DEFAULT_GET = RankCMD.C2S_RANK,
            LAST_GET = RankCMD.C2S_LAST_RANK,
            DEFAULT_LOVE = RankCMD.C2S_RANK_LOVE,

            /// <summary>
            /// A switch on EMsgId cannot list two members of equal value, because C# rejects
            /// duplicate case labels.
            /// </summary>
            DEFAULT_GET_ERR = RankCMD.S2C_RANK_ERR,
            DEFAULT_GET_OK = RankCMD.S2C_RANK_OK,
            LAST_GET_ERR = RankCMD.S2C_LAST_RANK_ERR,
            LAST_GET_OK = RankCMD.S2C_LAST_RANK_OK,
            DEFAULT_LOVE_ERR = RankCMD.S2C_RANK_LOVE_ERR,
            DEFAULT_LOVE_OK = RankCMD.S2C_RANK_LOVE_OK,
            DEFAULT_LOVE_ME_OK = RankCMD.S2C_RANK_LOVE_BROADCAST,
        }

        /// <summary>
        /// 错误回复带的错误码
        /// </summary>
        public enum Err
        {
            /// <summary>
            /// Err starts at 1, so a default Err value of 0 matches no member.
            /// </summary>
            SERVER_TYPE = 1,
            RANK_TYPE = 2,
            PAGE = 3,
            PER_PAGE_NUM = 4,
            DATA_ERR = 5,
        }
    }
}
