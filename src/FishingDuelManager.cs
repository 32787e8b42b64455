/*
 * Runs one duel against a simulated opponent. On construction it reads the saved duel record and
 * the config tables, picks the player's rank row from trophy progress, draws a robot and its rank,
 * and restores the saved entry multiplier. Before play, FishBasicRandom deals shuffled quality
 * sequences to a player queue and a robot queue. SetRobot then simulates the robot's whole timed
 * run into robotInfos. During play the caller records rounds with NewDuelFishingData and AddScore.
 * OnJoin spends tickets and stakes trophies up front, SetProgress settles trophies from the score
 * gap, and SendFishingData uploads the player's rounds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using Newtonsoft.Json;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// 渔斗管理器,用于管理渔斗活动中的数据和逻辑。
/// </summary>
public partial class FishingDuelManager
{
    /// <summary>
    /// 存储单人钓鱼数据的键。
    /// </summary>
    public const string SoloDataKey = "SoloDataKey";
    /// <summary>
    /// 表示渔斗事件的常量字符串。
    /// </summary>
    public const string EventPkDuel = "EventPkDuel";

    /// <summary>
    /// Excel表格的引用。
    /// </summary>
    Tables _tables;

    /// <summary>
    /// 自定义服务器管理器的引用，它提供了基于PlayFab的云引擎接口，用于实现例如排行榜、匹配系统等复杂逻辑
    /// </summary>
    ICustomServerMgr customServerMgr;
    /// <summary>
    /// 钓鱼事件数据。
    /// </summary>
    FishingEventData eventData;
    /// <summary>
    /// 钓鱼事件的数据引用。
    /// </summary>
    FishingEvent fishingEvent;
    /// <summary>
    /// 渔斗事件数据。
    /// </summary>
    public DuelData duelData => eventData.duelData;
    /// <summary>
    /// 渔斗当前进度
    /// 存储本次渔斗游戏开始前的累积进度（奖杯数）；结算后会更新为新进度值
    /// </summary>
    public int curProgress;
    /// <summary>
    /// 用于倍率的索引
    /// </summary>
    int magnificationIndex
    {
        // The index is stored in the saved duel record's multiple field, not in this manager.
        get => duelData.multiple;
        // Every write saves the duel record at once, so the chosen multiplier survives a restart.
        set
        {
            duelData.multiple = value;
            eventData.SaveDuelData();
        }
    }
    /// <summary>
    /// The multiplier value itself. SetCurRankData and SetMagnification set it to
    /// MagList[magnificationIndex]. OnJoin and SetProgress scale the ticket cost and the trophy
    /// change by it.
    /// </summary>
    public int magnification { get; set; }
    /// <summary>
    /// The player's score for this match. AddScore raises it, and SetProgress compares it with
    /// enermyPTS.
    /// </summary>
    public int curPTS { get; private set; }
    public int enermyPTS { get; set; }
    /// <summary>
    /// 赛季等级数据
    /// </summary>
    public cfg.EventSolomain eventSolomain { get; private set; }
    /// <summary>
    /// 比赛前的赛季等级数据
    /// </summary>
    public cfg.EventSolomain beforeSolomain { get; private set; }
    /// <summary>
    /// 单人钓鱼配置对象。
    /// </summary>
    public TbEventSoloConfig eventSoloConfig { get; private set; }
    /// <summary>
    /// 获取钓鱼数据列表。
    /// </summary>
    public List<DuelFishingData> fishInfos { get; private set; }

    /// <summary>
    /// 当前机器人ID
    /// </summary>
    public int robotId { get; private set; }
    /// <summary>
    /// 机器人数据
    /// </summary>
    public EventSoloRobot eventSoloRobot { get; private set; }
    /// <summary>
    /// 机构人阶位
    /// </summary>
    public int robotTier { get; private set; }
    /// <summary>
    /// 机器人赛季等级数据
    /// </summary>
    public cfg.EventSolomain robotSolomain { get; private set; }

    /// <summary>
    /// 机器人钓鱼数据
    /// </summary>
    public List<DuelFishingData> robotInfos { get; private set; }
    /// <summary>
    /// 机器人出鱼個数
    /// </summary>
    public int robotInfoCount { get; set; }
    /// <summary>
    /// 模式ID
    /// </summary>
    public cfg.EventSoloMode eventSoloMode { get; private set; }
    /// <summary>
    /// 更多鱼字段
    /// </summary>
    public ES_MoreFish MoreFishParam { get; private set; }

    /// <summary>
    /// 玩家鱼品质队列
    /// </summary>
    Queue<int> PlayerFishQuality = new Queue<int>();
    /// <summary>
    /// 机器人鱼品质队列
    /// </summary>
    Queue<int> RobotFishQuality = new Queue<int>();


    int MaxWhileCount = 20000;
    /// <summary>
    /// 事件监听
    /// </summary>
    public EventAggregator eventAggregator = new EventAggregator();
    /// <summary>
    /// 构造函数，初始化单人钓鱼管理器。
    /// </summary>
    public FishingDuelManager()
    {
        // Every dependency comes from GContext, so the tables, server manager and event data must
        // be registered before this manager is constructed.
        _tables = GContext.Resolve<cfg.Tables>();
        this.eventSoloConfig = _tables.TbEventSoloConfig;
        customServerMgr = GContext.Resolve<ICustomServerMgr>();
        eventData = GContext.Resolve<FishingEventData>();
        // The duel event row's RedirectID selects the mode row. ModeParam is kept only when it is
        // an ES_MoreFish. Otherwise MoreFishParam stays null and SetRobot applies no luck or
        // damage bonus.
        fishingEvent = _tables.TbFishingEvent.GetOrDefault(duelData.eventID);
        eventSoloMode = _tables.TbEventSoloMode.GetOrDefault(fishingEvent.RedirectID);
        if (eventSoloMode != null)
        {
            if (eventSoloMode.ModeParam is ES_MoreFish)
            {
                MoreFishParam = eventSoloMode.ModeParam as ES_MoreFish;
            }
        }
        // The rank, robot and multiplier are chosen here at construction.
        SetCurRankData();
    }
    /// <summary>
    /// 玩家阶位数据
    /// </summary>
    void SetCurRankData()
    {
        var datas = _tables.TbEventSolomain.DataList;
        eventSolomain = datas[0];
        // Scans from the last row down and takes the first row whose lower trophy bound the
        // progress reaches, so the rows are taken to be in ascending bound order. Progress below
        // every bound keeps row 0. Example: bounds 0, 100, 300 with progress 150 give the row at
        // index 1.
        for (int i = datas.Count - 1; i >= 0; i--)
        {
            if (duelData.progress >= datas[i].TrophyRange[0])
            {
                eventSolomain = datas[i];
                break;
            }
        }
        //玩家鱼info
        fishInfos = new List<DuelFishingData>();
        //机器人阶位数据
        var RobotAccountList = eventSolomain.RobotAccountList;
        // The robot is picked in two stages. A random account ID from the rank row selects a
        // TbEventSoloRobot record, then robotId is replaced by a random entry of that record's
        // RobotList. Unity's integer Random.Range excludes its upper bound, so each list index can
        // be drawn.
        robotId = RobotAccountList[Random.Range(0, RobotAccountList.Count)];
        eventSoloRobot = _tables.TbEventSoloRobot.DataMap[robotId];
        var RobotList = eventSoloRobot.RobotList;
        robotId = RobotList[Random.Range(0, RobotList.Count)];
        // The robot's tier is drawn on its own, and robotSolomain is the last rank row with that
        // tier. That row supplies the robot's silence time, fishing time and loss chance in
        // GetRobotInfo.
        robotTier = eventSolomain.RobotTierList[Random.Range(0, eventSolomain.RobotTierList.Count)];
        robotSolomain = _tables.TbEventSolomain.DataList.FindLast(t => t.RankTier == robotTier);

        // A saved index beyond the current rank's MagList, for example after dropping to a rank
        // with fewer multipliers, starts again from the first multiplier.
        if (magnificationIndex >= eventSolomain.MagList.Count)
        {
            magnificationIndex = 0;
        }
        magnification = eventSolomain.MagList[magnificationIndex];
    }
    /// <summary>
    /// 渔斗赛机器人
    /// </summary>
    void SetRobot()
    {
        var mapData = _tables.TbMapData.DataMap[duelData.mapId];
        // GetRange copies the first five quality weights, so the bonus below changes only this
        // copy and not the global config.
        var luckBasic = _tables.TbGlobalConfig.FishLuckBasic.GetRange(0, 5);
        float damage = 0;
        if (MoreFishParam != null)
        {
            // Damage plus Extra shortens every simulated fishing time in GetRobotInfo.
            damage = MoreFishParam.Damage + MoreFishParam.Extra;
            var Quality = MoreFishParam.Quality;
            for (int i = 0; i < Quality.Count; i++)
            {
                // Quality entries are 1-based. Each listed quality's weight is scaled by 1 +
                // FishLuckParam, so a weight of 20 with FishLuckParam 0.5 becomes 30.
                luckBasic[Quality[i] - 1] *= (1 + MoreFishParam.FishLuckParam);
            }
        }
        var all = luckBasic.Sum();
        //机器人数据
        robotInfos = new List<DuelFishingData>();

        robotInfoCount = 0;
        //机器人阶位模拟
        var remaningTime = eventSoloConfig.EventTime;
        // Simulates the robot's match as back-to-back catches until the event time runs out. Each
        // fish costs silence time and fishing time, then reward time.
        while (remaningTime > 0)
        {
            // Qualities queued by FishBasicRandom are used first. Once the queue returns -1, the
            // quality is rolled from the weights.
            int index = GetRobotFishQuality();
            if (index == -1)
            {
                index = FishQualityRandom(luckBasic, all);
            }
            DuelFishingData info = GetRobotInfo(index, mapData, damage);
            robotInfos.Add(info);
            remaningTime -= info.slienceTime;
            remaningTime -= info.fishingTime;
            // A fish whose fishing ends with less than one unit of time left is recorded as lost,
            // even if GetRobotInfo marked it won.
            if (remaningTime < 1)
            {
                info.isWin = false;
            }
            remaningTime -= info.rewardTime;

        }
    }
    /// <summary>
    /// 机器人模拟完整的钓鱼流程
    /// </summary>
    DuelFishingData GetRobotInfo(int index, MapData _curMapData, float Damage)
    {
        // index is a 0-based quality index into the map's drop lists, and the fish is picked
        // uniformly from that quality's IDs.
        var fishIDList = _curMapData.DropFishList[index].FishIDList;
        var ratio = Random.Range(0, fishIDList.Count);
        DuelFishingData fishingData = new DuelFishingData();
        fishingData.fishItemId = (fishIDList[ratio]);

        var SlienceTime = robotSolomain.SlienceTime;
        fishingData.slienceTime = Random.Range(SlienceTime[0], SlienceTime[1]);

        // The base fishing time is FishTime at the quality index, falling back to the first entry
        // when the list is shorter. It is then jittered by up to ±FishTimeRandomRange and divided
        // by 1 + Damage. Example: base 20 with jitter 0.05 gives 21, and Damage 0.5 brings it to
        // 14 after truncation.
        float mathFishingTime = robotSolomain.FishTime[0];
        if (index < robotSolomain.FishTime.Count)
        {
            mathFishingTime = robotSolomain.FishTime[index];
        }
        mathFishingTime *= (1 + Random.Range(-robotSolomain.FishTimeRandomRange, robotSolomain.FishTimeRandomRange));
        if (Damage > 0)
        {
            mathFishingTime = mathFishingTime / (1 + Damage);
        }
        fishingData.fishingTime = (int)mathFishingTime;
        // The catch succeeds with probability 1 - FishLoseProb. A lost catch keeps rewardTime and
        // point at their default of 0.
        if (Random.Range(0f, 1f) >= robotSolomain.FishLoseProb)
        {
            fishingData.isWin = true;
            fishingData.rewardTime = 5;

            var item = _tables.TbItem.DataMap[fishingData.fishItemId];
            var fish = _tables.TbFishData.DataMap[item.RedirectID];
            Debug.Log("duel fishSequence robot: " + item.Quality);
            var drop = _tables.TbDrop[fish.DropID];
            // Points start from the first drop count, scaled by the fish's PointExtraParam and by
            // a random weight factor in 1 ± WeightRandom.
            float cout = drop.DropList.DropCountList[0];
            cout *= fish.PointExtraParam * Random.Range(1 - fish.WeightRandom, 1 + fish.WeightRandom);

            float pro = 0;
            // For the card bonus, the fish's position in the map's fish list, wrapped by the
            // number of CardLevel rows, picks a row. Then (map ID - 1), wrapped by that row's
            // length, picks the level. Example: position 7, 5 rows, map 3 and row length 2 give
            // row 2, column 0. Level 0 and fish missing from the list get no bonus.
            var fishIndex = _curMapData.FishList.IndexOf(fish.ID);
            if (fishIndex >= 0)
            {
                var levelList = eventSoloRobot.CardLevel;
                fishIndex = fishIndex % (levelList.Count);
                var level = levelList[fishIndex];
                var levelIndex = (_curMapData.ID - 1) % level.Count;
                var fishCardLevel = level[levelIndex];
                if (fishCardLevel > 0)
                {
                    pro = _tables.TbFishCard[fish.FishCardID].WeightMagList[fishCardLevel - 1];
                }
            }
            // Rod and card bonuses multiply. RodBonus 0.2 with a card bonus of 0.5 gives 1.8 times
            // the base, and the result is truncated to int.
            var rot = (1 + eventSoloRobot.RodBonus) * (1 + pro);
            fishingData.point = (int)(cout * rot);
        }
        else
        {
            Debug.Log("duel fishSequence robot: " + 0);
        }
        return fishingData;
    }
    /// <summary>
    /// 计算玩家奖杯数，若低于最低奖杯数则归为最低奖杯数
    /// </summary>
    public bool SetProgress()
    {
        // A tie counts as a loss, because only a positive score gap wins.
        int diffPTS = curPTS - enermyPTS;
        var r = diffPTS > 0;
        if (r)
        {
            // The change is applied to duelData.progress as it stands at this call, scaled by the
            // multiplier, and then clamped to MinTrophy.
            duelData.progress += eventSolomain.WinTrophy * magnification;
        }
        else
        {
            duelData.progress -= eventSolomain.LoseTrophy * magnification;
        }
        if (duelData.progress < _tables.TbEventSoloConfig.MinTrophy)
        {
            duelData.progress = _tables.TbEventSoloConfig.MinTrophy;
        }
        // preProgress receives the settled progress. beforeSolomain becomes the rank row matching
        // it, found with the same descending scan as SetCurRankData, while eventSolomain keeps the
        // rank the match was played at.
        eventData.duelData.preProgress = duelData.progress;
        beforeSolomain = eventSolomain;
        var datas = _tables.TbEventSolomain.DataList;
        for (int i = datas.Count - 1; i >= 0; i--)
        {
            if (duelData.progress >= datas[i].TrophyRange[0])
            {
                beforeSolomain = datas[i];
                break;
            }
        }
        // A single save stores the new progress and preProgress together.
        eventData.SaveDuelData();
        return r;
    }
    /// <summary>
    /// 玩家报名渔斗所消耗的门票个数
    /// </summary>
    public void SetMagnification()
    {
        // Cycles through the rank's multipliers. Wrapping back to the first plays a light-impact
        // haptic, and any other step plays a selection haptic.
        magnificationIndex++;
        if (magnificationIndex >= eventSolomain.MagList.Count)
        {
            magnificationIndex = 0;
            GContext.Publish(new VibrationData(HapticTypes.LightImpact));
        }
        else
        {
            GContext.Publish(new VibrationData(HapticTypes.Selection));
        }
        magnification = eventSolomain.MagList[magnificationIndex];
    }
    /// <summary>
    /// 是否是报名倍率最大：已达最大倍率
    /// </summary>
    /// <returns></returns>
    public bool IsMaxMagnification()
    {
        return magnificationIndex == eventSolomain.MagList.Count - 1;
    }
    /// <summary>
    /// 开始渔斗
    /// </summary>
    public void OnJoin()
    {
        //渔斗结算进度
        curProgress = duelData.progress;
        // curProgress keeps the pre-match trophies, and the loss stake is deducted now, clamped to
        // MinTrophy. Example: progress 120, LoseTrophy 10 and multiplier 3 leave 90. The ticket
        // cost equals the multiplier.
        duelData.progress -= eventSolomain.LoseTrophy * magnification;
        if (duelData.progress < _tables.TbEventSoloConfig.MinTrophy)
        {
            duelData.progress = _tables.TbEventSoloConfig.MinTrophy;
        }

        eventData.AddDuelTickets(-magnification);
    }
    /// <summary>
    /// 服务器下发的抽取的mapId
    /// </summary>
    /// <param name="id"></param>
    public void SetMapId(int id)
    {
        duelData.mapId = id;
        eventData.SaveDuelData();
    }
    /// <summary>
    /// 渔斗赛地图：Id小于当前解锁地图Id，随机生成两张可选择地图
    /// </summary>
    public int GetRandmMap()
    {
        // Candidates are map IDs up to the smaller of the rank's MaxMapId and the player's last
        // unlocked map, excluding the current map. The scan stops at the first ID over the cap, so
        // the table is taken to be in ascending ID order. When nothing qualifies, the cap itself
        // is returned, and it can equal the current map.
        int curId = duelData.mapId;
        var data = _tables.TbMapData.DataList;
        var lastMapId = GContext.Resolve<PlayerData>().lastMapId; //解锁地图Id
        var maxMapId = eventSolomain.MaxMapId;  //渔斗赛最大地图
        if (maxMapId > (int)lastMapId)
        {
            maxMapId = (int)lastMapId;
        }
        List<int> lst = new List<int>();
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].ID > maxMapId)
            {
                break;
            }
            if (data[i].ID == curId)
            {
            }
            else
            {
                lst.Add(data[i].ID);
            }
        }
        if (lst.Count == 0)
        {
            return maxMapId;
        }
        return lst[Random.Range(0, lst.Count)];
    }
    public List<ItemData> GetReward()
    {
        // The win reward is resolved from the rank row's WinReward drop ID.
        return GContext.Resolve<PlayerItemData>().GetItemDataByDropId(eventSolomain.WinReward);
    }
    public DuelFishingData NewDuelFishingData()
    {
        // Starts a player round record with fishingTime 300 and isWin false and appends it to
        // fishInfos. The caller fills in the rest through the returned object.
        var res = new DuelFishingData();
        res.isWin = false;
        res.slienceTime = 0;
        res.fishingTime = 300;
        fishInfos.Add(res);
        return res;
    }
    /// <summary>
    /// 添加积分
    /// </summary>
    /// <param name="score"></param>
    public void AddScore(int score)
    {
        curPTS += score;
    }
    /// <summary>
    /// 发送渔斗赛数据
    /// </summary>
    public async void SendFishingData()
    {
        // Uploads only when more than two rounds were recorded. Because the method is async void,
        // callers cannot await it or catch its failures, and the server response is only logged.
        if (fishInfos.Count > 2)
        {
            var s = GContext.Resolve<game.IUserService>();
            int rodId = (int)GContext.Resolve<PlayerData>().equipRodID;
            // The player snapshot is serialized to a JSON string and sent as the request's
            // duelData field, filed under the player's rank tier.
            var f = JsonConvert.SerializeObject(new ZZDuelFishingData
            {
                displayName = s.DisplayName,
                avatarUrl = s.AvatarUrl,
                progress = duelData.progress,
                mapId = this.duelData.mapId,
                cardAllLevel = GContext.Resolve<PlayerFishData>().GetFishLevelByMap(this.duelData.mapId),
                rodId = rodId,
                rodLevel = GContext.Resolve<PlayerFishData>().GetRodLevel(rodId),
                rodStar = GContext.Resolve<PlayerFishData>().GetRodPiece(rodId),
                fishInfos = fishInfos,
                modeId = fishingEvent.RedirectID
            });
            Debug.Log("SendFishingData:" + f);
            var resp = await customServerMgr.DuelRequest("SetDuelFishingData", new SetDuelDataRequest() { rankTier = eventSolomain.RankTier, playerId = s.UserId, duelData = f });
            Debug.Log("SendFishingData:" + resp);
        }
    }
    /// <summary>
    /// 取出玩家当前钓上来的鱼的品质
    /// </summary>
    /// <returns></returns>
    public int GetPlayerFishQuality()
    {
        if (PlayerFishQuality.Count > 0)
        {
            // Queued qualities are 1-based, and subtracting one gives the index used for the map's
            // drop lists. -1 signals an empty queue.
            return PlayerFishQuality.Dequeue() - 1;//处理charMap中的品质
        }
        return -1;//没有取到返回-1
    }
    /// <summary>
    /// 取出机器人当前钓上来的鱼的品质
    /// </summary>
    /// <returns></returns>
    int GetRobotFishQuality()
    {
        if (RobotFishQuality.Count > 0)
        {
            // Uses the same conversion for the robot queue. SetRobot rolls a random quality when
            // it gets -1.
            return RobotFishQuality.Dequeue() - 1;//处理charMap中的品质
        }
        return -1;//没有取到返回-1
    }
    /// <summary>
    /// 临时用的品质随机方法
    /// </summary>
    /// <returns></returns>
    public int FishQualityRandom(List<float> FishLuckBasic, float allBasic)
    {
        // A weighted pick: a roll in [0, total] is compared against the running sum of weights,
        // skipping near-zero ones. Example: weights 50, 30, 15, 4, 1 and a roll of 70 reach 80 at
        // index 1. If no sum reaches the roll, index 0 is returned.
        float allBasicSum = Random.Range(0, allBasic);
        float basicValue = 0;
        int index = 0;
        for (int i = 0; i < FishLuckBasic.Count; i++)
        {
            if (FishLuckBasic[i] > 0.0001f)
            {
                basicValue += FishLuckBasic[i];
                if (allBasicSum <= basicValue)
                {
                    index = i;
                    break;
                }
            }
        }
        return index;
    }
    /// <summary>
    /// 干预
    /// 假设玩家和机器人都为高倍房间，[1,4]，
    /// 玩家目标：如果是高级房间前几个位置为[2，3，4，1][3，1，4，2]
    /// 机器人位置：随机，[2,4,1,3][3,1,2,4]
    /// 中间排除范围设置在玩家相应位置进行设置，如玩家[3，1，4，2]，机器人[1，3，2，4]==》排除3，1
    /// </summary>
    public void FishBasicRandom()
    {
        // A random match row supplies two candidate sequence lists. Each becomes a shuffled
        // quality list, and a coin flip decides which one the player gets. SetRobot then consumes
        // the robot queue, so this must run before play and before GetPlayerFishQuality is read.
        var FishSequenceIDs = _tables.TbEventSoloMatchSequence.DataList;
        int FishSequenceIDsCount = FishSequenceIDs.Count;
        //1.select play and robot quality
        var FishSequenceID = FishSequenceIDs[Random.Range(0, FishSequenceIDsCount)];
        var sequenceIDs1 = FishListValue(FishSequenceID.Sequence1);
        var sequenceIDs2 = FishListValue(FishSequenceID.Sequence2);
        if (Random.value < 0.5f)
        {
            PlayerFishQuality = new Queue<int>(sequenceIDs1);
            RobotFishQuality = new Queue<int>(sequenceIDs2);
        }
        else
        {
            PlayerFishQuality = new Queue<int>(sequenceIDs2);
            RobotFishQuality = new Queue<int>(sequenceIDs1);
        }
        SetRobot();
    }
    /// <summary>
    /// 交换鱼的位置
    /// </summary>
    /// <param name="fishList"></param>
    /// <param name="i"></param>
    /// <param name="index"></param>
    void ExchangeValue(List<int> fishList, int i, int index)
    {
        // Swaps through sum and difference instead of a temporary. If i equalled index the value
        // would become zero, which is why the callers skip that case.
        fishList[i] += fishList[index];
        fishList[index] = fishList[i] - fishList[index];
        fishList[i] -= fishList[index];
    }

    /// <summary>
    /// 获取FishValue List
    /// </summary>
    /// <param name="sequenceIDs"></param>
    /// <returns></returns>
    List<int> FishListValue(List<int> sequenceIDs)
    {
        // The sequence needs at least eight entries. The first six and the next two are shuffled
        // separately, so each quality stays within its block, and entries past the eighth are
        // dropped.
        int SequenceID = sequenceIDs[Random.Range(0, sequenceIDs.Count)];
        var FishSequences = _tables.TbEventSoloFishSequence.DataMap[SequenceID].FishSequence;
        //初始品质
        int startIndex = 6;
        int endIndex = 2;
        var Lst_1 = FishSequences.GetRange(0, startIndex);
        var Lst_2 = FishSequences.GetRange(startIndex, endIndex);
        // Each position swaps with a random position in the same block.
        for (int index = 0; index < startIndex; index++)
        {
            var random = Random.Range(0, startIndex);
            if (index != random)
            {
                ExchangeValue(Lst_1, index, random);
            }
        }
        for (int index = 0; index < endIndex; index++)
        {
            var random = Random.Range(0, endIndex);
            if (index != random)
            {
                ExchangeValue(Lst_2, index, random);
            }
        }
        Lst_1.AddRange(Lst_2);
        Debug.Log("duel fishSequence original data:"+string.Join(',', FishSequences)+"  Exchange :"+string.Join(',', Lst_1));
        return Lst_1;
    }
}
#region 数据类型
/// <summary>
/// 渔斗赛鱼具合集
/// </summary>
public class ZZDuelFishingData
{
    /// <summary>
    /// The payload serialized to JSON in SendFishingData. Its property names become the JSON keys.
    /// </summary>
    public string displayName { get; set; }
    public string avatarUrl { get; set; }
    public int progress { get; set; }
    public int mapId { get; set; }
    public int cardAllLevel { get; set; }
    public int rodId { get; set; }
    public int rodStar { get; set; }
    public int rodLevel { get; set; }
    public int modeId { get; set; }
    public List<DuelFishingData> fishInfos { get; set; }
}
/// <summary>
/// 玩家每轮的钓鱼信息
/// </summary>
public class DuelFishingData
{
    /// <summary>
    /// The robot simulation fills slienceTime, fishingTime, rewardTime, isWin, fishItemId and
    /// point, but it does not set castingTime.
    /// </summary>
    public int slienceTime { get; set; }
    public int castingTime { get; set; }
    public int fishingTime { get; set; }
    public int rewardTime { get; set; }
    public bool isWin { get; set; }
    public int fishItemId { get; set; }
    public int point { get; set; }
}
#endregion
/// <summary>
/// 渔斗赛数据，适应于3.0
/// </summary>
public class DuelData
{
    /// <summary>
    /// 事件Id
    /// </summary>
    public int eventID;
    /// <summary>
    /// 奖励事件Id
    /// </summary>
    public int rewardEventID;
    /// <summary>
    /// 渔斗赛之前的进度
    /// </summary>
    public int preProgress;
    /// <summary>
    /// 渔斗赛进度
    /// </summary>
    public int progress;
    /// <summary>
    /// 门票数量
    /// </summary>
    public int tickets;
    /// <summary>
    /// 玩家当日渔斗赛次数
    /// </summary>
    public int soloTimes;
    /// <summary>
    /// 地图Id
    /// </summary>
    public int mapId;
    /// <summary>
    /// 报名门票倍数
    /// </summary>
    public int multiple;
    /// <summary>
    /// RePVPToken
    /// </summary>
    public int rePVPToken;
    /// <summary>
    /// 上次商店刷新的日期
    /// </summary>
    public int pvpShopTimeDay = -1;
    /// <summary>
    /// 购买商品
    /// </summary>
    public Dictionary<int, int> buyItem = new();
}
/// <summary>
/// The body of the SetDuelFishingData request. duelData carries the JSON string of a
/// ZZDuelFishingData.
/// </summary>
public class SetDuelDataRequest
{
    public int rankTier { get; set; }
    public string playerId { get; set; }
    public string duelData { get; set; }
}
public class SetDuelDataResp
{
    public int code { get; set; }
}
public class GetDuelDataRequest
{
    public int rankTier { get; set; }
    public string playerId { get; set; }
}
public class GetDuelDataResp
{
    public List<string> duelDatas { get; set; }
}
