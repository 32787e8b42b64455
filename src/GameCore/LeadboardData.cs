/*
 * Keeps the game's leaderboard state from two sources: PlayFab player statistics for a global and
 * a per-continent level ranking, and an event server reached through customServerMgr for the event
 * rank, score updates and end-of-event rewards. SetLvData pushes the level score, either directly
 * or after a delay through AwaitSetLvData. GetLevelLeadboardData reads a ranking back into one of
 * two lists. GetLeaderboard and UpdateScore fill curEventRank and MeRank, while GetRewards uses
 * lastEventRank and rankItemDatas to decide whether a claim runs. Each read path publishes
 * PFRankDataEvent or EventRankData so listeners re-read these public fields, and GetRankPlayInfo
 * passes player names and avatars to userService along the way.
 */
using System.Collections.Generic;
using System.Linq;
using cfg;
using asap;
using UnityEngine;
using asap.core;
using asap.playfab.async;
using Cysharp.Threading.Tasks;
using game;
using Newtonsoft.Json;
using PlayFab.ClientModels;


namespace GameCore
{
    public class LeadboardData
    {
        /// <summary>
        /// Rows of the global level leaderboard. GetLevelLeadboardData replaces the whole list
        /// rather than appending, and only when the server returned at least one entry.
        /// </summary>
        public List<LeadboardItemData> LeadboardDataList = new();
        /// <summary>
        /// Statistic name of the global level ranking. The continent ranking is the user's
        /// ContinentCode with this appended, so writes in SetLvData and reads in
        /// GetLevelLeadboardData must build the name the same way.
        /// </summary>
        public const string leadboardLevelName = "LevelB";
        /// <summary>
        /// Multiplier that packs two values into one statistic: player level times this, plus the
        /// infinite building level. Example: level 7 with building level 42 gives 700042, so a
        /// higher level outranks any building level below this value.
        /// </summary>
        public static int LV_MODELING = 100000;
        public static string NextQueueKey = "EventRankNextQueueKey";

        [Inject] public IUserService userService { get; set; }
        [Inject] public ICustomServerMgr customServerMgr { get; set; }

        /// <summary>
        /// Builds one StatisticUpdate per name, pairing names[i] with value[i] by index, and sends
        /// them all in a single PlayFab request. value needs at least as many items as names. The
        /// result is awaited but not inspected.
        /// </summary>
        public async System.Threading.Tasks.Task SetLeadboardData(List<string> names, List<int> value)
        {
            List<StatisticUpdate> statisticUpdates = new List<StatisticUpdate>();
            for (int i = 0; i < names.Count; i++)
            {
                statisticUpdates.Add(new StatisticUpdate
                {
                    StatisticName = names[i],
                    Value = value[i]
                });
            }

            var result = await PlayFabClientAsyncAPI.UpdatePlayerStatisticsAsync(new UpdatePlayerStatisticsRequest()
            {
                Statistics = statisticUpdates
            });
        }
        
        /// <summary>
        /// Requests entries from position 0 for the given statistic. It asks PlayFab to include
        /// avatar URL, locations and display name in each profile, which GetLevelLeadboardData
        /// reads from every entry.
        /// </summary>
        public async System.Threading.Tasks.Task<GetLeaderboardResult> GetLeadboardData(string leaderboardNaem, int maxCount = 50)
        {
            var result = await PlayFabClientAsyncAPI.GetLeaderboardAsync(new GetLeaderboardRequest()
            {
                StartPosition = 0,
                MaxResultsCount = maxCount,
                StatisticName = leaderboardNaem,
                ProfileConstraints = new PlayerProfileViewConstraints()
                {
                    ShowAvatarUrl = true,
                    ShowLocations = true,
                    ShowDisplayName = true
                }
            });
            return result;
        }

        /// <summary>
        /// Set while a submit is scheduled or running. AwaitSetLvData uses it to merge repeated
        /// requests into one delayed submit, and SetLvData clears it once the write completes.
        /// </summary>
        private bool isRefreshing;
        private const int RefreshSeconds = 300;

        /// <summary>
        /// Callers cannot await this async void method. It writes the same packed score to both the
        /// global and the continent statistic.
        /// </summary>
        public async void SetLvData()
        {
            isRefreshing = true;
            var continentCode = GContext.container.Resolve<IUserService>().ContinentCode + leadboardLevelName;
            // An empty or non-numeric InfiniteBuildingLevel makes TryParse yield 0, so only the
            // level contributes.
            int.TryParse(GContext.container.Resolve<PlayerData>().InfiniteBuildingLevel, out int infiniteBuildingLevel);
            int addScore = (int)GContext.container.Resolve<PlayerData>().lv * LV_MODELING + infiniteBuildingLevel;
            await SetLeadboardData(new List<string> {leadboardLevelName, continentCode}, new List<int> {addScore, addScore});
            isRefreshing = false;
        }

