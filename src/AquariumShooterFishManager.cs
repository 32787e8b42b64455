/*
 * Builds, caches and reads the per-slot fish-tank data for an opponent, then settles one robbery
 * attempt against it. A robot opponent's tank is generated locally by weighted random draws over
 * the egg, fish and robot config tables and stored in PlayerPrefs. A real player's tank is fetched
 * from the custom server. A fishing-hunt result can also build a fixed tank with predecided
 * robbery outcomes. One of the GetData calls or GetDataFishHuntInit must set serverData before
 * RobFishRequest runs, because RobFishRequest reads slots, fish configs and the stored hunt
 * results from it to compute the payout, rank points and the report sent back.
 */
using Cysharp.Threading.Tasks;
using asap.core;
using game;
using cfg;
using GameCore;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;

/// <summary>
/// 将缸信息数据化，并提供操作接口
/// </summary>
public class AquariumShooterFishManager
{
    private Tables _tables ;
    private ICustomServerMgr customServerMgr;
    /// <summary>
    /// Set only by GetData and GetDataFishHuntInit; RobFishRequest indexes its slotDatas by group,
    /// so it must be assigned first.
    /// </summary>
    public AquariumServerData serverData { get; private set; }
    public int MapId
    {
        // Falls back to 101 only while serverData is still null.
        get
        {
            //一定是存在的，这个值在流程中已经被设置过了
            return serverData?.mapId ?? 101;
        }
    }
    /// <summary>
    /// Both dependencies are resolved once from the global container, so an instance must not be
    /// created before Tables and ICustomServerMgr are registered.
    /// </summary>
    public AquariumShooterFishManager()
    {
        _tables = asap.core.GContext.container.Resolve<Tables>();
        customServerMgr = asap.core.GContext.container.Resolve<ICustomServerMgr>();
    }
    /// <summary>
    /// Picks a quality by weighted draw over the egg's quality weights, then a random fish item for
    /// that quality, and writes both into the slot. Example: weights [50,30,20] sum to 100; a draw
    /// of 65 passes 50, then reaches 80 &gt; 65, so index 1 is chosen.
    /// </summary>
    private void RobotSetFish(MapData mapData, AquariumSlotData aquariumSlotData, AquariumEgg tankEgg)
    {
        var fishItemList = mapData.DropFishList;
        var HatchFishQualityProb = tankEgg.HatchFishQualityProb;
        float qualityWeightData = HatchFishQualityProb.Sum();
        float qualityResult = Random.Range(0, qualityWeightData);
        float qualityTmp = 0;
        var hatchFishQuality = tankEgg.HatchFishQuality;
        // Starts at the last quality so a draw that never exceeds the running sum still yields a
        // valid value.
        int fishQuality = hatchFishQuality[hatchFishQuality.Count - 1];
        for (int i = 0; i < tankEgg.HatchFishQuality.Count; i++)
        {
            qualityTmp += HatchFishQualityProb[i];
            if (qualityTmp > qualityResult)
            {
                fishQuality = hatchFishQuality[i];
                break;
            }
        }
        // Qualities of 6 and up draw from the shared special list in the aquarium config; lower
        // ones use the map's drop list at position quality - 1, so quality 1 maps to entry 0.
        if (fishQuality >= 6)
        {
            var fishItemIDList = _tables.TbAquariumConfig.AquariumSpFishList;
            aquariumSlotData.fishItemID = fishItemIDList[Random.Range(0, fishItemIDList.Count)];
        }
        else
        {
            var fishItemIDList = fishItemList[fishQuality - 1].FishIDList;
            aquariumSlotData.fishItemID = fishItemIDList[Random.Range(0, fishItemIDList.Count)];
        }
        aquariumSlotData.aquariumFishID = fishQuality;
    }
    /// <summary>
    /// Weighted pick of the fish count for the slot. The int overload of Random.Range excludes its
    /// upper bound, so the draw lies in 0..sum-1. Example: weights [3,1] sum to 4; a draw of 3 is
    /// not passed by 3 but is by 4, giving the second quantity.
    /// </summary>
    private void RobotSetFishCount(AquariumSlotData aquariumSlotData, AquariumEgg tankEgg)
    {
        var HatchFishQuantityProb = tankEgg.HatchFishQuantityProb;
        int qualityWeightData = HatchFishQuantityProb.Sum();
        int qualityResult = Random.Range(0, qualityWeightData);
        int qualityTmp = 0;
        // Defaults to the first quantity if no entry is selected, for example when every weight is
        // zero.
        int fishCount = tankEgg.HatchFishQuantity[0];
        for (int i = 0; i < tankEgg.HatchFishQuantity.Count; i++)
        {
            qualityTmp += HatchFishQuantityProb[i];
            if (qualityTmp > qualityResult)
            {
                fishCount = tankEgg.HatchFishQuantity[i];
                break;
            }
        }
        aquariumSlotData.fishMQ = fishCount;
    }
    /// <summary>
    /// Needs aquariumFishID already set by RobotSetFish and fishMQ by RobotSetFishCount, so it must
    /// be called after both.
    /// </summary>
    private void RobotSetTime(AquariumSlotData aquariumSlotData, AquariumEgg tankEgg)
    {
        var fishInfo = _tables.TbAquariumFish.GetOrDefault(aquariumSlotData.aquariumFishID);
        aquariumSlotData.growthTime = Random.Range(fishInfo.GrowthTime[0], fishInfo.GrowthTime[1]);
        aquariumSlotData.hatchTime = Random.Range(tankEgg.HatchTime[0], tankEgg.HatchTime[1]);
        aquariumSlotData.mutants = 0;
        // Rolls once per fish in the slot, so mutants ranges from 0 to fishMQ; RobFishRequest
        // treats the first mutants indices of a slot as the mutant fish.
        for (int i = 0; i < aquariumSlotData.fishMQ; i++)
        {
            if (Random.Range(0, 1f) < fishInfo.MutantProb)
            {
                aquariumSlotData.mutants++;
            }
        }
    }
    /// <summary>
    /// Returns the cached robot tank for this id if one was saved, otherwise generates one slot per
    /// robot HatchSlots, saves it to PlayerPrefs and returns it. RobFishRequest deletes the cache
    /// after a successful robbery of a robot, which forces a fresh tank next time.
    /// </summary>
    private AquariumServerData SetRobot(string playFabId)
    {
        // The id is parsed as hexadecimal to find the robot row, so a non-hex id throws here.
        int robotNum = System.Convert.ToInt32(playFabId, 16);
        var robotData = _tables.TbRobot.GetOrDefault(robotNum);

        string modelStr = nameof(AquariumServerData);
        // The cache key is the type name plus only the last character of the id, so robots whose
        // ids end in the same character share one saved tank.
        var aquariumServerStr = PlayerPrefs.GetString(modelStr+ playFabId[playFabId.Length-1].ToString());
        var nowTime = ZZTimeHelper.UtcNow();

        AquariumServerData aquariumServerData = new AquariumServerData();
        if (!string.IsNullOrEmpty(aquariumServerStr))
        {
            try
            {
                aquariumServerData = JsonConvert.DeserializeObject<AquariumServerData>(aquariumServerStr);
                // Saved data carries the save-time startTime, so any earlier save is returned as
                // is; otherwise the deserialized object is reused and its fields are overwritten
                // below.
                if (aquariumServerData.startTime < ZZTimeHelper.UtcNow())
                {
                    Debug.Log($"nextOpponent InitFish SetRobotMapId {aquariumServerData.mapId}");
                    return aquariumServerData;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("AquariumServerDataStr Error");
            }
        }
        // The map comes from SmallGameData rather than from the robot row, so it has to be set
        // there before a robot is generated.
        aquariumServerData.mapId = GContext.container.Resolve<SmallGameData>().RobotMapId;
        aquariumServerData.startTime = ZZTimeHelper.UtcNow();
        aquariumServerData.slot = robotData.HatchSlots;
        var aquariumSlotDatas = new List<AquariumSlotData>();
        var aquariumResultDatas = new List<AquariumResultData>();
        var aquariumHurtDatas = new List<AquariumHurtData>();
        var _dataEggList = _tables.TbAquariumEgg.DataList;
        // Starting the sum slightly below zero keeps the float draw, whose upper bound Unity
        // includes, just under the true total, so the loop below always reaches an egg before it
        // runs out.
        float weightData = -0.0001f;
        for (int i = 0; i < _dataEggList.Count; i++)
        {
            weightData += _dataEggList[i].Weight;
        }
        bool isFoundSpeedUp = false;
        MapData mapData = _tables.TbMapData.GetOrDefault(aquariumServerData.mapId);
        // For each slot: pick an egg by weight, then quality, count and timings in that order,
        // since each step reads fields the previous one wrote.
        for (int i = 0; i < aquariumServerData.slot; i++)
        {
            var aquariumSlotData = new AquariumSlotData();
            var eggResult = Random.Range(0, weightData);
            var eggTmp = 0f;
            var tankEgg = _dataEggList[0];
            foreach (var egg in _dataEggList)
            {
                eggTmp += egg.Weight;
                if (eggTmp > eggResult)
                {
                    tankEgg = egg;
                    break;
                }
            }
            aquariumSlotData.eggId = tankEgg.ID;
            RobotSetFish(mapData, aquariumSlotData, tankEgg);
            RobotSetFishCount(aquariumSlotData, tankEgg);
            RobotSetTime(aquariumSlotData, tankEgg);
            aquariumSlotData.startTime = nowTime;
            // Each slot has a HatchProb chance of getting acceleration values: hatch set one
            // second past hatchTime and growth scaled by a random fraction taken from the robot's
            // MatureProgress range.
            if (robotData != null && robotData.HatchProb > Random.Range(0, 1f))
            {
                isFoundSpeedUp = true;
                aquariumSlotData.accelerationHatch = aquariumSlotData.hatchTime + 1;//在破壳前1秒孵化
                aquariumSlotData.accelerationGrowth = aquariumSlotData.growthTime *
                    Random.Range(robotData.MatureProgress[0], robotData.MatureProgress[1]);
            }
            aquariumSlotData.index = i;
            aquariumSlotDatas.Add(aquariumSlotData);
            aquariumResultDatas.Add(new AquariumResultData());
            aquariumHurtDatas.Add(new AquariumHurtData());
        }
        // If no slot won the roll, slot 0 is given acceleration anyway, so every generated robot
        // tank has at least one sped-up slot.
        if (!isFoundSpeedUp)
        {
            aquariumSlotDatas[0].accelerationHatch = aquariumSlotDatas[0].hatchTime + 1;//在破壳前1秒孵化
            aquariumSlotDatas[0].accelerationGrowth = aquariumSlotDatas[0].growthTime *
                Random.Range(robotData.MatureProgress[0], robotData.MatureProgress[1]);
        }
        aquariumServerData.slotDatas = aquariumSlotDatas;
        aquariumServerData.aquariumResultDatas = aquariumResultDatas;
        aquariumServerData.aquariumHurtDatas = aquariumHurtDatas;
        // Written under the same last-character key that was read above, so the next call for this
        // robot reuses this tank.
        PlayerPrefs.SetString(modelStr + playFabId[playFabId.Length - 1].ToString(), JsonConvert.SerializeObject(aquariumServerData));
        return aquariumServerData;
    }
    /// <summary>
    /// 通过钓鱼的结果初始化鱼仓
    /// </summary>
    /// <param name="playFabId"></param>
    private List<int> HuntResult;
    /// <summary>
    /// HuntResult and DropID are filled by GetDataFishHuntInit and cleared by GetData; while
    /// non-null, RobFishRequest uses them per slot instead of random robbery rolls.
    /// </summary>
    private List<int> DropID;
    /// <summary>
    /// Builds a tank straight from a hunt result: one slot per Fishlist entry, with the quality,
    /// quantity, mutant and growth lists read at the same index, so each must be at least as long
    /// as Fishlist. Unlike SetRobot, nothing is cached in PlayerPrefs.
    /// </summary>
    public AquariumServerData GetDataFishHuntInit(string playFabId,FishHuntInit inti)
    {
        int robotNum = System.Convert.ToInt32(playFabId, 16);
        var robotData = _tables.TbRobot.GetOrDefault(robotNum);
        HuntResult = inti.HuntResult;
        DropID= inti.DropID;
        var nowTime = ZZTimeHelper.UtcNow();
        AquariumServerData aquariumServerData = new AquariumServerData();
        aquariumServerData.mapId = inti.MapID;
        aquariumServerData.startTime = ZZTimeHelper.UtcNow();
        var fishList = inti.Fishlist;
        var fishQulityList = inti.FishQualitylist;
        var fishQuantityList = inti.FishQuatitylist;
        var fishMutantList = inti.FishMutantlist;
        var fishGrowthListt = inti.FishGrowthlist;
        aquariumServerData.slot = fishList.Count;
        var aquariumSlotDatas = new List<AquariumSlotData>();
        var aquariumResultDatas = new List<AquariumResultData>();
        var aquariumHurtDatas = new List<AquariumHurtData>();
        for (int i = 0; i < aquariumServerData.slot; i++)
        {
            var aquariumSlotData = new AquariumSlotData();
            aquariumSlotData.eggId = 1;
            aquariumSlotData.fishItemID = fishList[i];
            aquariumSlotData.aquariumFishID = fishQulityList[i];
            aquariumSlotData.fishMQ = fishQuantityList[i];
            aquariumSlotData.startTime = nowTime;
            // Hatch and growth times are fixed at 1, with hatch acceleration 1.1 and growth
            // acceleration equal to the list value, so these slots do not depend on the egg and
            // fish timing tables.
            aquariumSlotData.hatchTime = 1;
            aquariumSlotData.growthTime = 1 ;
            aquariumSlotData.accelerationHatch = 1+0.1f;
            aquariumSlotData.accelerationGrowth = aquariumSlotData.growthTime * fishGrowthListt[i];
            aquariumSlotData.mutants = fishMutantList[i];
            aquariumSlotData.index = i;
            aquariumSlotDatas.Add(aquariumSlotData);
            aquariumResultDatas.Add(new AquariumResultData());
            aquariumHurtDatas.Add(new AquariumHurtData());
        }
        aquariumServerData.slotDatas = aquariumSlotDatas;
        aquariumServerData.aquariumResultDatas = aquariumResultDatas;
        aquariumServerData.aquariumHurtDatas = aquariumHurtDatas;
        this.serverData = aquariumServerData;
        return this.serverData;
    }
    /// <summary>
    /// Robot ids are generated locally; other ids are posted to the server. Without canEmpty,
    /// server data is kept only if some slot can still be robbed, otherwise null is returned. With
    /// canEmpty, the tank is returned as sent, or a starter tank is built when the server reports a
    /// non-zero code.
    /// </summary>
    public async System.Threading.Tasks.Task<AquariumServerData> GetData(string playFabId, bool isRobot,bool canEmpty = false)
    {
        // Clearing the hunt fields here means a later RobFishRequest uses random robbery rolls
        // unless GetDataFishHuntInit runs again after this call.
        HuntResult = null;
        DropID = null;
        if (isRobot)
        {
            this.serverData = SetRobot(playFabId);
            return this.serverData;
        }
        var request = new GetAquariumDataRequest();
        request.playFabId = playFabId;
        var str = await customServerMgr.CustomServerPost("aquarium/GetAquariumData", JsonConvert.SerializeObject(request), "application/json");
        if (str != null)
        {
            var resp = JsonConvert.DeserializeObject<GetAquariumDataResp>(str);
            if (resp.code == 0)
            {
                //有效数据，可以使用
                var aquariumData = resp.data;
                var aquariumSlotDatas = aquariumData.slotDatas;
                // A response without slot data returns null even when canEmpty is set.
                if (aquariumSlotDatas is null)
                {
                    return null;
                }
                if (canEmpty)
                {
                    this.serverData = resp.data;
                    return this.serverData;
                }
                var nowTime = ZZTimeHelper.UtcNow();
                var aquariumResultDatas = aquariumData.aquariumResultDatas;
                // Also stamps each slot with its list position. The tank is accepted at the first
                // slot whose hatch time has passed and which, like its matching result entry, has
                // no result yet; if no slot qualifies, the method falls through and returns null.
                for (int i = 0; i < aquariumSlotDatas.Count; i++)
                {
                    var aquariumSlotData = aquariumSlotDatas[i];
                    aquariumSlotData.index = i;
                    if (aquariumSlotData.FishHatchTime() < nowTime && !aquariumSlotData.IsResult() &&
                        aquariumResultDatas.Count > i && !aquariumResultDatas[i].IsResult())
                    {
                        //存在数据
                        this.serverData = resp.data;
                        return this.serverData;
                    }
                }
            }
            else
            {
                Debug.LogWarning("GetAquariumDataRequest Null");
                if (canEmpty)
                {
                    var playerData = asap.core.GContext.container.Resolve<PlayerData>();
                    var aquariumData = new AquariumServerData();
                    aquariumData.startTime = ZZTimeHelper.UtcNow();
                    // The starter tank takes its slot count from the player's aquarium limit and
                    // its contents from the first TbAquariumInit row.
                    aquariumData.slot = playerData.benefitsAquariumLimit;
                    var inits = _tables.TbAquariumInit.DataList;
                    NewSlotInitData(inits[0], aquariumData);
                    this.serverData = aquariumData;
                    return this.serverData;
                }
            }
        }
        // Also reached when the post returns null, or when the code is non-zero and canEmpty is
        // false.
        return null;
    }
    /// <summary>
    /// Fills data with one slot per data.slot using the init row's parallel lists, so slot must be
    /// set first and each list must have at least that many entries. Hatch and growth times are
    /// drawn from the egg and fish table ranges, and empty hurt and result entries are added
    /// alongside each slot.
    /// </summary>
    private void NewSlotInitData(AquariumInit init,AquariumServerData data)
    {
        data.mapId = init.MapID;
        var aquariumSlotDatas = new List<AquariumSlotData>();
        var aquariumHurtDatas = new List<AquariumHurtData>();
        var aquariumResultDatas = new List<AquariumResultData>();
        var nowTime = ZZTimeHelper.UtcNow();
        var Egglist = init.Egglist;
        var FishQualitylist = init.FishQualitylist;
        var Fishlist = init.Fishlist;
        var FishQuatitylist = init.FishQuatitylist;
        var FishMutantlist = init.FishMutantlist;
        for (int i = 0; i < data.slot; i++)
        {
            var aquariumSlotData = new AquariumSlotData
            {
                eggId = Egglist[i],
                aquariumFishID = FishQualitylist[i],
                fishMQ = FishQuatitylist[i],
                fishItemID = Fishlist[i]
            };

            var egg = _tables.TbAquariumEgg.GetOrDefault(Egglist[i]);
            aquariumSlotData.startTime = nowTime;
            aquariumSlotData.hatchTime = UnityEngine.Random.Range(egg.HatchTime[0], egg.HatchTime[1]);
            var fish = _tables.TbAquariumFish.GetOrDefault(FishQualitylist[i]);
            aquariumSlotData.growthTime = UnityEngine.Random.Range(fish.GrowthTime[0],fish.GrowthTime[1]);
            aquariumSlotData.mutants = FishMutantlist[i];
            aquariumSlotData.index = i;
            aquariumSlotDatas.Add(aquariumSlotData);
            AquariumHurtData aquariumHurtData = new AquariumHurtData();
            aquariumHurtDatas.Add(aquariumHurtData);
            AquariumResultData aquariumResultData = new AquariumResultData();
            aquariumResultDatas.Add(aquariumResultData);
        }
        data.slotDatas = aquariumSlotDatas;
        data.aquariumHurtDatas = aquariumHurtDatas;
        data.aquariumResultDatas = aquariumResultDatas;
    }
    /// <summary>
    /// return 本次经理增加的数量
    /// </summary>
    /// <param name="playFabId"></param>
    /// <param name="index"></param>
    /// <param name="groupId"></param>
    public float RobFishRequest(int changeTargetCount, int multiple, string playFabId, int index, int groupId,
        OpponentItemData opponentItemData, out bool isRob, out int addRankCount)
    {
        // Settles the robbery of fish index within slot groupId and returns the payout added to
        // the player. Mutant status is index < mutants. The payout is the fish's AttackReward
        // item, or the hunt's DropID item when hunt data is present.
        var smallGameData = GContext.container.Resolve<SmallGameData>();
        smallGameData.SaveFishHuntGameCount();
        var slotData = serverData.slotDatas[groupId];
        var fish = _tables.TbAquariumFish.GetOrDefault(slotData.aquariumFishID);
        float reweradRand = 0;
        // Mutant fish add their extra reward to the random factor before the spread is applied
        // below.
        if (index < slotData.mutants)
        {
            reweradRand += fish.AttackMutantExtraReward;
        }
        isRob = false;
        var item = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(fish.AttackReward, 0);
        float stealExtra = 0;
        // With hunt data, success is predecided: a HuntResult of 1 for the slot means robbed.
        // Otherwise a single uniform roll is compared with the mutant or normal steal probability.
        if(HuntResult!=null)
        {
            item = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(DropID[groupId], 0);
            if (HuntResult[groupId] == 1)
            {
                if (index < slotData.mutants)
                {
                    stealExtra = fish.StealMutantExtraReward;
                }
                else
                {
                    stealExtra = fish.StealExtraReward;
                }
                isRob = true;
            }
        }
        else
        {
            var resultRob = Random.Range(0f, 1f);
            if (index < slotData.mutants)
            {
                if (resultRob <= fish.StealMutantProb)
                {
                    stealExtra = fish.StealMutantExtraReward;
                    isRob = true;
                }
            }
            else
            {
                if (resultRob <= fish.StealProb)
                {
                    stealExtra = fish.StealExtraReward;
                    isRob = true;
                }
            }
        }
        // Adds a uniform offset in [-R/2, R/2] with R = StealRewardRand, so the factor is centred
        // on zero plus any mutant bonus.
        reweradRand += Random.Range(0, fish.StealRewardRand) - fish.StealRewardRand * 0.5f;
        // Example: mutant extra 0.2, R 0.4 with a draw of 0.3 gives a factor of 0.3; multiple 2
        // and stealExtra 0.5 then scale the count by 1.3 × 2 × 1.5 = 3.9.
        item.count *= (1 + reweradRand) * multiple * (1 + stealExtra);

        var weeklyBuff = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<SuperHunt>();


        if (weeklyBuff != null)
        {
            var buff = weeklyBuff.CashBonus;
        }
          
        GContext.container.Resolve<PlayerItemData>().AddItem(item);

        //钓鱼排名的事件加入
        var fishRankData = GContext.container.Resolve<FishingEventData>();
        if (fishRankData.rankInit != null)
        {
            // Rank points use PointRobbery[1] for a plain hit, replaced by [2] on a successful
            // robbery, plus [3] for a mutant, all times multiple. Example: values 10, 30, 5, a
            // robbed mutant and multiple 3 give (30 + 5) × 3 = 105.
            addRankCount = fishRankData.rankInit.PointRobbery[1];
            if (isRob)
            {
                addRankCount = fishRankData.rankInit.PointRobbery[2];
            }
            if(index<slotData.mutants)
            {
                addRankCount += fishRankData.rankInit.PointRobbery[3];
            }
            addRankCount *= multiple;
            fishRankData.AddRankTarget(addRankCount);
        }
        else
        {
            addRankCount = 0;
        }

        // For a robot, a successful robbery deletes its cached tank so SetRobot builds a new one
        // on the next visit; nothing is sent to the server.
        if(opponentItemData.isRobot)
        {
            var aquariumHurtDatas = serverData.aquariumHurtDatas;
            if (isRob)
            {
                string modelStr = nameof(AquariumServerData);
                PlayerPrefs.DeleteKey(modelStr + playFabId[playFabId.Length - 1].ToString());
            }
        }
        else
        {
            var request = new RobFishRequest();
            request.timeEventId = GContext.container.Resolve<SmallGameData>().AlbumEventID;
            request.playFabId = playFabId;
            request.slotIndex = groupId;
            // A second roll against RealStealProb decides whether the local robbery result is
            // copied into the request; otherwise isRob keeps its default value.
            var resultRob = Random.Range(0f, 1f);

            if (resultRob <= fish.RealStealProb)
            {
                request.isRob = isRob;
            }
            var playerData = GContext.container.Resolve<IUserService>();
            request.playerId = playerData.UserId;
            // The post is not awaited, so the payout and rank changes above apply regardless of
            // the server reply.
            customServerMgr.CustomServerPost("aquarium/RobFish", JsonConvert.SerializeObject(request), "application/json");
        }
     
        Debug.Log($"target_source  isRobot: {opponentItemData.isRobot}  target_group: {opponentItemData.target_group}" +
            $" target_source {opponentItemData.target_source}");

        // The using block disposes the analytics event after its fields are added.
        using (GEvent gEvent = GEvent.GameEvent("fish_raid"))
        {
            var fish_id = _tables.TbItem.GetOrDefault(slotData.fishItemID).RedirectID;
            gEvent.AddContent("fish_id", fish_id).AddContent("fish_quality", slotData.aquariumFishID)
                .AddContent("is_mutant", slotData.mutants > index)   // 是否是变异鱼  true / false
                .AddContent("result", isRob ? 1 : 0)   // 抢劫是否成功  1 是  0 否
                .AddContent("target_accountid", opponentItemData.isRobot ? "-1" : playFabId)     // playerid  
                .AddContent("target_group", opponentItemData.target_group)  //所在区域
                .AddContent("target_source", opponentItemData.target_source)    // 目标来自
                .AddContent("fish_multiple", multiple)      // 钓鱼倍数
                .AddContent("target_change_count", changeTargetCount)   //本次刷新了几次目标
                .AddContent("reward_cash", item.count);       // 钓鱼倍数加成后的总金币

        }
        // Returns the scaled count, the same value reported as reward_cash.
        return item.count;
    }
}
