/*
 * Holds the rank-rush events the server sends. TopRankData keeps a list of TopRank records, each
 * with per-rank-type TopRankInfo entries whose reward brackets are TopRankInfoItem rows.
 * TopRankResponser clears and refills the list on each reply. The data singleton asks for a new
 * reply on the daily reset event and whenever the limit-prize manager signals an update. Display
 * text and images come from each info's param strings, read by fixed position.
 */
namespace HotUpdate.Play
{
    using Proto;
    using System.Collections.Generic;
    using HotUpdate.Event;
    using UnityEngine;

    /// <summary>
    /// 冲榜数据
    /// </summary>
    public class TopRankData : DataSingleton<TopRankData>,LimitPrizeHandler
    {

        /// <summary>
        /// Filled in server order by TopRankResponser after Clear; lookups return the first match.
        /// </summary>
        private List<TopRank> topRanks = new List<TopRank>();

        public void AddTopRans(TopRank rank)
        {
            topRanks.Add(rank);
        }

        /// <summary>
        /// Linear search by event id; returns null when absent.
        /// </summary>
        public TopRank GetTopRank(int timeId)
        {
            foreach (var v in topRanks)
            {
                if (v.id == timeId)
                {
                    return v;
                }
            }
            return null;
        }
        /// <summary>
        /// First event in server order, or null when there are none.
        /// </summary>
        public TopRank GetTopFirst()
        {
            if (topRanks.Count == 0)
                return null;

            return topRanks[0];
        }
        /// <summary>
        /// First event whose first info flags main display; null otherwise.
        /// </summary>
        public TopRank GetShowMain()
        {
            foreach (var v in topRanks)
            {
                if (v.IsShowMain())
                {
                    return v;
                }
            }
            return null;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Re-requests the data after each daily reset.
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, GetData, -1);
            // Registers for limit-prize callbacks of the TOPRANK type.
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.TOPRANK,this);
        }
        public override void Clean()
        {
            base.Clean();
            // Drops all events on clean.
            Clear();
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        public void GetData()
        {
            TopRankRequester.Ins.OnExchangeGetData();
        }
        public void Clear()
        {
            topRanks.Clear();
        }

        public void OnLimitPrizeStart(params object[] datas)
        {
            
            
        }
        public void OnLimitPrizeEnd(params object[] datas)
        {
            
            
        }
        /// <summary>
        /// A limit-prize update triggers a fresh request, and the reply replaces the list.
        /// </summary>
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            GetData();
            
            
        }
    }

    /// <summary>
    /// One reward bracket covering ranks rankMin to rankMax inclusive, with minVal and a prize. idx
    /// is its 1-based position in the reply.
    /// </summary>
    public class TopRankInfoItem
    {
        public int idx;
        public int rankMin;
        public int rankMax;
        public long minVal;
        public PrizeProto prizeProto; 
        
    }

    /// <summary>
    /// One rank type within an event. param holds display strings read by position, and ls holds
    /// the brackets in reply order.
    /// </summary>
    public class TopRankInfo
    {
        public int id;
        public int idx;
        public int rankType;
        public int itemId;
        public int ServiceType;
        public List<TopRankInfoItem> ls = new List<TopRankInfoItem>();
        public List<string> param = new List<string>();

        /// <summary>
        /// Finds the bracket by its 1-based idx.
        /// </summary>
        public TopRankInfoItem GetTopRankInfoItemFormLevel(int level)
        {
            foreach (var v in ls)
            {
                if (v.idx == level)
                {
                    return v;   
                }
            }
            return null;
        }

        
        /// <summary>
        /// Returns the first bracket whose inclusive range holds the rank. With brackets 1–1 and
        /// 2–5, rank 3 returns the second bracket and rank 6 returns null.
        /// </summary>
        public TopRankInfoItem GetTopRankInfoItemFormRank(int Rank)
        {
            foreach (var v in ls)
            {
                if (v.rankMin<=Rank&& v.rankMax >= Rank)
                {
                    return v;
                }
            }
            return null;
        }
    }

    public class LimitTopRankInfo
    {
        public int type;
        public long minVal;
        public int idx;
        public RankingBaseInfo info;
    }

    /// <summary>
    /// One event, with start and end times as read from the reply and its infos. Several getters
    /// read only the first info.
    /// </summary>
    public class TopRank
    {
        public int id;
        public int[] counts;
        public long StratTime;
        public long EndTime;
        public int rangeScope;

        public List<TopRankInfo> TopRankinfos = new List<TopRankInfo>();

        /// <summary>
        /// The first info's rankType, or 0 when there are no infos.
        /// </summary>
        public int GetRankType()
        {
            if (TopRankinfos.Count == 0)
                return 0;
            return TopRankinfos[0].rankType;
        }
        public int GetItemId()
        {
            if (TopRankinfos.Count == 0)
                return 0;
            return TopRankinfos[0].itemId;
        }

        public void Clear()
        {
            TopRankinfos.Clear();
        }
        public void AddInfos(TopRankInfo info)
        {
            TopRankinfos.Add(info);
        }
        /// <summary>
        /// The whole param list of the first info, or null when there are no infos.
        /// </summary>
        public List<string> GetBg()
        {
            if (TopRankinfos.Count == 0)
                return null;
            return TopRankinfos[0].param;
        }
        public bool IsShowMain()
        {
            if (TopRankinfos.Count == 0)
                return false;
            // Needs at least six param entries; the event shows on main only when param[5] is set
            // and parses to 1.
            return !string.IsNullOrEmpty(TopRankinfos[0].param[5]) && TopRankinfos[0].param[5].ToInt() == 1;
        }
        public List<TopRankInfo> GetInfos()
        {            
            return TopRankinfos;
        }
        public TopRankInfo GetInfo(int type)
        {
            if (TopRankinfos.Count == 0)
                return null;

            foreach (var v in TopRankinfos)
            {
                if (v.rankType == type)
                {
                    return v;
                }
            }
            return null;
        }
        /// <summary>
        /// This and the getters below pick the first info of the given rankType and return a fixed
        /// param slot: 3 for title, 0 for top background, 1 for bottom background, 4 for
        /// description. They return null when nothing matches.
        /// </summary>
        public string GetTitle(int type)
        {            
            if (TopRankinfos.Count == 0)
                return null;

            foreach (var v in TopRankinfos)
            {
                if (v.rankType == type)
                {
                    return v.param[3];  
                }
            }
            return null;
        }
        public string GetTopBg(int type)
        {
            if (TopRankinfos.Count == 0)
                return null;

            foreach (var v in TopRankinfos)
            {
                if (v.rankType == type)
                {
                    return v.param[0];
                }
            }
            return null;
        }
        public string GetbottonBg(int type)
        {
            if (TopRankinfos.Count == 0)
                return null;

            foreach (var v in TopRankinfos)
            {
                if (v.rankType == type)
                {
                    return v.param[1];
                }
            }
            return null;
        }
        public string GetDescribe(int type)
        {
            if (TopRankinfos.Count == 0)
                return null;

            foreach (var v in TopRankinfos)
            {
                if (v.rankType == type)
                {
                    return v.param[4];
                }
            }
            return null;
        }
    }
}