        /// <summary>
        /// The first call marks isRefreshing, waits RefreshSeconds and then submits. Calls that
        /// arrive during the wait or the submit return at once; SetLvData reads player data only
        /// when it runs, so later changes still reach the server.
        /// </summary>
        public async void AwaitSetLvData()
        {
            if (isRefreshing)
            {
                return;
            }

            isRefreshing = true;
            await Awaiters.Seconds(RefreshSeconds);
            SetLvData();
        }

        /// <summary>
        /// With islocal set, the name argument is replaced by the user's continent ranking name.
        /// Each entry becomes a LeadboardItemData, and the finished list goes into the field that
        /// matches islocal.
        /// </summary>
        public async void GetLevelLeadboardData(bool islocal = false, string name = leadboardLevelName)
        {
            if (islocal)
            {
                name = GContext.container.Resolve<IUserService>().ContinentCode + leadboardLevelName;
            }

            GetLeaderboardResult result = await GetLeadboardData(name);
            if (result != null)
            {
                List<LeadboardItemData> GetLeadboardDataList = new List<LeadboardItemData>();
                List<PlayerLeaderboardEntry> playerLeaderboardEntries = result.Leaderboard;
                if (playerLeaderboardEntries.Count > 0)
                {
                    for (int i = 0; i < playerLeaderboardEntries.Count; i++)
                    {
                        LeadboardItemData leadboardItemData = new LeadboardItemData();
                        // An entry without a display name gets a default built from its PlayFab
                        // id. The default is written back into the profile, so SetData and
                        // SetPlayInfo both see it.
                        if (string.IsNullOrEmpty(playerLeaderboardEntries[i].Profile.DisplayName))
                        {
                            playerLeaderboardEntries[i].Profile.DisplayName = userService.GetDefaultName(playerLeaderboardEntries[i].PlayFabId);
                        }
                        leadboardItemData.SetData(playerLeaderboardEntries[i]);
                        // Caches each player's name and avatar in the user service for later
                        // lookups by id.
                        userService.SetPlayInfo(playerLeaderboardEntries[i].PlayFabId, playerLeaderboardEntries[i].Profile.DisplayName, playerLeaderboardEntries[i].Profile.AvatarUrl);
                        GetLeadboardDataList.Add(leadboardItemData);
                    }

                    // An empty result skips this block, so the previous list stays and nothing is
                    // published.
                    if (islocal)
                    {
                        LeadboardContinentDataList = GetLeadboardDataList;
                    }
                    else
                    {
                        LeadboardDataList = GetLeadboardDataList;
                    }

                    GContext.Publish(new PFRankDataEvent() {isLocal = islocal});
                }
            }
        }

        /// <summary>
        /// Continent ranking rows, filled by GetLevelLeadboardData when islocal is set.
        /// </summary>
        public List<LeadboardItemData> LeadboardContinentDataList = new List<LeadboardItemData>();
        /// <summary>
        /// Last event rank response. After GetLeaderboard runs it is non-null and its data holds at
        /// least one row.
        /// </summary>
        public GetLeaderboardsResp curEventRank;
        public RewardData eventRankReward;
        public cfg.RankInit lastEventRank;
        public FishingEvent fishingEvent;
        public RankTargets rankTarget;
        public int lastScore;
        public int lastAllScore;
        /// <summary>
        /// The player's rank from the event server, or 0 when no rank is known.
        /// </summary>
        private int MeRank;
        public bool IsOpenleaderboard = false;

