/*
 * Client-side store for ranking data and for the daily dungeon-layer rewards shown beside it.
 * GetCurrentRank and GetLastRank return a cached RankInfo only while it is younger than
 * updateInterval seconds. Otherwise they send a request and return null, and RankingResponser
 * later fills the dictionary and raises an event. Initialize builds the reward list from
 * DungeonData, subscribes to the daily-reset and prize events, and sets up the red-dot nodes.
 * Clean detaches the handlers and empties the caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary> 排行榜数据 </summary>
    public class RankingData : DataSingleton<RankingData>
    {
        /// <summary>
        /// Holds the entries of the latest response of either kind, with the player's own row
        /// removed. RankingResponser clears and refills it on every response, and the like handler
        /// searches it by rank.
        /// </summary>
        public List<RankingBaseInfo> RankingList { get; set; } = new List<RankingBaseInfo>();

        /// <summary>
        /// Reward rows for a window of dungeon layers, built by InfoRewardInfo and Refreshlist and
        /// reached only by index.
        /// </summary>
        private List<RankingRewardInfo> RewardList { get; set; } = new List<RankingRewardInfo>();

        /// <summary>
        /// Multiplied by 1000 and compared with ServerTime.Ins.Time differences, so 3 gives a 3000
        /// ms freshness window.
        /// </summary>
        public int updateInterval = 3;    //拉取同类型排行的最小间隔: 3s
        
        public DateTime OpenDate { get; private set; }

        public int RefreshInterval { get; private set; }

        /// <summary>
        /// 当前 排行类型 与排行榜数据的字典
        /// Key      -     排行类型
        /// Value    -     排行描述数据
        /// </summary>
        public Dictionary<RankingType, RankInfo> CurrentRankDict { get; set; } = new Dictionary<RankingType, RankInfo>();

        /// <summary>
        /// Same layout as CurrentRankDict, but filled from LAST_GET_OK responses for the previous
        /// round.
        /// </summary>
        public Dictionary<RankingType, RankInfo> LastRankDict { get; set; } = new Dictionary<RankingType, RankInfo>();

        /// <summary> 当前所在排行榜信息，可选择为空 </summary>
        public RankingBaseInfo CurRankingInfo;

        /// <summary>
        /// Fills the reward list before subscribing, so OnDungenPrizeGetOk finds rows when the
        /// prize event arrives.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InfoRewardInfo();
            Register();
            RegisterHD();
        }

        private void Register()
        {
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero,Refresh);
            EventModule.Ins.WatchEvent(EventId.MainDungeon_Daily_Prize_Get_Ok,OnDungenPrizeGetOk);
        }

        private void UnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero,Refresh);
            EventModule.Ins.RemoveEvent(EventId.MainDungeon_Daily_Prize_Get_Ok,OnDungenPrizeGetOk);
        }

        /// <summary>
        /// Emptying both dictionaries makes the next GetCurrentRank or GetLastRank call find no
        /// cache and send a new request.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            Clear();
            UnRegister();
            CurrentRankDict.Clear();
            LastRankDict.Clear();
        }

        /// <summary>
        /// Resets only the shared list and the own-entry pointer; the per-type caches stay.
        /// </summary>
        public void Clear()
        {
            RankingList.Clear();
            CurRankingInfo = null;
        }

        /// <summary> 尝试获取本服排行榜数据 </summary>
        public RankInfo GetCurrentRank(RankingType type)
        {
            // A missing or stale entry sends a page-1 request (100 rows by default) and returns
            // null, so the caller must wait for OnCurrentRankGetOk. Example: updateTime 10000 and
            // now 12500 give 2500 ≤ 3000, and the cache is returned; at now 13001 a request is
            // sent instead.
            if (CurrentRankDict.TryGetValue(type, out var info))
            {
                if (ServerTime.Ins.Time - info.updateTime > updateInterval * 1000)
                {
                    RankingRequester.Ins.GetTypeRank(type, 1);
                }
                else
                {
                    return info;
                }
            }
            else
            {
               RankingRequester.Ins.GetTypeRank(type, 1);
            }
            return null;
        }

        /// <summary> 尝试获取上届排行榜数据 </summary>
        public RankInfo GetLastRank(RankingType type)
        {
            // Same freshness rule, but the request sets isLast, so the previous-round list is
            // fetched and OnLastRankGetOk follows.
            if (LastRankDict.TryGetValue(type, out var info))
            {
                if (ServerTime.Ins.Time - info.updateTime > updateInterval * 1000)
                {
                    RankingRequester.Ins.GetTypeRank(type, 1, 100, true);
                }
                else
                {
                    return info;
                }
            }
            else
            {
                RankingRequester.Ins.GetTypeRank(type, 1, 100, true);
            }
            return null;
        }
        
        /// <summary>
        /// Runs on the daily reset: refetches main-dungeon data and zeroes LoveNum, which makes
        /// CheckHD report likes as available again.
        /// </summary>
        public void Refresh()
        {
            DungeonRequester.Ins.MainDungeonGetData();
            GlobalModule.LoveNum = 0;
        } 

        /// <summary>
        /// Builds RankDailyRewardMaxShowCount layers starting at LastDayLayer and skips layer 0.
        /// Example: LastDayLayer 5, count 3 and gold bound 10 give layers 5, 6 and 7 worth 50, 60
        /// and 70. LastDayLayer 0 gives only layers 1 and 2. This method appends without clearing.
        /// </summary>
        private void InfoRewardInfo()
        {
            var sunDryDb = RoleUtils.SundryDb;
            RefreshInterval = sunDryDb.RankRefreshInterval;
            var begin = ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer != 0 ? ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer : 0;
            for (int i = begin; i < sunDryDb.RankDailyRewardMaxShowCount + begin; i++)
            {
                if (i != 0)
                {
                    RewardList.Add(new RankingRewardInfo()
                    {
                        layer = i,
                        RewardItemId = 1,
                        RewardCount = i * sunDryDb.MAIN_DUNGEON_PRIZE_gold_bound

                    });
                }
                    
            }
        }
        /// <summary>
        /// Shows row 0, the row built from LastDayLayer, in the prize popup.
        /// </summary>
        private void OnDungenPrizeGetOk()
        {
            List<CommonItemData> items = new List<CommonItemData>();
            var curReward = GetRewardInfoByIndex(0);
            items.Add(new CommonItemData(curReward.RewardItemId, curReward.RewardCount));
            TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("昨日最高关卡奖励"), items);
        }
        //排名前几及其奖励的刷新
        public void Refreshlist()
        {
            var sunDryDb = RoleUtils.SundryDb;
            // Clearing first keeps repeated calls from appending a second copy of the window.
            RewardList.Clear();
            var begin = ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer != 0 ? ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer : 0;
            for (int i = begin; i < sunDryDb.RankDailyRewardMaxShowCount + begin; i++)
            {
                if (i != 0)
                {
                    RewardList.Add(new RankingRewardInfo()
                    {
                        layer = i,
                        RewardItemId = 1,
                        RewardCount = i * sunDryDb.MAIN_DUNGEON_PRIZE_gold_bound

                    });
                }
            }
        }
        public void SetOpenDate(long t)
        {
            OpenDate = TimeUtil.GetDateMs(t);
        }
        private void RegisterHD()
        {
            // Adds Ring_RANK under the ring system node, then two children: a like node checked by
            // CheckHD and a day-prize node checked by DayPrizeStatus. Each child is tied to the
            // events that can change its result.
            var node = HDManager.Ins.AddNode(HDManager.GetHDID((int)OpenSystemId.Ring), HDManager.GetHDID((int)LittleOpenSystemId.Ring_RANK));
            node = HDManager.Ins.AddNode(HDManager.GetHDID((int)LittleOpenSystemId.Ring_RANK), HDManager.GetHDID((int)LittleOpenSystemId.Ring_RANK, 3), () => CheckHD());
            node.RegisterEvent(EventId.OnLoveOk);
            node.RegisterEvent(EventId.Global_Get_Data);
            node.FreshState();
            var node1 = HDManager.Ins.AddNode(HDManager.GetHDID((int)LittleOpenSystemId.Ring_RANK), HDManager.GetHDID((int)LittleOpenSystemId.Ring_RANK_DAY_PRIZE), () => DayPrizeStatus());
            node1.RegisterEvent(EventId.MainDungeon_Daily_Prize_Get_Ok);
            node1.RegisterEvent(EventId.Dungeon_MainLayer_Ok);
            // 初始化红点状态
            node1.FreshState();
        }
 
        
        // 排行榜点赞红点检查
        private bool CheckHD()
        {
            // Example: loveDailyCount 5 and LoveNum 3 give 2, so the check is true; after five
            // likes it gives 0 until Refresh zeroes LoveNum.
            var db = RoleUtils.SundryDb;
            // 计算：每日点赞上限 - 已点赞次数 ＞ 0 时显示红点
            return db.loveDailyCount - GlobalModule.LoveNum > 0;
        }
        /// <summary> 红点检测 </summary>
        public bool DayPrizeStatus()
        {
            // True only when the day-prize system is open, a layer was reached the previous day,
            // and that prize is not yet taken.
            if (!SystemOpener.Ins.IsOpened((int)OpenSystemId.Ring_RANK_DAY_PRIZE)) return false;
            var dungeonData = ManagedSingleton<DungeonData>.Ins;
            return dungeonData.MainDungeon.LastDayLayer > 0 && !dungeonData.MainDungeon.LastDayPrizeStatus;
        }
        
        /// <summary>
        /// Returns list positions, not item ids; three rows give [0, 1, 2].
        /// </summary>
        public List<int> GetAllRewardId()
        {
            var idList = new List<int>();
            for (int i = 0; i < RewardList.Count; i++)
            {
                idList.Add(i);
            }
            return idList;
        }  

        /// <summary>
        /// Returns 0 when no row's layer equals the current layer, the same value as a match on the
        /// first row.
        /// </summary>
        public int GetCurRewardIndex()
        {
            for (int i = 0; i < RewardList.Count; i++)
            {
                if(RewardList[i].layer == ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer)
                    return i;
            }
            return 0;
        }
        
        public RankingRewardInfo GetRewardInfoByIndex(int index)
        {
            // Any index on an empty list, or outside the list, gives null instead of throwing.
            if (index < 0 || index >= RewardList.Count) return null;
            return RewardList[index];
        }
    }
}
