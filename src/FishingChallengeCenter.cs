/*
 * Runs a timed, simulated elimination match against robots. One ChallengeData record is the shared
 * state: InitChallengeData loads it from JSON, and it is written back after every change. Init
 * picks the tier row from the rank points earned so far, then creates fresh data or resumes the
 * saved data. MatchComplete starts a match by drawing a finalist bracket, building how many
 * entrants drop out at each stage, picking robot accounts and setting endTime. AddScore adds to
 * the score while the match runs, and OnClose settles the match by the stage reached, granting
 * rewards and rank points before resetting. An endTime earlier than startTime marks that no match
 * is in progress.
 */
using asap.core;
using game;
using GameCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FishingChallengeCenter
{
    /// <summary>
    /// 活动是否开启
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Resource label that InChallenge loads before switching to the challenge act.
    /// </summary>
    private string ChallengeMatchSceneLabel = "ChallengeLabel";   //挑战场景Label
    /// <summary>
    ///  挑战赛相关数据
    /// </summary>
    [Inject]
    public cfg.Tables _tables { get; set; }
    public string PrefabName { get; private set; }

    /// <summary>
    /// Matches started since the last daily rollover in SetChallengeMatchMain.
    /// </summary>
    public int number => challengeData.number;

    /// <summary>
    /// Score before the most recent AddScore; after each reset it equals the current score.
    /// </summary>
    public int preScore;

    /// <summary>
    /// rank被玩家知道的排名
    /// </summary>
    public int rank { get; private set; }

    /// <summary>
    /// ChallengeData存档
    /// </summary>
    public ChallengeData challengeData { get; private set; }

    /// <summary>
    /// ChallengeRank表
    /// </summary>
    public cfg.ChallengeMatchMain challengeMatchMain { get; private set; }

    /// <summary>
    /// Challenge表
    /// </summary>
    public cfg.ChallengeMatchConfig challengeMatchConfig { get; private set; }

    /// <summary>
    /// Map表
    /// </summary>
    public cfg.MapData challengeMapData { get; private set; }

    public List<GameCore.ItemData> itemDataList { get; private set; }
    
    /// <summary>
    /// The setter ignores the assigned value. The first set clears FirstOpen and saves, and any
    /// later set does nothing.
    /// </summary>
    public bool IsFirstOpen
    {
        get
        {
            return challengeData.FirstOpen;
        }
        set
        {
            if(challengeData.FirstOpen)
            {
                challengeData.FirstOpen = false;
                SaveChallengeData();
            }
        }
    }

    public void InitChallengeData(string str)
    {
        // Must run before Init, which creates new data only when challengeData is still null.
        challengeData = JsonConvert.DeserializeObject<ChallengeData>(str);
    }

    public void Init()
    {
        // Only the first config row is used.
        challengeMatchConfig = _tables.TbChallengeMatchConfig.DataList[0];
        PrefabName = "UIChallengeMatchScene1";

        if (challengeData == null)
        {
            challengeData = new ChallengeData();
            challengeData.FirstOpen = true;
            challengeData.rankPoint = 0;
            challengeData.startTime = ZZTimeHelper.UtcNow().UtcNowOffset();

            // The tier is chosen before RefreshData so the reset and its saved record start from
            // that tier.
            SetChallengeMatchMain();
            RefreshData();
        }
        else
        {
            // This call can roll over the daily count and startTime before the checks below read
            // them.
            SetChallengeMatchMain();

            // A resumed session starts at last place, RobotNumber + 1, the total number of
            // entrants.
            rank = challengeMatchMain.RobotNumber + 1;
            challengeMapData = _tables.TbMapData.GetOrDefault(challengeData.mapId);
            int lastNumber = number;
            int counts = challengeMatchConfig.DailyTimes;
            // Queues the entry popup only when no match is in progress (endTime before startTime)
            // and fewer than DailyTimes matches were started today.
            if (IsOpen && !IsFirstOpen && challengeData.endTime < challengeData.startTime && (lastNumber) < counts )
            {
                GContext.Resolve<IFaceUIService>().AddFaceCustomUIData(UITypes.EventChallangeFacePopupPanel);
            }
        }

        preScore = challengeData.score;
    }

    /// <summary>
    /// 淘汰人数计算
    /// </summary>
    /// <returns></returns>
    public int ResidualNumber()
    {
        int step = challengeData.step;
        List<int> eliminateNumber = challengeData.eliminateNumber;
        int eliminates = 0;
        // Sums the drop-out counts from the stored step to the end, which includes the finalist
        // count that MatchComplete appends last.
        for (int i = step; i < eliminateNumber.Count; ++i)
        {
            eliminates += eliminateNumber[i];
        }
        return eliminates;
    }

    /// <summary>
    /// 当前排名计算
    /// </summary>
    public void SetCurRank()
    {
        // With no score, the player stays at last place and no random draw is made.
        if (challengeData.score == 0)
        {
            rank = challengeMatchMain.RobotNumber + 1;
            return;
        }
        int step = GetNewStep();
        List<int> eliminateNumber = challengeData.eliminateNumber;
        int eliminates = 0;
        for (int i = step + 1/*nextStep*/; i < eliminateNumber.Count; ++i)
        {
            eliminates += eliminateNumber[i];
        }

        // The rank is everyone who drops out at later stages plus a random place within this
        // stage's group. With counts [40, 30, 20, 10, 5] and step 1, later stages sum to 35, and
        // the integer Range excludes its upper bound, so the result is 36 to 64.
        int onlineRank = eliminates + UnityEngine.Random.Range(1, eliminateNumber[step]);
        // The rank can only improve, so a new draw never moves the player down.
        rank = (onlineRank < rank ? onlineRank : rank);
    }

    /// <summary>
    /// 能量分数，表示第step项，分数低于第5个淘汰分数，则返回5，表示进度为进到第6个
    /// </summary>
    /// <returns></returns>
    public int GetNewStep()
    {
        List<int> eliminateScore = challengeMatchMain.EliminateScore;
        int step = eliminateScore.Count;
        var score = challengeData.score;
        // Returns the index of the first threshold the score has not reached, or the threshold
        // count once all are passed. With thresholds [100, 300, 600], a score of 350 gives 2 and
        // 700 gives 3.
        for (int i = 0; i < eliminateScore.Count; i++)
        {
            if (score < eliminateScore[i])
            {
                step = i;
                break;
            }
        }
        return step;
    }

    /// <summary>
    /// 登陆游戏时
    /// </summary>
    /// <returns></returns>
    public bool IsAutoOpenPanel()
    {
        if (!IsOpen)
        {
            return false;
        }

        // Enters the challenge when every stage threshold is passed, or when a started match
        // (endTime after startTime) has run past its end time.
        if (GetNewStep() == challengeMatchMain.EliminateScore.Count
            || (challengeData.endTime > challengeData.startTime && challengeData.endTime < ZZTimeHelper.UtcNow().UtcNowOffset()))//活动到时间了
        {
            InChallenge();
            return true;
        }
        return false;
    }

    public async void InChallenge()
    {
        // If the label loads, the act switches at once. Otherwise a transition panel is shown
        // whose button performs the same switch.
        if (await GContext.Resolve<ILoadResourceService>().Load(ChallengeMatchSceneLabel))
        {
            GContext.Publish(new UnloadActToNextAct("FishingChallengeAct"));
            return;
        }
        else
        {
            GameObject go = await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            CloudTransitionPanel panel = go.GetComponent<CloudTransitionPanel>();
            panel.SetBtn(true, () => { GContext.Publish(new UnloadActToNextAct("FishingChallengeAct")); });
        }
        
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    private void RefreshData()
    {
        challengeData.uiStep = 0;
        challengeData.step = 0;
        challengeData.score = 0;
        preScore = challengeData.score;
        challengeData.energy = 0;
        // Setting the end time a day back puts it before the day's startTime, which marks that no
        // match is running.
        challengeData.endTime = ZZTimeHelper.UtcNow().UtcNowOffset().AddDays(-1);
        // GetRandmMap reads the old mapId to exclude it, so it must run before mapId is
        // overwritten.
        challengeData.mapId = GetRandmMap();
        SaveChallengeData();
        challengeMapData = _tables.TbMapData.GetOrDefault(challengeData.mapId);
    }

    /// <summary>
    /// 随机一张地图
    /// </summary>
    /// <returns></returns>
    private int GetRandmMap()
    {
        int lastMap = challengeData.mapId;
        List<cfg.MapData> list = _tables.TbMapData.DataList;
        int idx = GContext.Resolve<PlayerData>().lastMapId;
        List<int> old = new List<int>();
        // Candidates are the table maps up to the player's lastMapId, minus the previous challenge
        // map. The loop stops at the first larger ID, so the table is taken to be in ascending
        // order. With IDs 1 to 5, lastMapId 3 and previous map 2, the pick is 1 or 3; with no
        // candidates it falls back to lastMapId.
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].ID > idx)
            {
                break;
            }
            if (list[i].ID != lastMap)
            {
                old.Add(list[i].ID);
            }
        }

        if(old.Count == 0)
        {
            return idx;
        }

        return old[UnityEngine.Random.Range(0, old.Count)];
    }

    public void AddScore(int score)
    {
        int curMapId = GContext.Resolve<PlayerData>().currentMapId;
        // Score only counts while the player is on the challenge map and the match has not ended.
        // Energy grows by the player's magnification on each call, not by the score.
        if (challengeData != null && curMapId == challengeData.mapId && challengeData.endTime > ZZTimeHelper.UtcNow().UtcNowOffset())
        {
            preScore = challengeData.score;
            challengeData.score += score;
            challengeData.energy += GContext.Resolve<PlayerData>().GetMagnification();
            SaveChallengeData();
        }
    }

    public void SetStep(int step)
    {
        challengeData.step = step;
        SaveChallengeData();
    }

    public void SetUIStep(int step)
    {
        challengeData.uiStep = step;
        SaveChallengeData();
    }

    public void MatchComplete()
    {
        List<int> finalWeight = challengeMatchMain.FinalWeight;
        int sumOfRange = finalWeight.Sum();
        // Weighted draw of the finalist bracket. With weights [50, 30, 20] and a roll of 65,
        // subtracting 50 leaves 15 and subtracting 30 goes negative, so index 1 is chosen.
        int val = UnityEngine.Random.Range(0, sumOfRange);
        for (int i = 0; i < finalWeight.Count; i++)
        {
            val -= finalWeight[i];

            if (val < 0)
            {
                challengeData.index = i;
                break;
            }
        }

        int fp = challengeMatchMain.FinalPlayer[challengeData.index];
        int stageCount = challengeMatchMain.EliminateScore.Count;
        // The number dropping out in the first stage comes from the config range; the integer
        // Range excludes its upper bound.
        int onlinecount = UnityEngine.Random.Range(challengeMatchConfig.RandomSequenceConfig1[0], challengeMatchConfig.RandomSequenceConfig1[1]);
        int robotcount = challengeMatchMain.RobotNumber + 1 - onlinecount - fp;

        // Holds back 1 + 2 + ... + (stageCount - 2) entrants, 6 with five stages, to add back as a
        // staggered bonus after sorting.
        int secondCount = stageCount - 2;
        int de = 0;
        for (int j = 0; j < secondCount; j++)
        {
            de += j + 1;
        }
        robotcount = robotcount - de;

        List<int> eliminateNumber = new List<int> { onlinecount };
        List<float> rdom = new List<float>();
        for (int j = 0; j < stageCount - 2; j++)
        {
            // Random weights for the middle stages. Each share is floored, and whatever remains
            // goes to the last robot stage, so no entrant is lost to rounding.
            rdom.Add(UnityEngine.Random.Range(robotcount / stageCount, robotcount));
        }

        float total = rdom.Sum();
        for (int j = 0; j < stageCount - 2; j++)
        {
            int val2 = UnityEngine.Mathf.FloorToInt(rdom[j] / total * robotcount);
            robotcount = robotcount - val2;

            eliminateNumber.Add(val2);
        }
        eliminateNumber.Add(robotcount);

        eliminateNumber.Sort((a, b) => b.CompareTo(a));

        // After sorting from largest to smallest, the held-back entrants are added to entries 1
        // through secondCount as secondCount, secondCount - 1, ... 1, which is 3, 2, 1 with five
        // stages.
        for (int j = 0; j < secondCount; j++)
        {
            eliminateNumber[j + 1] = eliminateNumber[j + 1] + secondCount - j;
        }

        // With the finalist count appended, the list has stageCount + 1 entries, one for each
        // value GetNewStep can return, and they sum to RobotNumber + 1.
        eliminateNumber.Add(fp);

        challengeData.eliminateNumber = eliminateNumber;

        challengeData.robotAccountList = new List<int>();
        List<int> robotAccountList = new List<int>(challengeMatchMain.RobotAccountList);
        // Draws up to 30 distinct robot accounts without replacement from a copy, so the table's
        // list is not changed.
        for (int i = 0; i < 30; i++)
        {
            if (robotAccountList.Count <= 0)
            {
                break;
            }

            int idx = UnityEngine.Random.Range(0, robotAccountList.Count);
            challengeData.robotAccountList.Add(robotAccountList[idx]);
            robotAccountList.RemoveAt(idx);
        }

        rank = challengeMatchMain.RobotNumber + 1;
        challengeData.step = 0;
        challengeData.uiStep = 0;
        challengeData.score = 0;
        preScore = challengeData.score;
        challengeData.number++;
        // An endTime ahead of startTime is what marks the match as running.
        challengeData.endTime = ZZTimeHelper.UtcNow().UtcNowOffset().AddMinutes(challengeMatchConfig.EventTime);
        SaveChallengeData();
        using (var evt = GEvent.GameEvent("challenge_start"))
        {
            var player = GContext.Resolve<PlayerFishData>();
            int score = player.GetRodAllScore();
            List<cfg.RodLevelupStats> payments = GContext.Resolve<cfg.Tables>().TbRodLevelupStats.DataList;
            int totalCount = payments.Count;
            // The rod benefit stage is the index of the first RodLevelupStats row whose Count is
            // above the total rod score, or the row count if none is.
            int stageLv = totalCount;
            for (int i = 0; i < totalCount; i++)
            {
                if (score < payments[i].Count)
                {
                    stageLv = i;
                    break;
                }
            }

            var data = GContext.Resolve<PlayerData>();
            int rodLevel = player.GetRodLevel((int)data.equipRodID);
            int rodStar = player.GetRodPiece((int)data.equipRodID);
            int fishLevel = player.GetFishLevelByMap(challengeData.mapId);
            evt.AddContent("dau_join_count", challengeData.number)
                .AddContent("total_recharge", GContext.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                .AddContent("map_id", challengeData.mapId)
                .AddContent("current_map_fishcard_lv", fishLevel)
                .AddContent("rod_benefits_lv", stageLv)
                .AddContent("rod_id", (int)data.equipRodID)
                .AddContent("fish_multiple", data.GetMagnification())
                .AddContent("tire", challengeMatchMain.RankTier); ;
        }
    }
    public void OnClose()
    {
        itemDataList = null;
        if (challengeData != null)
        {
            // Nothing is settled when no match was started.
            if (challengeData.endTime < challengeData.startTime)
            {
                return;
            }

            SetCurRank();
            var stage = challengeMatchMain.EliminateScore;
            int index = stage.Count;
            int score = challengeData.score;
            for (int i = 0; i < stage.Count; i++)
            {
                if (score < stage[i])
                {
                    index = i;
                    break;
                }
            }

            PlayerItemData playerItem = GContext.Resolve<PlayerItemData>();
            // Reaching the end grants the final reward for the bracket drawn in MatchComplete, and
            // any stage past the first grants the elimination reward. Stage 0 grants no item, but
            // rank points are still added, so StagePoints needs stageCount + 1 entries.
            if (index == stage.Count)
            {
                itemDataList = playerItem.GetItemDataByDropId(challengeMatchMain.FinalReward[challengeData.index], challengeData.mapId);
                playerItem.AddItem(itemDataList);
            }
            else if (index > 0)
            {
                itemDataList = playerItem.GetItemDataByDropId(challengeMatchMain.EliminateReward, challengeData.mapId);
                playerItem.AddItem(itemDataList);
            }

            challengeData.rankPoint += challengeMatchMain.StagePoints[index];
            GContext.Publish(new game.ConditionTypeEvent { type = cfg.ConditionType.CompleteChallengeCount, count = 1 });
            
            int finishScore = score;

            using (var evt = GEvent.GameEvent("challenge"))
            {
                var player = GContext.Resolve<PlayerFishData>();
                int score2 = player.GetRodAllScore();
                List<cfg.RodLevelupStats> payments = GContext.Resolve<cfg.Tables>().TbRodLevelupStats.DataList;
                int totalCount = payments.Count;
                int stageLv = totalCount;
                for (int i = 0; i < totalCount; i++)
                {
                    if (score2 < payments[i].Count)
                    {
                        stageLv = i;
                        break;
                    }
                }

                var data = GContext.Resolve<PlayerData>();
                int rodLevel = player.GetRodLevel((int)data.equipRodID);
                int rodStar = player.GetRodPiece((int)data.equipRodID);
                int fishLevel = player.GetFishLevelByMap(challengeData.mapId);
                evt.AddContent("dau_join_count", challengeData.number)
                    .AddContent("tire", challengeMatchMain.RankTier)
                    .AddContent("stage", index)
                    .AddContent("cost_hook", challengeData.energy)
                    .AddContent("current_map_fishcard_lv", fishLevel)
                    .AddContent("rod_benefits_lv", stageLv)
                    .AddContent("rod_id", (int)data.equipRodID)
                    .AddContent("current_rod_level", rodLevel)
                    .AddContent("current_rod_star", rodStar)
                    .AddContent("total_recharge", GContext.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                    .AddContent("stage_point", finishScore)
                    .AddContent("map_id", challengeData.mapId);
            }
            
            // The tier is chosen again because rankPoint changed; RefreshData then resets the data
            // and saves it.
            SetChallengeMatchMain();
            RefreshData();
        }
    }

    private void SetChallengeMatchMain()
    {
        List<cfg.ChallengeMatchMain> list = _tables.TbChallengeMatchMain.DataList;
        int Point = challengeData.rankPoint;
        challengeMatchMain = list[0];
        // Walks from the last row down, subtracting each RankPoint, and picks the first row where
        // the remainder goes negative. With three rows of 100 points, 50 points picks the last
        // row, 150 the middle one and 250 the first. If the remainder never goes negative, the
        // first row stays selected.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            Point = Point - list[i].RankPoint;
            if (Point < 0)
            {
                challengeMatchMain = list[i];
                break;
            }
        }

        // A new calendar day, compared by day of year, resets the daily match count and moves
        // startTime to now.
        if (challengeData.startTime.DayOfYear != ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear)
        {
            // A match is pending when endTime is not before the old startTime, meaning one was
            // started and not yet closed.
            bool matchPending = !(challengeData.endTime < challengeData.startTime);
            challengeData.number = 0;
            challengeData.startTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            // A finished match that was not closed yet stays pending so it is still settled.
            if (matchPending && challengeData.endTime <= challengeData.startTime)
            {
                // One tick past the new startTime keeps an ended match apart from the no-match
                // marker while it stays expired.
                challengeData.endTime = challengeData.startTime.AddTicks(1);
            }
        }
    }
    //检测状态是否可进入排位赛
    public int ChallengeState()
    {
        // Returns 0 for missing match data or no match in progress, 1 for a running match, and 2
        // for a match that has ended but has not been closed.
        if (challengeData == null || challengeData.eliminateNumber == null || challengeData.robotAccountList == null || challengeData.endTime < challengeData.startTime)
            return 0;
        if (challengeData.endTime > ZZTimeHelper.UtcNow().UtcNowOffset())
            return 1;
        else
            return 2;
    }

    public TimeSpan GetTimeSpan()
    {
        // The result is negative once the match has ended.
        return challengeData.endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
    }
    private void SaveChallengeData()
    {
        // The whole record is written as JSON under the ChallengeData key, in the shape
        // InitChallengeData reads back.
        PlayFabMgr.Instance.UpdateUserDataValue("ChallengeData",JsonConvert.SerializeObject(challengeData),true);
    }
}