        /// <summary>
        /// Asks the event server for the leaderboard around this player with the given score. A
        /// successful reply replaces curEventRank. A failed or empty reply keeps the previous
        /// response if it had data; otherwise an empty response is created.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetLeaderboard(int Score = 0)
        {
            GetLeaderboardsResp getLeaderboardsResp = null;

            GetLeaderboardsRequest getLeaderboardsRequest = new GetLeaderboardsRequest
            {
                playerId = userService.UserId,
                includeOther = true,
                Score = Score
            };

            string json = await customServerMgr.EventRequest("GetLeaderboards", getLeaderboardsRequest);
            // An empty string and a bare "[]" both count as no response, so deserialization is
            // skipped.
            if (!string.IsNullOrEmpty(json) && json != "[]")
            {
                getLeaderboardsResp = JsonConvert.DeserializeObject<GetLeaderboardsResp>(json);
            }

            if (getLeaderboardsResp != null && getLeaderboardsResp.state == ELeaderboardState.Success)
            {
                curEventRank = getLeaderboardsResp;
                GetRankPlayInfo(curEventRank.data);
            }
            else if (curEventRank == null || curEventRank.data == null)
            {
                curEventRank = new GetLeaderboardsResp();
            }

            // With no data, a single placeholder row for this player at rank 1 keeps the list
            // non-empty, while MeRank 0 marks that no real rank is known.
            if (curEventRank.data == null)
            {
                curEventRank.data = new RankData[] {new RankData {id = userService.UserId, isMe = true, rank = 1}};
                MeRank = 0;
            }
            else if (curEventRank.data.Length > 1)
            {
                // Scans every row for the one flagged isMe. If none is flagged, MeRank keeps its
                // previous value. A single-row result goes to the else branch and sets 0 instead.
                for (int i = 0; i < curEventRank.data.Length; i++)
                {
                    if (curEventRank.data[i].isMe)
                    {
                        MeRank = curEventRank.data[i].rank;
                    }
                }
            }
            else
            {
                MeRank = 0;
            }

            GContext.Publish(new EventRankData());
            // Always true here, because every branch above leaves curEventRank assigned.
            return curEventRank != null;
        }

        public int GetMeRank()
        {
            return MeRank;
        }

        /// <summary>
        /// Items granted by the last reward claim. While this is non-null, GetRewards does nothing.
        /// </summary>
        public List<ItemData> rankItemDatas { get; set; }


