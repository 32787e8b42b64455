/*
 * Runs a timed aquarium event for the player. It restores state from a stored cloud value and
 * merges it with a custom server. It then rolls eggs, fish and timers for each tank, applies ad
 * acceleration, pays out sold fish and saves the result. Synchrodata has to run first, because
 * data stays null until it does and every other member reads it. GetRandmMap then fills slotDatas,
 * aquariumHurtDatas and aquariumResultDatas as parallel lists indexed by tank, with slot as their
 * expected length. Hatch, growth and recovery are kept as hour offsets from each slot's startTime,
 * so the moments themselves are derived, and SaveData posts every change and writes the whole
 * state back under AquariumEventDataKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using CodeStage.AntiCheat.ObscuredTypes;
using game;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;

public class AquariumManager
{
    /// <summary>
    /// Assigned only by Synchrodata; until then any member that dereferences it fails.
    /// </summary>
    public AquariumManagerData data { get; private set; }
    public int MapId => data.mapId;
    public int Slot => data.slot;
    /// <summary>
    /// Player data key under which the whole AquariumManagerData is read as JSON and written back.
    /// </summary>
    public const string AquariumEventDataKey = "AquariumEventDataKey";
    private Tables _tables;
    private ICustomServerMgr customServerMgr;
    /// <summary>
    /// Icon of each egg table row, in table order; rebuilt every time tanks are generated.
    /// </summary>
    public List<string> eggNames;
    /// <summary>
    /// Replaced, not appended to, on each SellFish call, so it only holds the slots of the latest
    /// sale.
    /// </summary>
    public List<AquariumSlotData> sellList;
    
    public AquariumManager()
    {
        // Resolved at construction, so the container must already be set up when this manager is
        // created.
        _tables = GContext.container.Resolve<Tables>();
        customServerMgr = GContext.container.Resolve<ICustomServerMgr>();
    }

    //同步数据
    public async Task Synchrodata()
    {
        var remoteData = PlayFabMgr.Instance.GetLocalData(AquariumEventDataKey); //从云端获取游乐园信息
        // With no stored value a fresh state is built locally and nothing is sent to the server.
        if (string.IsNullOrEmpty(remoteData))
        {
            data = new AquariumManagerData();
            // Places the start two days in the past; the slot lists stay null until GetRandmMap
            // fills them.
            data.startTime = ZZTimeHelper.UtcNow().AddDays(-2); //无效时间
            data.refreshCount = 0; //刷新次数为0
            data.adCount = 0; //广告次数为0
            // Stored as a day of the year (1 to 366) of the offset-adjusted date, so it carries no
            // year.
            data.refreshDay = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()).Date.DayOfYear;
            data.slot = GContext.container.Resolve<PlayerData>().benefitsAquariumLimit; //默认水缸数量
        }
        else
        {
            data = JsonConvert.DeserializeObject<AquariumManagerData>(remoteData);
            // Stored data with no slot list, or fewer slot entries than slot, is kept as
            // deserialized; the server merge, SetJury and saving are all skipped.
            if (data.slotDatas == null || data.slotDatas.Count < data.slot)
            {
                return;
            }
            
            GetAquariumDataRequest request = new GetAquariumDataRequest
            {
                playFabId = GContext.container.Resolve<IUserService>().UserId,
            };
            // The request is awaited. A null reply leaves serverData null, so the local lists are
            // used unchanged.
            var result = await customServerMgr.CustomServerPost("aquarium/GetAquariumData",
                JsonConvert.SerializeObject(request), "application/json");
            AquariumServerData serverData = null;
            if (result != null)
            {
                GetAquariumDataResp commonResponse = JsonConvert.DeserializeObject<GetAquariumDataResp>(result);
                // Only code 0 yields data. Code 1 logs a warning and any other code logs an error,
                // and in both cases serverData stays null.
                if (commonResponse.code == 0)
                {
                    serverData = commonResponse.data;
                }
                else if (commonResponse.code == 1)
                {
                    Debug.LogWarning("GetAquariumDataRequest Null");
                }
                else
                {
                    Debug.LogError("GetAquariumDataRequest Null");
                }
            }

            if (serverData != null)
            {
                // The server's hurt list replaces the local one and is padded with empty entries
                // up to slot. For example, slot 4 with 2 server entries gets 2 added. A longer
                // list is left as is, because sc is negative and the loop does not run.
                data.aquariumHurtDatas = serverData.aquariumHurtDatas ?? new List<AquariumHurtData>();
                var sc = data.slot - data.aquariumHurtDatas.Count;
                if (sc > 0)
                {
                    for (int i = 0; i < sc; i++)
                    {
                        var hd = new AquariumHurtData();
                        data.aquariumHurtDatas.Add(hd);
                    }
                }

                // Padded the same way, so SetJury, Speedup and CheckInHome can index results by
                // tank.
                data.aquariumResultDatas = serverData.aquariumResultDatas ?? new List<AquariumResultData>();
                sc = data.slot - data.aquariumResultDatas.Count;
                if (sc > 0)
                {
                    for (int i = 0; i < sc; i++)
                    {
                        var rd = new AquariumResultData();
                        data.aquariumResultDatas.Add(rd);
                    }
                }
                
                // Writes the merged state back before SetJury changes any timers.
                PlayFabMgr.Instance.UpdateUserDataValue(AquariumEventDataKey, JsonConvert.SerializeObject(data), true); //同步本地数据到服务器
            }            

            // Runs whether or not the server answered, so the stored hurt list must already have
            // at least slot entries.
            SetJury(); //设置审判数据
            // Uploads the full state when the server gave nothing; otherwise it updates only the
            // slot list.
            SaveData(serverData == null); //保存游乐园数据

        }
    }
    //设置审判数据
    private void SetJury()
    {
        // For each hatched tank whose recovery has not yet covered the recorded injury, a new
        // recovery period is rolled and added to allRecoveryTime. That pushes the fish's growth,
        // and its FishGrowthTime, further into the future.
        var dt = ZZTimeHelper.UtcNow();
        AquariumFish tankFish = null;
        for (int i = 0; i < data.slot; i++)
        {
            var temp = data.slotDatas[i];
            temp.index = i;
            var hd = data.aquariumHurtDatas[i];
            // The small epsilon absorbs float rounding when injuryTime and allRecoveryTime are
            // meant to be equal.
            if (hd.injuryTime + 0.0001f >= temp.allRecoveryTime)
            {
                continue;
            }
            DateTime sh = temp.FishHatchTime();
            if (sh > dt)
            {
                continue;
            }
            // Effective growth hours are the hours since hatching, plus ad acceleration, minus
            // recovery already granted.
            float s = (float) (dt - sh).TotalHours + temp.accelerationGrowth - temp.allRecoveryTime; //鱼成长时间
            float hiurt = temp.injuryGrowthTime; // 当前鱼受伤成长时间
            tankFish = _tables.TbAquariumFish.GetOrDefault(temp.aquariumFishID);
            // The fish is still inside an earlier injury. Only the part of the new recovery that
            // exceeds the remaining injury hours is added. For example, s 5, injury point 6 and a
            // roll of 3 add 3 - 1 = 2 hours.
            if (hiurt > s) //受伤未恢复
            {
                var rt = Random.Range(tankFish.RecoveryTime[0], tankFish.RecoveryTime[1]);
                temp.recoveryTime = rt;
                rt -= (hiurt - s);
                if (rt > 0)
                {
                    temp.allRecoveryTime += rt;
                }

            }
            else
            {
                // Records the current effective growth hours (the same value as s) as the new
                // injury point, then adds the whole rolled recovery.
                temp.injuryGrowthTime = (float)(dt - sh).TotalHours + temp.accelerationGrowth - temp.allRecoveryTime;
                temp.recoveryTime = Random.Range(tankFish.RecoveryTime[0], tankFish.RecoveryTime[1]);
                temp.allRecoveryTime += temp.recoveryTime;
            }
        }
    }

    /// <summary>
    /// 刷新游乐园
    /// </summary>
    public void GetRandmMap()
    {
        // Starts a new event round: it resets the start time, takes slot from the player's
        // benefits, regenerates every tank, uploads the full state and logs an analytics event.
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        var playerFishData = GContext.container.Resolve<PlayerFishData>();
        data.startTime = ZZTimeHelper.UtcNow();
        data.slot = playerData.benefitsAquariumLimit;

        List<AquariumInit> inits = _tables.TbAquariumInit.DataList;
        // The first starts use scripted init rows in table order; once startCount reaches the row
        // count, tanks are rolled at random. With 3 rows, starts 0 to 2 are scripted and every
        // later start is random.
        if (data.startCount < inits.Count)
        {
            NewSlotInitData(inits[data.startCount]);
        }
        else
        {
            NewSlotData();
        }
        
        data.refreshCount++;

        data.isHome = false;
        // Incremented after the branch, so startCount indexes the next init row on the following
        // call.
        data.startCount++;
        
        // A full upload is needed because all three per-tank lists were replaced.
        SaveData(true);
        GContext.container.Resolve<TriggerPackData>().RefreshTriggerPackData(GlobalEnum.TriggerPackID.WasteLandPack, data.mapId);
        
        int fishLTL = playerFishData.GetFishLevelByMap(data.mapId);
        // Reads slot 0 directly, so slot must be at least 1; egg ids are joined with commas, such
        // as "3,1,2".
        int eggid = data.slotDatas[0].eggId;
        string eggs = eggid.ToString();
        for (int i = 1; i < data.slotDatas.Count; i++)
        {
            eggs = string.Format("{0},{1}", eggs, data.slotDatas[i].eggId);
        }
        
        using (GEvent evt = GEvent.GameEvent("aquarium_start")) {
            evt.AddContent("map_id", data.mapId)
                .AddContent("total_slots", data.slot)
                .AddContent("fishcard_totallevel", fishLTL)
                .AddContent("egg_quality_list", eggs);
        }
    }

    /// <summary>
    /// Builds every tank from one scripted row. Egg, quality, fish item, count and mutant count
    /// come from the row's lists at the tank index, so each list needs at least slot entries. Only
    /// hatch time, price and growth time are rolled.
    /// </summary>
    private void NewSlotInitData(AquariumInit init)
    {
        data.mapId = init.MapID;
        
        List<AquariumSlotData> tmpSlotDatas = new List<AquariumSlotData>();
        List<AquariumHurtData> tmpHurtDatas = new List<AquariumHurtData>();
        List<AquariumResultData> tmpResultDatas = new List<AquariumResultData>();
        //生成新的水缸数据
        DateTime hatchTime = ZZTimeHelper.UtcNow();
        // eggNames is rebuilt here from every egg row, not only from the eggs used.
        List<AquariumEgg> tankEgg = _tables.TbAquariumEgg.DataList;
        eggNames = new List<string>();
        for (int i = 0; i < tankEgg.Count; i++)
        {
            eggNames.Add((tankEgg[i].Icon));
        }
        List<int> eggIDs = init.Egglist;
        List<int> aquariumFishIDs = init.FishQualitylist;
        List<int> itemFishIDs = init.Fishlist;
        List<int> fishMQList = init.FishQuatitylist;
        List<int> mutantsnumList = init.FishMutantlist;
        for (int i = 0; i < data.slot; i++)
        {
            AquariumSlotData tmpSlot = new AquariumSlotData();
            tmpSlot.eggId = eggIDs[i];
            tmpSlot.aquariumFishID = aquariumFishIDs[i];
            tmpSlot.fishMQ = fishMQList[i];
            tmpSlot.fishItemID = itemFishIDs[i];
            
            //计算孵化时间
            AquariumEgg tankEggData = _tables.TbAquariumEgg.GetOrDefault(eggIDs[i]);
            // All tanks share one start time, so their differences come only from the rolled
            // hours.
            tmpSlot.startTime = hatchTime;
            // Hatch hours are drawn from the egg row's two-value range.
            tmpSlot.hatchTime = Random.Range(tankEggData.HatchTime[0], tankEggData.HatchTime[1]);
            
            //计算售卖金额
            AquariumFish tankFish = _tables.TbAquariumFish.GetOrDefault(aquariumFishIDs[i]);
            var cash = SetRewardCount(tankFish.SoldReward);
            // The base drop count is moved by a random offset centred on zero that spans
            // SoldRewardRand. For example, with a spread of 0.4, a base of 100 ends up between
            // about 80 and 120.
            var rand = Random.Range(0, tankFish.SoldRewardRand) - tankFish.SoldRewardRand * 0.5f;
            tmpSlot.allCash = cash * (1f + rand);

            //计算成长时间
            tmpSlot.growthTime = Random.Range(tankFish.GrowthTime[0], tankFish.GrowthTime[1]);

            //计算变异次数
            tmpSlot.mutants = mutantsnumList[i];

            // index equals the list position, which Speedup and SellFish rely on when looking up
            // the parallel lists.
            tmpSlot.index = i;
            tmpSlotDatas.Add(tmpSlot);

            // Empty hurt and result entries keep the three lists the same length.
            AquariumHurtData hd = new AquariumHurtData();
            tmpHurtDatas.Add(hd);

            AquariumResultData rd = new AquariumResultData();
            tmpResultDatas.Add(rd);
        }

        data.slotDatas = tmpSlotDatas;
        data.aquariumHurtDatas = tmpHurtDatas;
        data.aquariumResultDatas = tmpResultDatas;
    }

    /// <summary>
    /// Picks a fish quality by weighted roll, then a fish item for that quality, then a fish count
    /// by a second weighted roll. It stores all three on the slot.
    /// </summary>
    private void SetAquariumFish(MapData mapData, AquariumSlotData aquariumSlotData, AquariumEgg tankEgg)
    {
        List<FishItemList> MapFish = mapData.DropFishList;
        int total = tankEgg.HatchFishQualityProb.Sum();
        int roll = Random.Range(0, total);
        int acc = 0;
        // Cumulative-weight pick. With weights 50, 30 and 20 the total is 100; a roll of 65 passes
        // 50 and stops at 80, so the second quality wins. If the loop never breaks, the last
        // quality is kept.
        int hatchFishQuality = tankEgg.HatchFishQuality[tankEgg.HatchFishQuality.Count - 1];
        for (int i = 0; i < tankEgg.HatchFishQuality.Count; i++)
        {
            acc += tankEgg.HatchFishQualityProb[i];
            if (acc > roll)
            {
                hatchFishQuality = tankEgg.HatchFishQuality[i];
                break;
            }
        }

        // Qualities below 6 take a random fish from the map's drop list at quality - 1; any other
        // quality uses the configured special fish list.
        if (6 > hatchFishQuality)
        {
            List<int> idList = MapFish[hatchFishQuality - 1].FishIDList;
            aquariumSlotData.fishItemID = idList[Random.Range(0, idList.Count)];
        }
        else
        {
            List<int> idList = _tables.TbAquariumConfig.AquariumSpFishList;
            aquariumSlotData.fishItemID = idList[Random.Range(0, idList.Count)];
        }

        // The quality is stored as aquariumFishID. It then serves as the key into TbAquariumFish
        // and, minus one, as the index into GetWeightMag.
        aquariumSlotData.aquariumFishID = hatchFishQuality;
        total = tankEgg.HatchFishQuantityProb.Sum();
        roll = Random.Range(0, total);
        acc = 0;
        // Same cumulative pick for the count, except that it falls back to the first entry rather
        // than the last.
        int hatchFishQuantity = tankEgg.HatchFishQuantity[0];
        for (int i = 0; i < tankEgg.HatchFishQuantity.Count; i++)
        {
            acc += tankEgg.HatchFishQuantityProb[i];
            if (acc > roll)
            {
                hatchFishQuantity = tankEgg.HatchFishQuantity[i];
                break;
            }
        }

        aquariumSlotData.fishMQ = hatchFishQuantity;
    }

    /// <summary>
    /// Reads aquariumFishID and fishMQ, so it must run after SetAquariumFish has set them.
    /// </summary>
    private void SetTime(AquariumSlotData aquariumSlotData, AquariumEgg tankEgg)
    {
        aquariumSlotData.hatchTime = Random.Range(tankEgg.HatchTime[0], tankEgg.HatchTime[1]);
        var tankFish =_tables.TbAquariumFish.GetOrDefault(aquariumSlotData.aquariumFishID);
        var cash = SetRewardCount(tankFish.SoldReward);
        var rand = Random.Range(0, tankFish.SoldRewardRand) - tankFish.SoldRewardRand * 0.5f;
        aquariumSlotData.allCash = cash * (1f + rand);
        aquariumSlotData.growthTime = Random.Range(tankFish.GrowthTime[0], tankFish.GrowthTime[1]);
        // Mutations are recounted from zero: each fish mutates on its own with MutantProb. Three
        // fish at 0.2 give 0.6 mutants on average.
        aquariumSlotData.mutants = 0;
        for (int i = 0; i < aquariumSlotData.fishMQ; i++)
        {
            if (Random.Range(0, 1f) < tankFish.MutantProb)
            {
                aquariumSlotData.mutants++;
            }
        }
    }

    private void NewSlotData()
    {
        // Keeps the current map so it can be left out of the candidates.
        int oldMapID = MapId;

        List<MapData> mapData = _tables.TbMapData.DataList;
        ObscuredInt lastMapId = GContext.container.Resolve<PlayerData>().lastMapId;
        List<int> tmpMapids = new List<int>();
        // Scans the map table in order and stops at the first ID above lastMapId. With maps 1, 2
        // and 3, lastMapId 2 and the current map 1, the only candidate is 2.
        for (int i = 0; i < mapData.Count; i++)
        {
            if (mapData[i].ID > lastMapId)
            {
                break;
            }

            if (mapData[i].ID != oldMapID)
            {
                tmpMapids.Add(mapData[i].ID);
            }
        }

        // With no other unlocked map, falls back to lastMapId even if that is the current map.
        if (tmpMapids.Count == 0)
        {
            data.mapId = lastMapId;
        }
        else
        {
            data.mapId = tmpMapids[Random.Range(0, tmpMapids.Count)];
        }

        List<AquariumSlotData> tmpSlotDatas = new List<AquariumSlotData>();
        List<AquariumHurtData> tmpHurtDatas = new List<AquariumHurtData>();
        List<AquariumResultData> tmpResultDatas = new List<AquariumResultData>();
        //生成新的水缸数据
        DateTime hatchTime = ZZTimeHelper.UtcNow();
        MapData playTimeMap = _tables.TbMapData.GetOrDefault(data.mapId);
        List<AquariumEgg> tankEgg = _tables.TbAquariumEgg.DataList;

        //算总权重
        float total = -0.0001f;
        eggNames = new List<string>();
        for (int i = 0; i < tankEgg.Count; i++)
        {
            eggNames.Add((tankEgg[i].Icon));
            total += tankEgg[i].Weight;
        }

        for (int i = 0; i < data.slot; i++)
        {
            AquariumSlotData tmpSlot = new AquariumSlotData();
            float roll = Random.Range(0, total);
            float acc = 0;
            // Fallback used only if no egg's cumulative weight passes the roll.
            AquariumEgg egg = tankEgg[0];
            foreach (var item in tankEgg)
            {
                acc += item.Weight;
                if (acc > roll)
                {
                    egg = item;
                    break;
                }
            }

            tmpSlot.eggId = egg.ID;

            // Fish selection comes first because SetTime reads the chosen quality and count.
            SetAquariumFish(playTimeMap, tmpSlot, egg);

            tmpSlot.startTime = hatchTime;
            SetTime(tmpSlot, egg);

            tmpSlot.index = i;
            tmpSlotDatas.Add(tmpSlot);

            AquariumHurtData hd = new AquariumHurtData();
            tmpHurtDatas.Add(hd);

            AquariumResultData rd = new AquariumResultData();
            tmpResultDatas.Add(rd);
        }

        data.slotDatas = tmpSlotDatas;
        data.aquariumHurtDatas = tmpHurtDatas;
        data.aquariumResultDatas = tmpResultDatas;
    }

    /// <summary>
    /// 广告加速
    /// </summary>
    public void Speedup(bool isGuide)
    {
        // Adds ad hours to every unfinished tank. The hours go to hatching first and any surplus
        // to growth, and adCount is raised once per call.
        var dt = ZZTimeHelper.UtcNow();
        float speedtime = _tables.TbAquariumConfig.AdAccelerate;
        if (isGuide)
        {
            speedtime = _tables.TbAquariumConfig.AdAccelerateFirst;
        }
        List<AquariumSlotData> slotDataList = data.slotDatas;
        List<AquariumResultData> resultDataList = data.aquariumResultDatas;
        for (int i = 0; i < slotDataList.Count; i++)
        {
            var tmpData = slotDataList[i];
            // Skips tanks already sold or already holding a result; the result is looked up by the
            // slot's own index.
            if (tmpData.IsResult() || resultDataList[tmpData.index].IsResult())
            {
                continue;
            }

            DateTime hatchTime = tmpData.FishHatchTime();
            if (hatchTime <= dt)
            {
                tmpData.accelerationGrowth += speedtime;
            }
            else
            {
                float leaveTime = (float)(hatchTime - dt).TotalHours;
                if (leaveTime <= 0)
                {
                    tmpData.accelerationGrowth += speedtime;
                }
                else if (speedtime > leaveTime)
                {
                    tmpData.accelerationHatch += leaveTime;
                    tmpData.accelerationGrowth += speedtime - leaveTime;
                }
                else
                {
                    tmpData.accelerationHatch += speedtime;
                }
            }
        }
        data.adCount++;
        // Only the slot list is posted; adCount reaches the server only through the player data
        // write.
        SaveData();
    }

    /// <summary>
    /// 售卖水族鱼
    /// </summary>
    public void SellFish(List<AquariumSlotData> slotDataList)
    {
        // Prices each given slot, marks it sold by setting cash, updates fish weights, logs one
        // event per slot and pays all payouts at once.
        sellList = new List<AquariumSlotData>();
        var dt = ZZTimeHelper.UtcNow();
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        List<float> weightMag = GetWeightMag();
        AquariumFish tankFish;
        FishData fish;
        DateTime shouTime;
        float injuryGrowthTime;
        float mag;
        List<ItemData> itemDatas = new List<ItemData>();
        var playerFishData = GContext.container.Resolve<PlayerFishData>();
        // Two benefit multipliers are combined; 0.1 and 0.2 give 1.1 * 1.2 = 1.32.
        float cashMag = (1f + playerData.benefitsCashMag) * (1f + playerData.benefitsAquariumCashMag);
        for (int i = 0; i < slotDataList.Count; i++)
        {
            var tmpData = slotDataList[i];
            sellList.Add(tmpData);
            // A zero price is raised to 1 so the payout loop still produces a non-zero amount.
            if (tmpData.allCash == 0f)
            {
                tmpData.allCash = 1f;
            }

            tankFish =_tables.TbAquariumFish.GetOrDefault(tmpData.aquariumFishID);
            shouTime = tmpData.FishHatchTime();

            injuryGrowthTime = tmpData.injuryGrowthTime;
            //计算增益系数
            mag = (1f + weightMag[tmpData.aquariumFishID - 1]) * cashMag;

            float s = (float)(dt - shouTime).TotalHours + tmpData.accelerationGrowth - tmpData.allRecoveryTime;
            // r is the share of full growth reached; 5 effective hours of 10 give 0.5.
            float r = s / (tmpData.growthTime);
            // When the injury point is still ahead of s and lies beyond full growth, r is measured
            // back from full growth. With growth 10, injury point 12 and s 9, r = 1 - 3/10 = 0.7
            // instead of 0.9.
            if (injuryGrowthTime > s && injuryGrowthTime > tmpData.growthTime)
            {
                r =  1f - (injuryGrowthTime - s) / (tmpData.growthTime);
            }

            if (r > 1)
            {
                r = 1;
            }

            ItemData itemData = new ItemData();
            int fishMq = tmpData.fishMQ;
            bool isHurt = false;
            // An injury still ahead of s counts as hurt. The tank's hurt fishLQ is taken off the
            // fish count, but at least one fish is always sold.
            if (injuryGrowthTime > s)
            {
                fishMq -= data.aquariumHurtDatas[tmpData.index].fishLQ;
                isHurt = true;
                if (fishMq <= 0)
                {
                    fishMq = 1;
                }
            }

            //计算金额
            for (int k = 0; k < fishMq; k++)
            {
                if (k < tmpData.mutants)
                {
                    itemData.count += tmpData.allCash * (1 + tankFish.MutantGrowthExtraSoldReward * r)
                                                      * (1 + tankFish.MutantExtraSoldReward) * mag;
                }
                else
                {
                    itemData.count += tmpData.allCash * (1 + tankFish.GrowthExtraSoldReward * r) * mag;
                }
            }

            itemData.id = 1002;
            itemDatas.Add(itemData);
            // Truncated to int; a positive value makes IsResult true, so Speedup and CheckInHome
            // then treat the slot as finished.
            tmpData.cash = (int)itemData.count;

            //计算鱼重量
            Item item =  _tables.TbItem.GetOrDefault(tmpData.fishItemID);
            // The item's RedirectID points at fish data, whose base weight is scaled by the same
            // growth bonus and mag as the price.
            fish =  _tables.TbFishData.GetOrDefault(item.RedirectID);
            float weight = fish.BaseWeight * (1f + tankFish.GrowthExtraSoldReward * r) * mag;
            playerFishData.SetWeight(fish.ID, weight);

            int fishLTL = playerFishData.GetDataLevel(fish.ID);
            using (GEvent evt = GEvent.GameEvent("aquarium_sell")) {
                evt.AddContent("map_id", data.mapId).AddContent("total_slots", data.slot)
                    .AddContent("fish_eggs_quality", tmpData.eggId).AddContent("mature_percent", r)
                    .AddContent("fish_id", fish.ID).AddContent("fishcard_level", fishLTL)
                    .AddContent("fish_quality", tmpData.aquariumFishID).AddContent("mutant_count", tmpData.mutants)
                    .AddContent("is_injured", isHurt).AddContent("fish_count", tmpData.fishMQ)
                    .AddContent("is_dead", false).AddContent("reward_cash", tmpData.cash);
            }
        }

        // Payouts are added in one call after every slot is priced.
        GContext.container.Resolve<PlayerItemData>().AddItem(itemDatas);

        // Checked after all sales so that a round where every tank is now done is detected and
        // saved.
        CheckInHome();
        SaveData();
    }

    /// <summary>
    /// 获奖item数量计算
    /// </summary>
    /// <returns></returns>
    public float SetRewardCount(int dropID)
    {
        // Takes the first count of the drop row's count list as the base price.
        return _tables.TbDrop[dropID].DropList.DropCountList[0];
    }

    /// <summary>
    /// 检查是否鱼已经离开鱼缸
    /// </summary>
    public void CheckInHome()
    {
        // isHome stays true only if every tank up to slot is sold or holds a result.
        data.isHome = true;
        List<AquariumResultData> resultDataList = data.aquariumResultDatas;
        List<AquariumSlotData> slotDataList = data.slotDatas;
        for (int i = 0; i < data.slot; i++)
        {
            var tmpData = slotDataList[i];
            var resultData = resultDataList[i];
            if (!tmpData.IsResult() && !resultData.IsResult())
            {
                data.isHome = false;
            }
        }

        if (data.isHome) //保存
        {
            var playerFishData = GContext.container.Resolve<PlayerFishData>();
            for (int i = 0; i < data.slot; i++)
            {
                var tmpData = slotDataList[i];
                var resultData = resultDataList[i];
                // For each tank that holds a result but was never sold, logs a sell event with
                // zero cash and the dead flag set.
                if (!tmpData.IsResult() && resultData.IsResult())
                {
                    Item item =  _tables.TbItem.GetOrDefault(tmpData.fishItemID);
                    
                    int fishLTL = playerFishData.GetDataLevel(item.RedirectID);
                    using (GEvent evt = GEvent.GameEvent("aquarium_sell")) {
                        evt.AddContent("map_id", data.mapId).AddContent("total_slots", data.slot)
                            .AddContent("fish_eggs_quality", tmpData.eggId).AddContent("mature_percent", 0)
                            .AddContent("fish_id", item.RedirectID).AddContent("fishcard_level", fishLTL)
                            .AddContent("fish_quality", tmpData.aquariumFishID).AddContent("mutant_count", tmpData.mutants)
                            .AddContent("is_injured", true).AddContent("is_dead", true).AddContent("fish_count", 0)
                            .AddContent("reward_cash", 0);
                    }
                }
                
            }
            SaveData();
        }
    }

    /// <summary>
    /// 保存游乐园数据
    /// </summary>
    private void SaveData(bool all = false)
    {
        // With all set, posts the full server-side state; otherwise only the slot list. The post
        // is not awaited, so its outcome is not checked here.
        if (all)
        {
            UpdateAquariumAllDataRequest request = new UpdateAquariumAllDataRequest
            {
                playFabId = GContext.container.Resolve<IUserService>().UserId,
                data = new AquariumServerData()
                {
                    startTime = data.startTime,
                    mapId = data.mapId,
                    slot = data.slot,
                    slotDatas = data.slotDatas,
                    aquariumResultDatas = data.aquariumResultDatas,
                    aquariumHurtDatas = data.aquariumHurtDatas,
                }
            };
            customServerMgr.CustomServerPost("aquarium/UpdateAquariumData",
                JsonConvert.SerializeObject(request), "application/json");
        }
        else
        {
            UpdateSlotDatasRequest request = new UpdateSlotDatasRequest()
            {
                playFabId = GContext.container.Resolve<IUserService>().UserId,
                slotDatas = data.slotDatas,
            };
            customServerMgr.CustomServerPost("aquarium/UpdateSlotData",
                JsonConvert.SerializeObject(request), "application/json");
        }
        
        // The full state, including counters the server requests leave out, is always written to
        // player data.
        PlayFabMgr.Instance.UpdateUserDataValue(AquariumEventDataKey, JsonConvert.SerializeObject(data), true);
    }

    /// <summary>
    /// Returns six bonuses indexed by quality - 1. For qualities 1 to 5 each is the average
    /// fish-card weight bonus over the current map's fish of that quality; the sixth is replaced by
    /// an event benefit.
    /// </summary>
    public List<float> GetWeightMag()
    {
        var playerFishData = GContext.container.Resolve<PlayerFishData>();
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        List<float> weightMaglist = new List<float>()
        {
            0, 0, 0, 0, 0, 0
        };
        List<int> fishTypecount = new List<int>()
        {
            0, 0, 0, 0, 0, 0
        };

        List<int> mapFishList = _tables.TbMapData.GetOrDefault(data.mapId).FishList;
        for (int i = 0; i < mapFishList.Count; i++)
        {
            FishData tmpfish = _tables.TbFishData.GetOrDefault(mapFishList[i]);
            // Every map fish of a quality counts towards the divisor, including fish the player
            // has no card level for. Two quality-2 fish, one with a 0.2 bonus and one at level 0,
            // average to 0.1.
            fishTypecount[tmpfish.Quality - 1]++;

            var fish_Lv = playerFishData.GetDataLevel(mapFishList[i]);
            if (fish_Lv > 0)
            {
                FishCard fishCard = _tables.TbFishCard.GetOrDefault(tmpfish.FishCardID);
                // A card level of lv reads the bonus at lv - 1, so level 1 maps to the first
                // entry.
                weightMaglist[tmpfish.Quality - 1] += fishCard.WeightMagList[fish_Lv - 1];
            }
        }

        for (int i = 0; i < weightMaglist.Count; i++)
        {
            // Qualities with no fish on the map stay at zero and are never divided.
            if (fishTypecount[i] > 0)
            {
                weightMaglist[i] = weightMaglist[i] / fishTypecount[i];
            }
        }

        // The sixth entry ignores the averaging above and takes the player's event benefit
        // directly.
        weightMaglist[5] = playerData.benefitsEventFishCashMag;
        return weightMaglist;
    }
}

/// <summary>
/// 每个水缸的数据
/// </summary>
public class AquariumSlotData
{
    /// <summary>
    /// Tank index, equal to the slot's position in the list.
    /// </summary>
    public int index { get; set; }
    public int eggId { get; set; } //蛋的id
    public int fishItemID { get; set; } //鱼itemID（用于投放Item）
    public int aquariumFishID { get; set; } //鱼的品级（用于生成鱼数据）
    public int mutants { get; set; } //变异数量
    public int fishMQ { get; set; } //数量
    public DateTime startTime { get; set; } //开始生成蛋时间
    public float hatchTime { get; set; } //蛋的孵化时间，单位：小时
    public float growthTime { get; set; } //鱼成长时间
    public float accelerationHatch { get; set; } //蛋的加速时间
    public float accelerationGrowth { get; set; } //鱼的加速时间
    /// <summary>
    /// Running total of recovery hours added by SetJury; it delays both growth and full growth.
    /// </summary>
    public float allRecoveryTime { get; set; } //鱼的恢复时间
    public float recoveryTime { get; set; } //伤口恢复时间
    /// <summary>
    /// Effective growth hours at which the latest injury was recorded.
    /// </summary>
    public float injuryGrowthTime { get; set; } //受伤时间
    public float allCash { get; set; } //鱼售卖价格
    /// <summary>
    /// Truncated payout set by SellFish; a positive value marks the slot as sold.
    /// </summary>
    public int cash { get; set; } //鱼售卖价格

    public DateTime FishGrowthTime()
    {
        // Full growth moment. For example, a start at 00:00 with hatch 2, growth 10, accelerations
        // 1 and 2 and recovery 1 gives 2 + 10 - 1 - 2 + 1 = 10, so 10:00.
        return startTime.AddHours(hatchTime + growthTime - accelerationHatch - accelerationGrowth + allRecoveryTime);
    }

    /// <summary>
    /// 孵化时间
    /// </summary>
    /// <returns></returns>
    public DateTime FishHatchTime()
    {
        // Hatch moment: the start plus rolled hatch hours, minus hours skipped by ads.
        return startTime.AddHours(hatchTime - accelerationHatch);
    }

    /// <summary>
    /// 是否已经有奖励
    /// </summary>
    /// <returns></returns>
    public bool IsResult()
    {
        return cash > 0;
    }
}

/// <summary>
/// 每个水缸受伤数据
/// </summary>
public class AquariumHurtData
{
    /// <summary>
    /// Subtracted from the sale count in SellFish when the fish is still hurt.
    /// </summary>
    public int fishLQ { get; set; } //品级
    /// <summary>
    /// Compared against allRecoveryTime in SetJury to decide whether a new recovery is needed.
    /// </summary>
    public float injuryTime { get; set; } //受伤时间
}
/// <summary>
/// 每个水缸审判数据
/// </summary>
public class AquariumResultData
{
    public string playerID { get; set; } //玩家id
    public string avatar { get; set; } //审判者头像
    public string displayName { get; set; } //审判者名字
    public bool IsResult()
    {
        // A result counts as present once a player id is set.
        return !string.IsNullOrEmpty(playerID);
    }
}
/// <summary>
/// 游乐园数据
/// </summary>
public class AquariumManagerData
{
    /// <summary>
    /// Default used only until a map is rolled or the stored JSON overrides it.
    /// </summary>
    public int mapId { get; set; } = 101; //地图id
    public DateTime startTime { get; set; } //游乐园开始时间
    public int slot { get; set; } //水缸数量
    public List<AquariumSlotData> slotDatas { get; set; } //每个水缸的数据
    public List<AquariumResultData> aquariumResultDatas { get; set; }
    public List<AquariumHurtData> aquariumHurtDatas { get; set; }
    public int adCount { get; set; } //广告加速次数
    public bool isHome { get; set; } //是否全部鱼都离开
    public int startCount { get; set; } //开始次数
    public int refreshCount { get; set; } //刷新次数
    public int refreshDay { get; set; } //刷新日期
}

/// <summary>
/// The part of the state held by the server; it omits the counters, isHome and refreshDay.
/// </summary>
public class AquariumServerData
{
    public DateTime startTime { get; set; } //游乐园开始时间
    public int mapId { get; set; } //地图id
    public int slot { get; set; } //水缸数量
    public List<AquariumSlotData> slotDatas { get; set; } //每个水缸的数据
    public List<AquariumResultData> aquariumResultDatas { get; set; }
    public List<AquariumHurtData> aquariumHurtDatas { get; set; }
}

public class UpdateAquariumAllDataRequest
{
    public string playFabId { get; set; }
    public AquariumServerData data { get; set; }
}

public class GetAquariumDataRequest
{
    public string playFabId { get; set; }
}

public class GetAquariumDataResp
{
    /// <summary>
    /// 0 means data is present; 1 is treated as a warning and any other value as an error.
    /// </summary>
    public int code { get; set; }
    public string playFabId { get; set; }
    public AquariumServerData data { get; set; }
}

public class UpdateSlotDatasRequest
{
    public string playFabId { get; set; }
    public List<AquariumSlotData> slotDatas { get; set; }
}
public class RobFishRequest
{
    public int  timeEventId { get; set; }
    public string playerId { get; set; }
    public string playFabId { get; set; }
    public int slotIndex { get; set; }
    public bool isRob { get; set; }
}
