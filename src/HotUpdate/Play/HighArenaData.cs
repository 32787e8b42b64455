/*
 * Holds the client-side 3v3 arena state that server responses fill in and UI code reads. The state
 * covers both team rosters, end-of-dungeon battle records, the season window, section and
 * win-count progress, and which awards have been claimed. Award lists are read from the DB tables,
 * filtered by the current season, cached, and cleared on season end. Team lookups find the local
 * hero by HeroId.Id to decide which list is "mine". InitHD builds the HD node tree under id 149,
 * and those nodes re-run CheckHD, CheckHD1 or CheckHD2 when the registered events fire.
 */
using HotUpdate.Event;
using HotUpdate.Socket;
using LitJson;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AOT;

#pragma warning disable 660, 661

namespace HotUpdate.Play
{
    public class Arena3V3Data : DataSingleton<Arena3V3Data>
    {
        public bool IsFightSceneQuit { get; set; }
        public override void Initialize()
        {
            base.Initialize();
            // Each daily reset re-requests arena data through RefreshToDay. Clean removes this
            // watcher, so Initialize and Clean must be called in pairs.
            Event.EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, RefreshToDay);
        }

        public override void Clean()
        {
            base.Clean();
            // Resets per-player session state. SeasonTimeInfo, the award status lists, the
            // recommend list and the cached award tables are not touched here.
            IsFightSceneQuit = false;
            MyRankData = null;
            recordDataList = null;
            playerDataListA = null;
            playerDataListB = null;
            enemyID = null;
            enemyPetList = null;
            mySectionData = null;

            FightCount = 0;
            MaxSectionId = 0;
            MaxStar = 0;
            MaxWinPoint = 0;
            Event.EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, RefreshToDay);

        }

        #region 数据
        public Arena3V3RankData MyRankData;
        public Arena3V3SeasonTimeInfo SeasonTimeInfo;
        public List<Arena3V3RecordData> recordDataList;
        public List<Arena3V3PlayerData> playerDataListA;
        public List<Arena3V3PlayerData> playerDataListB;
        public HeroId enemyID;
        public List<Arena3V3PetInfo> enemyPetList;
        public Arena3V3SectionData mySectionData;
        //完成副本的次数，老系统中是叫记录胜利次数
        public int FightCount;
        public float FightRate;
        public int AllFightCount;
        /// <summary>
        /// The highest section reached. Section awards whose sectionId is at or below this value
        /// count as reachable.
        /// </summary>
        public int MaxSectionId;
        public int MaxStar;
        public int MaxWinPoint;
        /// <summary>
        /// Indexed by an award's idx in CheckHD1 and the sort. IsFightAwardCanGet indexes it by
        /// position in the filtered award list instead.
        /// </summary>
        public List<bool> fightAwardStatus = new List<bool>();
        public List<bool> sectionAwardStatus = new List<bool>();
        public List<HighRecommend> RecommendList = new List<HighRecommend>();
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        public const int Max_Sub_Section = 3;
        /// <summary>
        /// Holds the guids of players already added to the battle scene. It is created lazily and
        /// reset by ReSetBattle.
        /// </summary>
        private List<long> battleSceneGuids = null;
        public List<long> guids = new List<long>();
        #endregion

        #region 逻辑
        private List<Arena3V3SectionAwardDB> sectionAwards;
        private List<Arena3V3FightAwardDB> fightAwards;
        public int RevivedCount;
        public bool isMatch;
        public bool isWin;
        public int resultType;
        public bool isJinJi;
        public int oldrank;
        public int nowrank;
        public int oldpoint;
        public long DungeonStartTime;
        public long DungeonEndTime;
        public long ExtraTimeEnd;
        /// <summary>
        /// 结算需要的数据
        /// </summary>
        public List<Arena3V3BattleRecordData> recordListA;
        public List<Arena3V3BattleRecordData> recordListB;
        public int oldBless;
        public int oldSectionId;
        private Dictionary<int, string> sectionNameDic;
        /// <summary>
        /// Returns the record list that holds the local hero: A if the hero's Id is found in
        /// recordListA, otherwise B. Empty or missing lists are only logged, and execution goes on.
        /// </summary>
        public List<Arena3V3BattleRecordData> GetDungeonEndLeft()
        {
            if ((recordListA == null) || (recordListA.Count == 0))
            {
                LogUtil.LogError("后端在副本结束时未下发数据");
            }
            if ((recordListB == null) || (recordListB.Count == 0))
            {
                LogUtil.LogError("后端在副本结束时未下发数据");
            }

            HeroId myId = GlobalModule.SelfData.HeroId;
            foreach (var item in recordListA)
            {
                if (item.heroID.Id == myId.Id)
                {
                    return recordListA;
                }
            }
            return recordListB;
        }

        /// <summary>
        /// If the local hero's Id is in recordListB, this returns recordListA. Otherwise it returns
        /// recordListB.
        /// </summary>
        public List<Arena3V3BattleRecordData> GetDungeonEndRight()
        {
            if ((recordListA == null) || (recordListA.Count == 0))
            {
                LogUtil.LogError("后端在副本结束时未下发数据");
            }
            if ((recordListB == null) || (recordListB.Count == 0))
            {
                LogUtil.LogError("后端在副本结束时未下发数据");
            }

            HeroId myId = GlobalModule.SelfData.HeroId;
            foreach (var item in recordListB)
            {
                if (item.heroID.Id == myId.Id)
                {
                    return recordListA;
                }
            }

            return recordListB;
        }
        public void ReSetBattle() //清空战斗记录
        {
            // Swaps in a new empty list, so AddBattleScenePlayer starts deduplicating from
            // scratch.
            battleSceneGuids = new List<long>();
        }
        /// <summary>
        /// 根据服务器返回的赛季用来判断信息
        /// </summary>
        /// <returns></returns>
        public List<Arena3V3SectionAwardDB> GetSectionAwards()
        {
            if (SeasonTimeInfo == null)
            {
                return null;
            }

            if (sectionAwards == null)
            {
                var sectionAwardList = DB.GetAll<Arena3V3SectionAwardDB>();
                sectionAwards = new List<Arena3V3SectionAwardDB>();
                // The upper bound of the element fetched at Count - 1 caps the season. For
                // example, with a cap of 5 and season 7, currGrade becomes 5.
                int maxGrade = sectionAwardList[sectionAwardList.Count - 1].sectionArray[1];
                int currGrade = SeasonTimeInfo.season;
                if (currGrade >= maxGrade)
                {
                    currGrade = maxGrade;
                }

                foreach (var item in sectionAwardList.Values)
                {
                    // Keeps rows whose inclusive [sectionArray[0], sectionArray[1]] range contains
                    // currGrade. With currGrade 5, a row with range 3 to 6 is kept and one with 1
                    // to 2 is not.
                    if (currGrade >= item.sectionArray[0] && currGrade <= item.sectionArray[1])
                    {
                        sectionAwards.Add(item);
                    }
                }
            }
            return sectionAwards;
        }

        public List<Arena3V3SectionAwardDB> GetSectionAwardsToShowRank()
        {
            // Sorts a copy, so the cached list keeps its order. Needs SeasonTimeInfo to be set,
            // since the constructor gets the result of GetSectionAwards.
            var list = new List<Arena3V3SectionAwardDB>(GetSectionAwards());
            list.Sort(Arena3V3SectionAwardDBSort);
            return list;
        }

        /// <summary>
        /// Claimed awards sort after unclaimed ones. Unclaimed awards that are reachable (sectionId
        /// &lt;= MaxSectionId) come first. Ties fall back to ascending idx. Example with
        /// MaxSectionId 4: unclaimed section 3, then unclaimed section 6, then claimed ones.
        /// </summary>
        public int Arena3V3SectionAwardDBSort(Arena3V3SectionAwardDB a, Arena3V3SectionAwardDB b)
        {
            // Every status lookup assumes sectionAwardStatus has an entry for each award's idx.
            if (sectionAwardStatus[a.idx] && !sectionAwardStatus[b.idx])
                return 1;
            if (!sectionAwardStatus[a.idx] && sectionAwardStatus[b.idx])
                return -1;
            if (sectionAwardStatus[a.idx] && sectionAwardStatus[b.idx])
                return a.idx - b.idx;
            if (a.sectionId <= MaxSectionId && b.sectionId > MaxSectionId)
                return -1;
            if (a.sectionId > MaxSectionId && b.sectionId <= MaxSectionId)
                return 1;
            return a.idx - b.idx;
        }
        /// <summary>
        /// Same season filter and caching as GetSectionAwards, applied to the fight award table.
        /// </summary>
        public List<Arena3V3FightAwardDB> GetFightAwards()
        {
            if (SeasonTimeInfo == null)
            {
                return null;
            }
            if (fightAwards == null)
            {
                var fightAwardList = DB.GetAll<Arena3V3FightAwardDB>();
                fightAwards = new List<Arena3V3FightAwardDB>();
                int maxGrade = fightAwardList[fightAwardList.Count - 1].sectionArray[1];
                int currGrade = SeasonTimeInfo.season;
                if (currGrade >= maxGrade)
                {
                    currGrade = maxGrade;
                }

                foreach (var item in fightAwardList.Values)
                {
                    if (currGrade >= item.sectionArray[0] && currGrade <= item.sectionArray[1])
                    {
                        fightAwards.Add(item);
                    }
                }
            }
            return fightAwards;
        }

        /// <summary>
        /// Returns a new list of every rank award row, with no season filter.
        /// </summary>
        public List<Arena3V3RankAwardDB> GetRankReward()
        {
            List<Arena3V3RankAwardDB> result = new List<Arena3V3RankAwardDB>();
            var rankList = DB.GetAll<Arena3V3RankAwardDB>();
            foreach (var item in rankList.Values)
            {
                result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// Counts the players in both teams. A missing list counts as zero.
        /// </summary>
        public int GetMaxPlayerNum()
        {
            int num = 0;
            if (playerDataListA != null)
            {
                num += playerDataListA.Count;
            }
            if (playerDataListB != null)
            {
                num += playerDataListB.Count;
            }

            return num;
        }
        /// <summary>
        /// Drops both cached award lists so the next call re-filters for the new season, then asks
        /// the server for fresh data.
        /// </summary>
        public void SeasonEnd()
        {
            sectionAwards = null;
            fightAwards = null;
            Arena3V3Requester.Ins.GetData();
        }
        public void AddBattleScenePlayer(long guid)
        {
            // The first call creates the list and adds the guid. Later calls skip guids already
            // present.
            if (battleSceneGuids == null)
            {
                battleSceneGuids = new List<long>();
            }
            else if (battleSceneGuids.Contains(guid))
            {
                return;
            }
            battleSceneGuids.Add(guid);
        }
        /// <summary>
        /// Both bounds are inclusive. SeasonTimeInfo must already be set, because it is read
        /// without a null check.
        /// </summary>
        public bool IsArena3V3SeasonOpen()
        {
            long now = ServerTime.Ins.Time;
            return now >= SeasonTimeInfo.startTime && now <= SeasonTimeInfo.endTime;
        }
        /// <summary>
        /// index is a position in the season-filtered fight award list. The same position is used
        /// for fightAwardStatus.
        /// </summary>
        public bool IsFightAwardCanGet(int index)
        {
            var awards = GetFightAwards();
            if (awards == null)
            {
                return false;
            }
            var award = awards[index];
            if (award != null && FightCount >= award.fightCount && fightAwardStatus[index] == false)//未领取
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool IsSectionAwardCanGet()
        {
            var sectionDBs = GetSectionAwards();
            if (sectionDBs == null)
            {
                return false;
            }
            if (sectionAwardStatus.Count < sectionDBs.Count)
            {
                return false;
            }
            // Walks the awards from last to first and stops at the first reachable award that is
            // unclaimed.
            for (int i = sectionDBs.Count - 1; i >= 0; i--)
            {
                if (MaxSectionId >= sectionDBs[i].sectionId && sectionAwardStatus[sectionDBs[i].idx] == false) //未领取
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns a copy of whichever team contains the local hero. Returns null if either list is
        /// missing or the hero is in neither.
        /// </summary>
        public List<Arena3V3PlayerData> GetLeftPlayerDatas()
        {
            HeroId heroid = GlobalModule.SelfData.HeroId;
            if (playerDataListA == null || playerDataListB == null)
            {
                return null;
            }
            for (int i = 0, max = playerDataListA.Count; i < max; i++)
            {
                if (playerDataListA[i].heroID.Id == heroid.Id)
                {
                    return playerDataListA.ToList();
                }
            }
            for (int i = 0, max = playerDataListB.Count; i < max; i++)
            {
                if (playerDataListB[i].heroID.Id == heroid.Id)
                {
                    return playerDataListB.ToList();
                }
            }
            return null;
        }

        /// <summary>
        /// If the local hero is in A, returns A itself, not a copy. Otherwise returns a copy of B.
        /// </summary>
        public List<Arena3V3PlayerData> GetmyPlayerDatas()
        {
            HeroId heroid = GlobalModule.SelfData.HeroId;

            if (playerDataListA == null)
            {
                return null;
            }
            for (int i = 0, max = playerDataListA.Count; i < max; i++)
            {
                if (playerDataListA[i].heroID.Id == heroid.Id)
                {
                    return playerDataListA;
                }
            }
            return playerDataListB.ToList();
        }
        /// <summary>
        /// Gives the other team when the local hero is in B (a copy of A). Otherwise it gives a
        /// copy of B.
        /// </summary>
        public List<Arena3V3PlayerData> GetRightPlayerDatas()
        {
            HeroId heroid = GlobalModule.SelfData.HeroId;

            if (playerDataListB == null)
            {
                return null;
            }
            for (int i = 0, max = playerDataListB.Count; i < max; i++)
            {
                if (playerDataListB[i].heroID.Id == heroid.Id)
                {
                    return playerDataListA.ToList();
                }
            }
            return playerDataListB.ToList();
        }
        /// <summary>
        /// A section counts as the top one when the table has no row with the next id.
        /// </summary>
        public bool IsMaxSecton(Arena3V3SectionDB curSectionDb)
        {
            var temp = DB.Get<Arena3V3SectionDB>(curSectionDb.id + 1);
            if (temp == null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The name map is keyed by each row's section field, not by its id, and is built on first
        /// use. If two rows share a section, the later one wins. An unknown section gives
        /// String.Empty.
        /// </summary>
        public string GetSectionName(int section)
        {
            if (sectionNameDic == null)
            {
                sectionNameDic = new Dictionary<int, string>();
                var sectionStepDb = DB.GetAll<Arena3V3SectionDB>();
                foreach (var item in sectionStepDb)
                {
                    sectionNameDic[item.Value.section] = item.Value.name;
                }
            }
            if (sectionNameDic.TryGetValue(section, out var name))
            {
                return name;
            }
            else
            {
                return String.Empty;
            }
        }
        public Arena3V3SectionDB GetSectionDB()
        {
            // mySectionData must have been filled in, because it is read without a null check.
            return DB.Get<Arena3V3SectionDB>(mySectionData.sectionId);
        }
        /// <summary>
        /// Searches team A, then team B, matching on HeroId.Id only. A missing team is logged and
        /// skipped, and null means no match.
        /// </summary>
        public Arena3V3PlayerData GetHeroData(HeroId heroId)
        {
            if (playerDataListA == null)
            {
                LogUtil.LogError("a方玩家数据为空");
            }
            else
            {
                foreach (var data in playerDataListA)
                {
                    // 排除空节点
                    if (data.heroID != null && data.heroID.Id == heroId.Id)
                    {
                        return data;
                    }
                }
            }

            if (playerDataListB == null)
            {
                LogUtil.LogError("b方玩家数据为空");
            }
            else
            {
                foreach (var data in playerDataListB)
                {
                    // 排除空节点
                    if (data.heroID != null && data.heroID.Id == heroId.Id)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        public Arena3V3PlayerData GetHeroDataBtGuid(long guid)
        {
            if (playerDataListA == null)
            {
                LogUtil.LogError("a方玩家数据为空");
            }
            else
            {
                foreach (var data in playerDataListA)
                {
                    // Builds the long key from Id, PlatformId and ServerId, and compares it with
                    // the given guid.
                    if (HeroId.ToLong(data.heroID.Id, data.heroID.PlatformId, data.heroID.ServerId) == guid)
                    {
                        return data;
                    }
                }
            }

            if (playerDataListB == null)
            {
                LogUtil.LogError("b方玩家数据为空");
            }
            else
            {
                foreach (var data in playerDataListB)
                {
                    if (HeroId.ToLong(data.heroID.Id, data.heroID.PlatformId, data.heroID.ServerId) == guid)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        public List<HighRecommend> GetRecommednData()
        {
            // Returns the live list, so callers that change it change the stored data.
            var List = RecommendList;
            return List;
        }
        public Arena3V3SectionDB GetMyMaxSectionDB()
        {
            return DB.Get<Arena3V3SectionDB>(MaxSectionId);
        }
        /// <summary>
        /// Sorts records newest first: a larger time gives a negative result, so that record goes
        /// earlier.
        /// </summary>
        public int Sort(Arena3V3RecordData a, Arena3V3RecordData b)
        {
            return (-(int)(a.time - b.time));
        }
        /// <summary>
        /// First checks whether the local hero is in A. A hero found in A gets that flag, and a
        /// hero found in B gets its negation. For example, if the local hero is in B and heroId is
        /// in B, the flag is false and !false gives true. An unknown hero gives false.
        /// </summary>
        public bool isSelfTeam(HeroId heroId)
        {
            HeroId myId = GlobalModule.SelfData.HeroId;
            bool isteam = false;
            foreach (var item in playerDataListA)
            {
                if (item.heroID.Id == myId.Id)
                {
                    isteam = true;
                    break;
                }
            }
            foreach (var item in playerDataListA)
            {
                if (item.heroID.Id == heroId.Id)
                {
                    return isteam;
                }
            }
            foreach (var item in playerDataListB)
            {
                if (item.heroID.Id == heroId.Id)
                {
                    return !isteam;
                }
            }
            return false;
        }

        public void RefreshToDay()
        {
            Arena3V3Requester.Ins.GetData();
        }

        public void ShowStars(List<int> show, Transform stars, int count)
        {
            // show lists child indices of stars. Every listed child is activated, and the "icon"
            // is lit only for the first count entries. With 3 entries and count 2, the first two
            // icons are on and the third is off.
            for (int i = 0; i < show.Count; i++)
            {
                var node = stars.transform.GetChild(show[i]);
                GameObjectUtil.SetActive(node, true);
                if (count > i)
                {
                    GameObjectUtil.SetActive(node.Find("icon"), true);
                }
                else
                {
                    GameObjectUtil.SetActive(node.Find("icon"), false);
                }
            }
        }

        /// <summary>
        /// Builds the HD nodes under 149 (itself a child of 147), each with a check function and
        /// the events that refresh it. Child 0 uses the season/activity check. Children 1 and 2 get
        /// one sub-node per fight or section award.
        /// </summary>
        public void InitHD()
        {
            var node = HDManager.Ins.GetHDNode(HDManager.GetHDID(149), false);
            if (node == null)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID(147), HDManager.GetHDID(149));
            }
            node = HDManager.Ins.GetHDNode(HDManager.GetHDID(149,0), false);
            if (node == null)
            {
                node = HDManager.Ins.AddNode(HDManager.GetHDID(149), HDManager.GetHDID(149, 0));
            }
            node.SetFunc(CheckHD);
            node.RegisterEvent(EventId.HighArena_GetData);
            node.RegisterEvent(EventId.HighArena_DungeonEnd);
            node.RegisterEvent(EventId.Activity_State_Changed);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, 27));
            node.FreshState();

            node = HDManager.Ins.GetHDNode(HDManager.GetHDID(149,1), false);
            // Per-award sub-nodes are only added when their parent is first created. If
            // GetFightAwards returns null at that moment because SeasonTimeInfo is missing, no
            // award nodes are added.
            if (node == null)
            {
                node = HDManager.Ins.AddNode(HDManager.GetHDID(149), HDManager.GetHDID(149, 1));
                var list = GetFightAwards();
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        // Copying id into a local gives each lambda the id for its own award.
                        int id = item.id;
                        var itemnode = HDManager.Ins.AddNode(HDManager.GetHDID(149, 1), HDManager.GetHDID(149, 1, id), () =>
                        {
                            return CheckHD1(id);
                        });
                        itemnode.RegisterEvent(EventId.HighArena_GetData);
                        itemnode.RegisterEvent(EventId.HighArena_DungeonEnd);
                        itemnode.RegisterEvent(EventId.HighArena_GetEveryReward);
                        itemnode.FreshState();
                    }
                }
            }

            node = HDManager.Ins.GetHDNode(HDManager.GetHDID(149, 2), false);
            if (node == null)
            {
                node = HDManager.Ins.AddNode(HDManager.GetHDID(149), HDManager.GetHDID(149, 2));
                var list = GetSectionAwards();
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        int id = item.id;
                        var itemnode = HDManager.Ins.AddNode(HDManager.GetHDID(149, 2), HDManager.GetHDID(149, 2, id), () =>
                        {
                            return CheckHD2(id);
                        });
                        itemnode.RegisterEvent(EventId.HighArena_GetData);
                        itemnode.RegisterEvent(EventId.HighArena_DungeonEnd);
                        itemnode.RegisterEvent(EventId.HighArena_GetSectionPrize);
                        itemnode.FreshState();
                    }
                }
            }
        }

        /// <summary>
        /// True only when season times are known, the server time lies inside the inclusive season
        /// window, and limit activity 8 exists and is in the Start state.
        /// </summary>
        public bool CheckHD()
        {
            if (SeasonTimeInfo == null)
            {
                return false;
            }
            if (ServerTime.Ins.Time < SeasonTimeInfo.startTime || ServerTime.Ins.Time > SeasonTimeInfo.endTime)
            {
                return false;
            }
            var temp = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(8);
            if (temp == null)
            {
                return false;
            }

            if (temp.State == EActivityState.Start)//如果活动开启了,
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 挑战次数达到，且没有领取
        /// </summary>
        /// <returns></returns>
        public bool CheckHD1(int id)
        {
            // A missing status list or a status list too short for info.idx counts as unclaimed.
            // For example, with FightCount 5 and fightCount 3, this returns true unless
            // status[idx] is true.
            var info=DB.Get<Arena3V3FightAwardDB>(id);
            if (info.fightCount <= FightCount)
            {
                if (fightAwardStatus == null || fightAwardStatus.Count <= info.idx || fightAwardStatus[info.idx] ==false)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 段位达到，且没有领取
        /// </summary>
        /// <returns></returns>
        public bool CheckHD2(int id)
        {
            // Same rule as CheckHD1, with the award's sectionId compared against MaxSectionId.
            var info=DB.Get<Arena3V3SectionAwardDB>(id);
            if (info.sectionId <=MaxSectionId)
            {
                if (sectionAwardStatus == null || sectionAwardStatus.Count <= info.idx ||  sectionAwardStatus[info.idx] == false)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

    #region 数据结构
    /// <summary>
    /// The local player's own section progress. GetSectionDB uses its sectionId as a table key.
    /// </summary>
    public class Arena3V3SectionData
    {
        public int sectionId;
        public int star;
        public int winPoint;
        public int winCount;
        public int loseCount;
        public int bless;
    }
    /// <summary>
    /// One row of the rank data, stored as MyRankData for the local player.
    /// </summary>
    public class Arena3V3RankData
    {
        public int id;
        public HeroId heroID;
        public string name;
        public int rank;
        public int sectionId;
        public int winPoint;
        public long power;
        public HeroProfileProto proto;
    }

    public class Arena3V3RecordData
    {
        public bool isWin;//是否胜利
        public int oldSectionId;
        public int sectionId;
        public int oldWinPoint;
        public int winPoint;
        public long time;
    }
    /// <summary>
    /// The current season number and its start and end times, compared against ServerTime.Ins.Time.
    /// </summary>
    public class Arena3V3SeasonTimeInfo
    {
        public int season;
        public long startTime;
        public long endTime;
    }
    /// <summary>
    /// One arena participant. The two team lists hold these, and lookups match on heroID.
    /// </summary>
    public class Arena3V3PlayerData
    {
        public HeroId heroID;
        public HeroProfileProto proto;

        public int race;
        public string name;
        public BigInt power;

        //显示彩条
        public int frameID;

        public int sectionId;
        //s展示用
        public int winPoint;
        public int headid;

        //血量
        public int hpPer;
        //复活次数
        public int reviveCount;
        //可以复活时间
        public long reviveTime;
        //击杀人数
        public int killCount;
    }

    public class Arena3V3PetInfo
    {
        public int petId;
        public bool isFighting;
    }
    /// <summary>
    /// One player's end-of-dungeon stats. These fill recordListA and recordListB.
    /// </summary>
    public class Arena3V3BattleRecordData
    {
        public HeroId heroID;
        //职业
        public int race;

        public string name;

        public int level;

        public int sectionId;
        //展示用
        public int winPoint;
        //击杀
        public int kill;
        //死亡
        public int beKilled;
        //助攻
        public int assist;

        //伤害
        public BigInt damageDealt;
        //承受伤害
        public BigInt damageToken;
        //治疗
        public BigInt heal;

    }

    public class HighArenaKillData
    {
        public string Killname;
        public HeroId hero;
        public string deadname;
        public HeroId deadhero;
        public int revivedcount;
        public int EnterType;
    }

    /// <summary>
    /// One entry of RecommendList, returned as is by GetRecommednData.
    /// </summary>
    public class HighRecommend
    {
        public HeroProfileProto proto;
        public int sectionId;
        public int winPoint;
        public HeroId heroid;
        public int headId;
        public int FramId;
        public string name;
        public BigInt hot;
        public int VipLv;
        public int level;
        public string guildName;
        public int titleId;
    }
    #endregion
}