        /// <summary>
        /// Claims the previous event's reward only while lastEventRank is set and no items are
        /// recorded. It fetches the reward record and refreshes fishingEvent and lastEventRank from
        /// the tables. It then works out the reached target and leftover score, and finally grants
        /// and logs the drop.
        /// </summary>
        public async System.Threading.Tasks.Task GetRewards()
        {
            if (lastEventRank != null && rankItemDatas == null)
            {
                int dropid = 0;

                GetRewardsRequest getRewardsRequest = new GetRewardsRequest
                {
                    playerId = userService.UserId
                };

                string json = await customServerMgr.EventRequest("GetRewards", getRewardsRequest);
                GetRewardsResp rewardsResp = null;
                if (!string.IsNullOrEmpty(json) && json != "[]")
                {
                    rewardsResp = JsonConvert.DeserializeObject<GetRewardsResp>(json);
                }

                if (rewardsResp != null && rewardsResp.success && rewardsResp.rewardDatas != null && rewardsResp.rewardDatas.Count > 0)
                {
                    // Only the first reward record is used; later entries are ignored.
                    dropid = rewardsResp.rewardDatas[0].dropId;
                    eventRankReward = rewardsResp.rewardDatas[0];

                    var rankDatas = rewardsResp.rewardDatas[0].ranks;

                    GetRankPlayInfo(rankDatas);
                    var meRankData = rankDatas.Where(x => x.isMe).FirstOrDefault();
                    float score = meRankData.score;

                    var tableAll = GContext.container.Resolve<Tables>();
                    // An unknown event id keeps the previous fishingEvent. Likewise, an unknown
                    // RedirectID keeps the previous lastEventRank.
                    var tembfishevent = tableAll.TbFishingEvent.GetOrDefault(rewardsResp.rewardDatas[0].eventId);
                    if (tembfishevent != null)
                    {
                        fishingEvent = tembfishevent;
                    }

                    var tbrankinit = tableAll.TbRankInit.GetOrDefault(fishingEvent.RedirectID);
                    if (tbrankinit != null)
                    {
                        lastEventRank = tbrankinit;
                    }

                    //当前积分低于解锁积分 不发放任务奖励
                    if (lastEventRank.UnlockPoint > score)
                    {
                        // Returning here skips the drop, so rankItemDatas stays null and a later
                        // call may try again.
                        return;
                    }

                    //计算当前所获的等级
                    rankTarget = tableAll.TbRankTargets.GetOrDefault(lastEventRank.TargetList[0]);
                    if (rankTarget != null)
                    {
                        lastAllScore = (int)score;
                        lastScore = lastAllScore;
                        // Walks the target chain, subtracting each reached target's TokenRequired.
                        // Example: score 250 with targets costing 100, 120 and 200 goes
                        // 250-100=150, then 150-120=30, and stops at the third target with
                        // lastScore 30. A target whose NextTarget is 0 ends the walk even if its
                        // cost is met.
                        while (rankTarget != null && rankTarget.NextTarget > 0 && rankTarget.TokenRequired <= lastScore)
                        {
                            lastScore -= rankTarget.TokenRequired;
                            rankTarget = tableAll.TbRankTargets.GetOrDefault(rankTarget.NextTarget);
                        }
                    }

                    // A dropId of 0 grants nothing, so rankItemDatas stays null.
                    if (dropid > 0)
                    {
                        var stage = GContext.container.ResolveStage("FishingStage") as FishingStage;
                        if (stage != null)
                        {
                            // The stage flags are set only while AddItemByDrop runs and are
                            // cleared right after, so only this grant sees them.
                            stage.IsNextQueue = true;
                            stage.NextQueueKey = NextQueueKey;
                        }

                        rankItemDatas = GContext.container.Resolve<PlayerItemData>().AddItemByDrop(dropid, true, game.RewardType.Normal, false);

                        if (stage != null)
                        {
                            stage.IsNextQueue = false;
                            stage.NextQueueKey = string.Empty;
                        }
   
                        // 数据日志
                        using (var gEvent = GEvent.GameEvent("last_ranking"))
                        {
                            // Rows not flagged isBot count as real players; the rest of the array
                            // counts as robots.
                            var rankCount = rankDatas.Where(x => !x.isBot).Count();
                            var robotCount = rankDatas.Length - rankCount;
                            gEvent.AddContent("ranking_tier", rewardsResp.rewardDatas[0].rankLevel)
                                .AddContent("ranking_points", lastAllScore)
                                .AddContent("get_reward_user", rankCount)
                                .AddContent("get_reward_robot", robotCount)
                                .AddContent("rank", meRankData.rank)
                                .AddContent("dropId", dropid);
                            if (rankItemDatas != null)
                            {
                                // Only two item ids map to log fields; other granted items are not
                                // logged.
                                for (int i = 0; i < rankItemDatas.Count; i++)
                                {
                                    if (rankItemDatas[i].id == 1001)
                                    {
                                        gEvent.AddContent("reward_hook", rankItemDatas[i].count);
                                    }
                                    else if (rankItemDatas[i].id == 1002)
                                    {
                                        gEvent.AddContent("reward_cash", rankItemDatas[i].count);
                                    }
                                }
                            }
                        }
                        
                        // After the grant, queues a face UI entry for the event's FaceID and
                        // RedirectID in the LastBeforeFinish state.
                        GContext.container.Resolve<IFaceUIService>().AddFaceUIData(fishingEvent.FaceID, fishingEvent.RedirectID, FaceUIDataState.LastBeforeFinish);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the new score to the event server. Success updates only MeRank. Failure resets
        /// MeRank to 0 and replaces curEventRank with a single placeholder row, discarding any
        /// earlier list. EventRankData is published in both cases.
        /// </summary>
        public async void UpdateScore(int score)
        {
            UpdateScoreRequest updateScoreRequest = new UpdateScoreRequest
            {
                playerId = userService.UserId,
                Score = score
            };

            string json = await customServerMgr.EventRequest("UpdateScore", updateScoreRequest);
            UpdateScoreResp data = null;
            if (!string.IsNullOrEmpty(json) && json != "[]")
            {
                data = JsonConvert.DeserializeObject<UpdateScoreResp>(json);
            }

            if (data != null && data.state == ELeaderboardState.Success)
            {
                MeRank = data.rank;
            }
            else
            {
                MeRank = 0;
                curEventRank = new GetLeaderboardsResp();
                curEventRank.data = new RankData[] {new RankData {isMe = true, rank = 1}};
            }

            GContext.Publish(new EventRankData());
        }


        /// <summary>
        /// Registers names and avatars for every row except the player's own. Real players with a
        /// name or avatar are cached directly; those with neither trigger a GetPlayInfo lookup by
        /// id. Bots are resolved through the robot table.
        /// </summary>
        private void GetRankPlayInfo(RankData[] RankDatas)
        {
            var roboties = GContext.container.Resolve<Tables>().TbRobot;
            var datamap = roboties.DataMap;
            foreach (var data in RankDatas)
            {
                if (!data.isMe && !data.isBot)
                {
                    if (!string.IsNullOrEmpty(data.avatarUrl) || !string.IsNullOrEmpty(data.displayName))
                    {
                        userService.SetPlayInfo(data.id, data.displayName, data.avatarUrl);
                    }
                    else
                    {
                        userService.GetPlayInfo(data.id);
                    }
                }
                else if (data.isBot)
                {
                    // A bot id is parsed as hexadecimal to get the robot table key, so "1A" gives
                    // 26. Convert.ToInt32 throws if the id is not valid hex.
                    int id = System.Convert.ToInt32(data.id, 16);
                    Robot robot;
                    // Bots missing from the table are skipped and get no name or avatar.
                    if (datamap.TryGetValue(id, out robot))
                    {
                        userService.SetPlayInfo(data.id, LocalizationMgr.GetText(robot.Name_l10n_key), robot.Avatar);
                    }
                }
            }
        }
    }
}
