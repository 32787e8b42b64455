/*
 * Caches one ranking response per rank type: its refresh time, the entry list, and the player's
 * own entry split off from that list.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class RankInfo
    {
        public RankingType type;          // 排行类型
        public long updateTime;           // 最后更新时间
        public int dataCount;             // 实际拉取条数
        public RankingBaseInfo selfRank;  // 玩家自身排名（响应解析）

        // 分页排行列表
        public List<RankingBaseInfo> rankList = new List<RankingBaseInfo>();
    }
}
