/*
 * Keeps a player's fishing progress in memory and mirrors each change to PlayFab user data: rods
 * and their fragments, stars and levels, per-fish catch records grouped by map, fish-card counts,
 * luck values, map reward progress and rod accessories. InitData must run first to load the saved
 * JSON strings; Init then fills defaults and computes red points from that loaded state. Most
 * mutators update a dictionary, serialize it whole and upload it under a fixed key, or under
 * Map_{id} for fish records. Rods and rod fragments share rodData, and the same FishWeightData
 * objects are stored in both fishData and mapFishData. Config rows come from the injected Tables,
 * and other player systems are resolved from GContext.container on each use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using cfg;
using game;
using GameCore;
using LitJson;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace GameCore
{
    public class PlayerFishData
    {
        /// <summary>
        /// Config tables; every cost, threshold and stat curve used in this class is read from
        /// here.
        /// </summary>
        private Tables _tables;
        /// <summary>
        /// Server client, used only by InitRodBuffData.
        /// </summary>
        private ICustomServerMgr customServerMgr;
        /// <summary>
        /// 地图鱼数据 key="mapId",value=("Key"fishID,"Value"FishWeightData)
        /// </summary>
        private Dictionary<int, Dictionary<int, FishWeightData>> mapFishData = new Dictionary<int, Dictionary<int, FishWeightData>>();
        /// <summary>
        /// 地图进度
        /// </summary>
        private Dictionary<int, int> mapProgress = new Dictionary<int, int>();
        /// <summary>
        /// 鱼数据 key="fishID",value=FishWeightData
        /// </summary>
        private Dictionary<int, FishWeightData> fishData = new Dictionary<int, FishWeightData>();
        /// <summary>
        /// 鱼卡数据 key="fishCardID",value=TotalCard
        /// </summary>
        private Dictionary<int, int> fishCardData = new Dictionary<int, int>();
        /// <summary>
        /// 鱼竿数据 key="fishRodID",value=当前碎片
        /// </summary>
        private Dictionary<int, int> rodData = new Dictionary<int, int>();
        /// <summary>
        /// 鱼竿强化等级数据 key="fishRodID",value=当前等级
        /// </summary>
        private Dictionary<int, int> rodLevelData = new Dictionary<int, int>();
        /// <summary>
        /// 获得鱼蛋鱼id
        /// </summary>
        private Dictionary<int, int> fishSwimToMap = new Dictionary<int, int>();
        /// <summary>
        /// 获得鱼蛋次数
        /// </summary>
        private Dictionary<int, int> fishSwimToMapCount = new Dictionary<int, int>();
        /// <summary>
        /// 幸运详细数据
        /// </summary>
        public Dictionary<string, float> LuckDataDic = new Dictionary<string, float>();
        /// <summary>
        /// 钓竿日常升级界面是否需要主动刷新
        /// </summary>
        public bool isReShowHome = true;
        /// <summary>
        /// Catch counter raised by one per SaveFishingFrequency call and published through
        /// ExchangeFishCount.
        /// </summary>
        private int _fishingFrequency;
        /// <summary>
        /// Running total raised by the PlayerData magnification on each catch, so it can grow
        /// faster than _fishingFrequency.
        /// </summary>
        private int _allFishingFrequency;
        /// <summary>
        /// Set by CheckRodRedPointUp when any rod can be unlocked or starred from held fragments;
        /// feeds the Home.Rod red point.
        /// </summary>
        private bool _isRedPoint_up;
        /// <summary>
        /// True only when an owned rod can gain a star; rods that can only be unlocked leave it
        /// false.
        /// </summary>
        private bool RodCanUp;
        /// <summary>
        /// Result of the last CheckAllRodUpLevel scan: whether any owned rod can level up with the
        /// current pearls.
        /// </summary>
        private bool RodCanUpLevel;
        /// <summary>
        /// 地图任务提示阶段
        /// </summary>
        public int MapTipforUnlocked;
        /// <summary>
        /// 是否解锁地图
        /// </summary>
        public bool IsOpenMap;
        /// <summary>
        /// 是否开启鱼竿
        /// </summary>
        public bool IsOpenRod;
        /// <summary>
        /// 初始bot幸运
        /// </summary>
        public float InitBotLuck;
        /// <summary>
        /// 初始鱼的幸运
        /// </summary>
        public float InitFishLuck;
        /// <summary>
        /// 初始bot幸运数量
        /// </summary>
        public int BotCount;

        /// <summary>
        /// 是否开启穿透
        /// </summary>
        public bool IsOpenPiercing;
        /// <summary>
        /// 背包已解锁数量
        /// </summary>
        public int RodSelectedInPack;
        /// <summary>
        /// 鱼竿拥有虚拟饰品数据
        /// </summary>
        public List<int> rodIds = new List<int>();

        /// <summary>
        /// Glove and skin ownership; null until InitData loads it or InitRodAccessoriesData creates
        /// the default.
        /// </summary>
        public RodGSAData rodAccessoriesData;

        /// <summary>
        /// Only stores the dependencies; nothing is loaded until InitData is called.
        /// </summary>
        public PlayerFishData(Tables tables, ICustomServerMgr customServerMgr)
        {
            _tables = tables;
            this.customServerMgr = customServerMgr;
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves the field at its current value.
        /// Dictionary values are JSON parsed with Newtonsoft, and the two fishing counters are
        /// parsed with GlobalUtils.TryParseInt.
        /// </summary>
        public void InitData(Dictionary<string, string> userDatas)
        {
            if (userDatas.TryGetValue("RodData", out string data))
            {
                rodData = JsonConvert.DeserializeObject<Dictionary<int, int>>(data);
            }
            if (userDatas.TryGetValue("RodLevelData", out data))
            {
                rodLevelData = JsonConvert.DeserializeObject<Dictionary<int, int>>(data);
            }
            if (userDatas.TryGetValue("FishingFrequency", out data))
            {
                _fishingFrequency = GlobalUtils.TryParseInt(data);
                // Publishes the loaded count so listeners start from the saved value rather than
                // zero.
                GContext.Publish(new ExchangeFishCount(_fishingFrequency));
            }
            if (userDatas.TryGetValue("AllFishingFrequency", out data))
            {
                _allFishingFrequency = GlobalUtils.TryParseInt(data);
            }
            if (userDatas.TryGetValue("LuckDataDic", out string result))
            {
                LuckDataDic = JsonConvert.DeserializeObject<Dictionary<string, float>>(result);
            }
            if (userDatas.TryGetValue("FishSwimToMap", out result))
            {
                fishSwimToMap = JsonConvert.DeserializeObject<Dictionary<int, int>>(result);
            }
            if (userDatas.TryGetValue("FishSwimToMapCount", out result))
            {
                fishSwimToMapCount = JsonConvert.DeserializeObject<Dictionary<int, int>>(result);
            }
            if (userDatas.TryGetValue("MapProgress", out result))
            {
                InitMapProgress(result);
            }
            // The key is the InitRodAccessoriesDataKey field, the same key
            // SaveInitRodAccessoriesData writes to.
            if (userDatas.TryGetValue(InitRodAccessoriesDataKey, out result))
            {
                InitRodAccessoriesData(result);
            }
            // Fish records are stored per map under Map_{mapId}. Only map IDs present in TbMapData
            // are read, so records saved under any other ID are not loaded.
            foreach (var map in _tables.TbMapData.DataMap)
            {
                if (userDatas.TryGetValue($"Map_{map.Key}", out string fishData))
                {
                    SetFishAllData(map.Key, fishData);
                }
            }
        }

        /// <summary>
        /// Called once per catch. Both counters are uploaded as strings after the events have
        /// fired.
        /// </summary>
        public void SaveFishingFrequency()
        {
            _fishingFrequency++;
            GContext.Publish(new ExchangeFishCount(_fishingFrequency));
            // Example: with magnification 3, _fishingFrequency goes up by 1 while
            // _allFishingFrequency goes up by 3.
            _allFishingFrequency += GContext.container.Resolve<PlayerData>().GetMagnification();
            // Condition progress is published with a count of 1, whatever the magnification.
            GContext.Publish(new ConditionTypeEvent(ConditionType.GetFishCount,1));

            PlayFabMgr.Instance.UpdateUserDataValue("FishingFrequency", _fishingFrequency.ToString());
            PlayFabMgr.Instance.UpdateUserDataValue("AllFishingFrequency", _allFishingFrequency.ToString());
        }

        /// <summary>
        /// Counts fish records, which include records created by CheckFishData that still have
        /// NewFish set.
        /// </summary>
        public int GetDiffFishCount()
        {
            return fishData.Count;
        }

        public int GetAnglingCount()
        {
            return _fishingFrequency;
        }

        /// <summary>
        /// Must run after InitData. The accessory default only applies when nothing was loaded,
        /// luck reads the loaded LuckDataDic, and InitRod checks the loaded rodData.
        /// </summary>
        public void Init()
        {
            InitRodAccessoriesData();
            InitLuck();
            InitRod();
        }

        /// <summary>
        /// Saved luck values take priority, and config defaults fill in any key absent from
        /// LuckDataDic. BotCount is stored as a float in that dictionary and truncated back to int.
        /// </summary>
        private void InitLuck()
        {
            var tbGlobalConfig = _tables.TbGlobalConfig;
            if (!LuckDataDic.TryGetValue("InitBotLuck", out InitBotLuck))
            {
                InitBotLuck = tbGlobalConfig.InitBotLuck;
            }
            if (!LuckDataDic.TryGetValue("InitFishLuck", out InitFishLuck))
            {
                InitFishLuck = tbGlobalConfig.InitFishLuck;
            }
            if (!LuckDataDic.TryGetValue("BotCount", out float temp))
            {
                temp = 0;
            }
            BotCount = (int)temp;
        }

        /// <summary>
        /// Values above 5 are ignored. Zero raises the bot counter and adds ModifierToBotLuck[0] to
        /// bot luck. Values 1 to 5 add ModifierToBotLuck[1] to bot luck, add a fish-luck modifier
        /// chosen by the value, and reset the counter. Every modifier is scaled by the PlayerData
        /// luck multiplier.
        /// </summary>
        public void SetBotCount(int value)
        {
            if(value > 5)
            {
                return;
            }
            var luckValue = GContext.container.Resolve<PlayerData>().GetLuckMultipier();
            var tbGlobalConfig = _tables.TbGlobalConfig;
            if (value == 0)
            {
                BotCount++;
                InitBotLuck = InitBotLuck + tbGlobalConfig.ModifierToBotLuck[0] * luckValue;
            }
            else
            {
                InitBotLuck += tbGlobalConfig.ModifierToBotLuck[1] * luckValue;
                var moreFish = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<MoreFish>();
                // An active weekly MoreFish buff whose Quality equals value replaces the config
                // modifier. Example: value 2 with a Quality 2 buff uses
                // moreFish.ModifierToFishLuck instead of ModifierToFishLuck[1].
                if(moreFish != null && moreFish.Quality == value)
                {
                    InitFishLuck = InitFishLuck + moreFish.ModifierToFishLuck * luckValue;
                }
                else
                {
                    InitFishLuck = InitFishLuck + tbGlobalConfig.ModifierToFishLuck[value - 1] * luckValue;
                }
                BotCount = 0;
            }
            // Negative modifiers can lower luck, so both values are floored at zero before saving.
            if (InitFishLuck < 0)
            {
                InitFishLuck = 0;
            }
            if (InitBotLuck < 0)
            {
                InitBotLuck = 0;
            }
            // All three values are saved together in one JSON object, the one InitLuck reads back.
            LuckDataDic["InitFishLuck"] = InitFishLuck;
            LuckDataDic["InitBotLuck"] = InitBotLuck;
            LuckDataDic["BotCount"] = BotCount;
            PlayFabMgr.Instance.UpdateUserDataValue("LuckDataDic", JsonMapper.ToJson(LuckDataDic));
        }

        /// <summary>
        /// The first TbRodData row is granted at 0 stars if it is missing. The red-point checks
        /// only run when that rod was already present.
        /// </summary>
        private void InitRod()
        {
            if (!rodData.ContainsKey(_tables.TbRodData.DataList[0].ID))
            {
                rodData[_tables.TbRodData.DataList[0].ID] = 0;
            }
            else
            {
                CheckRodRedPointUp();
                CheckAllRodUpLevel();
            }
        }

        /// <summary>
        /// rodData holds two kinds of entries: a rod ID maps to that rod's star count, and a
        /// fragment ID maps to the number of fragments held. An owned rod below MaxEnhancement
        /// qualifies when its pile covers EnhancementTransformed[stars + 1]. A rod that is not
        /// owned qualifies when its pile covers EnhancementTransformed[0].
        /// </summary>
        public void CheckRodRedPointUp()
        {
            _isRedPoint_up = false;
            RodCanUp = false;
            var rodDataList = _tables.TbRodData.DataList;
            // Stops at the first rod that qualifies, so the flags only say whether any rod does.
            for (int i = 0; i < rodDataList.Count; i++)
            {
                var tbRodEnhancement = _tables.TbRodEnhancement[rodDataList[i].EnhancementID];
                if (rodData.TryGetValue(tbRodEnhancement.FragmentID, out int count))
                {
                    if (rodData.TryGetValue(rodDataList[i].ID, out int cur))
                    {
                        // Example: a rod at 2 stars holding 35 fragments, with
                        // EnhancementTransformed [10, 20, 30, 40], needs 30 for star 3, so it
                        // qualifies.
                        if (tbRodEnhancement.MaxEnhancement > cur && count >= tbRodEnhancement.EnhancementTransformed[cur + 1])
                        {
                            RodCanUp = true;
                            _isRedPoint_up = true;
                            break;
                        }
                    }
                    else
                    {
                        // Unlocking from fragments lights the red point but leaves RodCanUp false.
                        if (count >= tbRodEnhancement.EnhancementTransformed[0])
                        {
                            _isRedPoint_up = true;
                            break;
                        }
                    }
                }
            }
            SetRedPoint();
        }

        /// <summary>
        /// Looks up the table row and delegates to CheckRodUpLevel. The id is expected to exist in
        /// TbRodData.
        /// </summary>
        public bool CheckRodUpLevelByID(int id)
        {
            var rodDataA = _tables.TbRodData.GetOrDefault(id);
            return CheckRodUpLevel(rodDataA);
        }
        /// <summary>
        /// Only owned rods qualify, and cur is their star count. level is the level being reached
        /// and must stay below MaxLevel. The star count picks a level cap from Millestones, and
        /// that cap must exceed level. Pearls must also cover LevelupConsume[level].
        /// </summary>
        private bool CheckRodUpLevel(RodData rodDataA)
        {
            var result = false;
            if (rodData.TryGetValue(rodDataA.ID, out int cur))
            {
                var tbRodLevelup = _tables.TbRodLevelup.GetOrDefault(rodDataA.LevelupID);
                var level = GetRodLevel(rodDataA.ID) + 1;
                if (tbRodLevelup.MaxLevel > level)
                {
                    var resin = GContext.container.Resolve<PlayerData>().pearl;
                    var need = tbRodLevelup.LevelupConsume[level];
                    List<int> Millestones = tbRodLevelup.Millestones;
                    int RodLevelUp = level + 1;
                    // This loop takes Millestones[cur] when cur < Millestones.Count; otherwise the
                    // cap stays level + 1. Example: cur 1, Millestones [10, 20, 30], current level
                    // 18 gives level 19 and cap 20, which is above 19, so the step is allowed if
                    // pearls cover LevelupConsume[19]. At current level 19 the cap of 20 is not
                    // above 20, and the check fails.
                    for (int index = 0; index < Millestones.Count; index++)
                    {
                        if (index == cur)
                        {
                            RodLevelUp = Millestones[index];
                            break;
                        }
                    }
                    if (RodLevelUp > level && resin >= need)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Scans every table rod and stops at the first one that can level, leaving RodCanUpLevel
        /// true.
        /// </summary>
        public void CheckAllRodUpLevel()
        {
            RodCanUpLevel = false;
            var rodDataList = _tables.TbRodData.DataList;
            for (int i = 0; i < rodDataList.Count; i++)
            {
                var rodDataA = rodDataList[i];
                RodCanUpLevel = CheckRodUpLevel(rodDataA);
                if (RodCanUpLevel)
                {
                    break;
                }
            }
            SetRedPoint();
        }

        /// <summary>
        /// Home.Rod is on when the equipped rod can level, when any rod can be unlocked or starred,
        /// or when PlayerData lists new rods. equipRodID is cast to int for the lookup.
        /// </summary>
        public void SetRedPoint()
        {
            var data = GContext.container.Resolve<PlayerData>();
            var b1 = CheckRodUpLevelByID((int)data.equipRodID);
            RedPointManager.Instance.SetRedPointState("Home.Rod", b1 || _isRedPoint_up || data.newRodList.Count > 0);
        }
        /// <summary>
        /// 获得新的鱼竿
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns>返回兑换物品</returns>
        public ExchangeItemData AddNewRod(int id, int count)
        {
            // exchangeItemData reports fragments gained from duplicates. exchangeItemData2
            // collects the items produced when those fragments overflow, and it is attached as
            // nextExchangeItemData only if it received any.
            var exchangeItemData = new ExchangeItemData();
            var exchangeItemData2 = new ExchangeItemData();
            // Each copy is handled on its own, so once the first copy of an unowned rod has been
            // added, the later copies count as duplicates. Example: count 2 for a new rod adds the
            // rod once and turns the second copy into fragments.
            for (int i = 0; i < count; i++)
            {
                if (rodData.ContainsKey(id))
                {
                    // The table row is held in a local that hides the rodData field within this
                    // block.
                    var rodData = _tables.TbRodData.GetOrDefault(id);
                    if (rodData != null)
                    {
                        var tbRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(rodData.EnhancementID);
                        if (tbRodEnhancement != null)
                        {
                            exchangeItemData.exchangeId = tbRodEnhancement.FragmentID;
                            // Each duplicate adds DuplicationTransformed fragments through
                            // AddRodPiece. Fragments that overflow into items are subtracted
                            // again, so the report shows only the fragments kept.
                            exchangeItemData.exchangeCount += tbRodEnhancement.DuplicationTransformed;
                            var temp = AddRodPiece(tbRodEnhancement.FragmentID, tbRodEnhancement.DuplicationTransformed, out int exchangeCount);
                            if (temp != null)
                            {
                                exchangeItemData2.exchangeId = temp.exchangeId;
                                exchangeItemData2.exchangeCount += temp.exchangeCount;
                                exchangeItemData.exchangeCount -= exchangeCount;
                            }
                        }
                    }
                }
                else
                {
                    // A new rod is registered in PlayerData, given 0 stars, uploaded, and the red
                    // point is turned on directly.
                    GContext.container.Resolve<PlayerData>().AddNewRod(id);
                    rodData.Add(id, 0);
                    PlayFabMgr.Instance.UpdateUserDataValue("RodData", JsonMapper.ToJson(rodData));
                    RedPointManager.Instance.SetRedPointState("Home.Rod", true);
                }
            }
            if (exchangeItemData2.exchangeCount > 0)
            {
                exchangeItemData.nextExchangeItemData = exchangeItemData2;
            }
            return exchangeItemData;
        }

        public bool GetRodCanUp()
        {
            return RodCanUp;
        }

        public bool GetRodCanUpLevel()
        {
            return RodCanUpLevel;
        }

        /// <summary>
        /// Counts the rodData keys below 10000000; keys at or above that value are not counted.
        /// </summary>
        public int GetRodAllCount()
        {
            var allNum = 0;
            foreach (var item in rodData)
            {
                if (item.Key < 10000000)
                {
                    allNum++;
                }
            }
            return allNum;
        }

        /// <summary>
        /// Sums the levels of every rod in rodLevelData.
        /// </summary>
        public int GetRoodAllLevel()
        {
            var allNum = 0;
            foreach (var item in rodLevelData)
            {
                allNum += item.Value;
            }
            return allNum;
        }

        /// <summary>
        /// Sums the values stored under rodData keys below 10000000.
        /// </summary>
        private int GetRodAllStar()
        {
            var allNum = 0;
            foreach (var item in rodData)
            {
                if (item.Key < 10000000)
                {
                    allNum += item.Value;
                }
            }
            return allNum;
        }

        /// <summary>
        /// Score is total stars × TbRodEarnPoints[2].Points plus total levels ×
        /// TbRodEarnPoints[1].Points. Example: 4 stars at 10 points and 7 levels at 2 points give
        /// 54.
        /// </summary>
        public int GetRodAllScore()
        {
            var num1 = _tables.TbRodEarnPoints[1].Points;
            var num2 = _tables.TbRodEarnPoints[2].Points;
            var num3 = GetRoodAllLevel();
            var num = GetRodAllStar() * num2 + num3 * num1;
            return num;
        }

        /// <summary>
        /// addType is 1 from RodLevelUp and 2 from EnhanceRod, which are the TbRodEarnPoints rows
        /// GetRodAllScore uses. Subtracting that row's points gives the score before this gain. The
        /// popup shows when the first threshold above the old score is now reached. Example:
        /// thresholds 50 and 100, old score 48, gain 5: 48 &lt; 50 and 53 &gt;= 50, so the reward
        /// shows. From an old score of 52, the next threshold is 100 and 57 does not reach it.
        /// </summary>
        private void OnRodLevelOrStarUp(int addType)
        {
            var num1 = _tables.TbRodEarnPoints[addType].Points;
            var num = GetRodAllScore();
            List<RodLevelupStats> DataList = GContext.container.Resolve<Tables>().TbRodLevelupStats.DataList;
            var nOrdinal = num - num1;
            for (int i = 0; i < DataList.Count; i++)
            {
                if (nOrdinal < DataList[i].Count)
                {
                    if (num >= DataList[i].Count)
                    {
                        ShowRodReward();
                        break;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Fire-and-forget: waits one second, then opens the rod reward settlement popup.
        /// </summary>
        private async void ShowRodReward()
        {
            await Awaiters.Seconds(1);
            await UIManager.Instance.ShowUI(UITypes.FishingRodRewardSettlementPopupPanel);
        }

        /// <summary>
        /// 竿的强化stats
        /// </summary>
        /// <returns></returns>
        public (float pointRate, float hookProbability) GetRodEnhanceStats()
        {
            // Adds PointBonus into pointRate and CashBonus into hookProbability for each
            // TbRodLevelupStats row in list order. It stops at the first row whose Count exceeds
            // the score. Example: rows with Count 50 and 100 and a score of 70 add only the first
            // row.
            var num = GetRodAllScore();
            List<RodLevelupStats> DataList = GContext.container.Resolve<Tables>().TbRodLevelupStats.DataList;
            var num1 = 0f;
            var num2 = 0f;
            for (int i = 0; i < DataList.Count; i++)
            {
                if (num < DataList[i].Count)
                {
                    break;
                }
                num1 += DataList[i].PointBonus;
                num2 += DataList[i].CashBonus;
            }
            return (num1, num2);
        }

        /// <summary>
        /// count is the pearl cost; it is logged and then deducted through SetPearl. The rod must
        /// already have a rodData entry, because its star count is read with the indexer for the
        /// event.
        /// </summary>
        public void RodLevelUp(int id, int count)
        {
            GContext.Publish(new ConditionTypeEvent { type = ConditionType.UpgradeRodTimes, count = 1 });
            if (rodLevelData.TryGetValue(id, out int pre))
            {
                rodLevelData[id] += 1;
            }
            else
            {
                rodLevelData[id] = 1;
            }
            using (var gEvent = GEvent.GameEvent("item_change"))
            {
                gEvent.AddContent("item_id", (int)game.ResType.Resin)
                    .AddContent("state_info", "cost")
                    .AddContent("change_num", count)
                ;
            }
            using (var gEvent = GEvent.GameEvent("rod_upgrade"))
            {
                gEvent.AddContent("rod_id", id)
                    .AddContent("rod_level", GetRodLevel(id))
                    .AddContent("resin_consume", count)
                    .AddContent("rod_star", rodData[id])
                    .AddContent("rod_chips_consume", 0)
                ;
            }
            PlayFabMgr.Instance.UpdateUserDataValue("RodLevelData", JsonMapper.ToJson(rodLevelData));
            // GetRodAllScore inside this call already sees the incremented level, which is what
            // lets the threshold check compare before and after.
            OnRodLevelOrStarUp(1);
            GContext.container.Resolve<PlayerData>().SetPearl((int)GContext.container.Resolve<PlayerData>().pearl - count);
        }

        public int GetRodLevel(int id)
        {
            if (!rodLevelData.TryGetValue(id, out var level))
            {
                return 0;
            }
            return level;
        }

        /// <summary>
        /// 强化鱼竿(升星)
        /// </summary>
        /// <param name="id"></param>
        public void EnhanceRod(int id)
        {
            // An unowned rod is unlocked at 0 stars for EnhancementTransformed[0] fragments. An
            // owned rod gains one star for EnhancementTransformed[stars + 1]. Nothing changes when
            // fragments are short.
            var rodDataA = _tables.TbRodData.GetOrDefault(id);
            if (rodDataA != null)
            {
                var tbRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(rodDataA.EnhancementID);
                if (rodData.ContainsKey(id))
                {
                    // The star cap here comes from the length of EnhancementTransformed: with 5
                    // entries, stars go up to 4.
                    if (tbRodEnhancement != null && rodData[id] < tbRodEnhancement.EnhancementTransformed.Count - 1)
                    {
                        var num = tbRodEnhancement.EnhancementTransformed[rodData[id] + 1];
                        if (rodData.TryGetValue(tbRodEnhancement.FragmentID, out var count) && count >= num)
                        {
                            // Fragments are spent and the star is added before logging, so the
                            // events carry the new star count.
                            rodData[tbRodEnhancement.FragmentID] -= num;
                            rodData[id] += 1;
                            using (var gEvent = GEvent.GameEvent("rod_upgrade"))
                            {
                                gEvent.AddContent("rod_id", id)
                                    .AddContent("rod_level", GetRodLevel(id))
                                    .AddContent("resin_consume", 0)
                                    .AddContent("rod_star", rodData[id])
                                    .AddContent("rod_chips_consume", num)
                                ;
                            }
                            using (var gEvent = GEvent.GameEvent("item_change"))
                            {
                                gEvent.AddContent("item_id", tbRodEnhancement.FragmentID)
                                    .AddContent("state_info", "cost")
                                    .AddContent("change_num", num)
                                ;
                            }
                            PlayFabMgr.Instance.UpdateUserDataValue("RodData", JsonMapper.ToJson(rodData));
                            CheckRodRedPointUp();
                            OnRodLevelOrStarUp(2);
                        }
                    }
                }
                else
                {
                    var num = tbRodEnhancement.EnhancementTransformed[0];
                    if (rodData.TryGetValue(tbRodEnhancement.FragmentID, out var count) && count >= num)
                    {
                        rodData[tbRodEnhancement.FragmentID] -= num;
                        rodData.Add(id, 0);
                        using (var gEvent = GEvent.GameEvent("rod_upgrade"))
                        {
                            gEvent.AddContent("rod_id", id)
                                .AddContent("rod_level", GetRodLevel(id))
                                .AddContent("resin_consume", 0)
                                .AddContent("rod_star", rodData[id])
                                .AddContent("rod_chips_consume", num)
                            ;
                        }
                        using (var gEvent = GEvent.GameEvent("item_change"))
                        {
                            gEvent.AddContent("item_id", tbRodEnhancement.FragmentID)
                                .AddContent("state_info", "cost")
                                .AddContent("change_num", num)
                            ;
                        }
                        PlayFabMgr.Instance.UpdateUserDataValue("RodData", JsonMapper.ToJson(rodData));
                        CheckRodRedPointUp();
                        // An unlock refreshes both checks, since the new rod may now be able to
                        // level. It does not call OnRodLevelOrStarUp.
                        CheckAllRodUpLevel();
                    }
                }
            }
        }
        /// <summary>
        ///  获取鱼竿属性,按照特定顺序返回10维数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<int> GetRodAttribute(int id, bool isMax = false, int levelAdd = 0, int starAdd = 0)
        {
            // Starts from InitialBasicStats, then adds one EnhanceBasicStatList row per star and
            // one LevelupBasicStats column per level. With isMax, the rod's MaxEnhancement and
            // MaxLevel - 1 are used. Otherwise it uses the current stars plus starAdd and the
            // current level plus levelAdd, so a caller can preview the next step.
            var rodDataA = _tables.TbRodData.GetOrDefault(id);
            var tbRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(rodDataA.EnhancementID);
            var tbrodLevelup = _tables.TbRodLevelup.GetOrDefault(rodDataA.LevelupID);
            var enhanceLevel = isMax ? tbRodEnhancement.MaxEnhancement : GetRodPiece(rodDataA.ID) + starAdd;
            var levelupLevel = isMax ? tbrodLevelup.MaxLevel - 1 : GetRodLevel(rodDataA.ID) + levelAdd;
            List<int> total = new List<int>(rodDataA.InitialBasicStats);
            var basicList = tbRodEnhancement.EnhanceBasicStat;
            var basicListList = tbRodEnhancement.EnhanceBasicStatList;
            var basicCount = basicList.Count;
            for (int i = 0; i < enhanceLevel; i++)
            {
                for (int j = 0; j < basicCount; j++)
                {
                    var index = basicList[j] - 1;
                    // EnhanceBasicStat holds 1-based stat positions matching the columns of each
                    // row. Example: EnhanceBasicStat [2, 5] and row [3, 1] add 3 to total[1] and 1
                    // to total[4].
                    total[index] += basicListList[i][j];
                }
            }
            var levelupList = tbrodLevelup.LevelupBasicStats;
            for (int i = 0; i < levelupLevel; i++)
            {
                for (int j = 0; j < total.Count; j++)
                {
                    // LevelupBasicStats is indexed [stat][level], unlike the enhancement rows,
                    // which are indexed [star][column].
                    total[j] += levelupList[j][i];
                }
            }
            return total;
        }
        /// <summary>
        ///  获取鱼竿特性数据
        /// RodPerkType - PerkData
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Dictionary<RodPerkType, string> GetRodPerk(int id)
        {
            // The first perk starts at tier 1. For each star, PerkUnlockOrder gives a 1-based perk
            // position whose tier goes up by one, and positions beyond the perk count are skipped.
            // A perk at tier t reports PerkDataList[i][t - 1] under its PerkType.
            var rodDataA = _tables.TbRodData.GetOrDefault(id);
            var tbRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(rodDataA.EnhancementID);
            var count = tbRodEnhancement.PerkIDList.Count;
            var enhanceLevel = GetRodPiece(rodDataA.ID);
            var activeData = new int[count];
            activeData[0] = 1;
            var list = tbRodEnhancement.PerkUnlockOrder;
            for (int i = 0; i < enhanceLevel; i++)
            {
                if (list[i] <= count)
                {
                    // Example: PerkUnlockOrder [2, 1, 2] at 3 stars gives tiers [2, 2], so both
                    // perks report their second value.
                    activeData[list[i] - 1]++;
                }
            }
            Dictionary<RodPerkType, string> result = new Dictionary<RodPerkType, string>();
            for (int i = 0; i < tbRodEnhancement.PerkDataList.Count; i++)
            {
                // Perks whose tier is still 0 are left out of the dictionary.
                if (activeData[i] > 0)
                {
                    var rodEnhancePerk = _tables.TbRodEnhancePerk.GetOrDefault(tbRodEnhancement.PerkIDList[i]);
                    result[rodEnhancePerk.PerkType] = tbRodEnhancement.PerkDataList[i][activeData[i] - 1];
                }
            }
            return result;
        }
        /// <summary>
        ///  获取鱼竿特性数值
        /// </summary>
        public float GetRodPerkValue(RodPerkType rodPerkType, Dictionary<RodPerkType, string> RodPerkDic)
        {
            // Uses float.Parse with the invariant culture. A missing perk returns 0.
            if (RodPerkDic.TryGetValue(rodPerkType, out string value))
            {
                return float.Parse(value, CultureInfo.InvariantCulture);
            }
            return 0f;
        }
        /// <summary>
        /// id is a fragment ID stored in rodData. Adding to an existing pile runs
        /// RemoveSsuperfluous, which can turn surplus fragments into items and report how many
        /// through exchangeCount. A first-time pile is stored as given, without that check.
        /// </summary>
        public ExchangeItemData AddRodPiece(int id, int count, out int exchangeCount)
        {
            exchangeCount = 0;
            ExchangeItemData exchange = null;
            if (rodData.ContainsKey(id))
            {
                rodData[id] += count;
                exchange = RemoveSsuperfluous(id, out exchangeCount);
            }
            else
            {
                rodData.Add(id, count);
            }
            // Red points are refreshed and rodData is uploaded in both cases.
            CheckRodRedPointUp();
            PlayFabMgr.Instance.UpdateUserDataValue("RodData", JsonMapper.ToJson(rodData));
            return exchange;
        }
        /// <summary>
        /// 剔除重复的鱼竿
        /// </summary>
        public ExchangeItemData RemoveSsuperfluous(int id, out int exchangeCount)
        {
            // Finds the rod whose FragmentID equals id and totals the fragments still needed to
            // reach MaxEnhancement, plus the unlock cost if the rod is not owned. The pile is
            // capped at that total. The surplus is converted at the rate for the rod's Quality in
            // TbRodFragmentExchange, added straight to PlayerItemData and returned.
            var rodDataList = _tables.TbRodData.DataList;
            exchangeCount = 0;
            RodEnhancement tbRodEnhancement;
            foreach (var item in rodDataList)
            {
                tbRodEnhancement = _tables.TbRodEnhancement[item.EnhancementID];
                if (id == tbRodEnhancement.FragmentID)
                {
                    //多余的个数
                    var sum = 0;
                    //当前持有的碎片个数
                    var curCount = rodData[tbRodEnhancement.FragmentID];
                    //获得相应鱼竿已花费的碎片总数 
                    if (!rodData.TryGetValue(item.ID, out var curLevel))
                    {
                        //如果没获得强化等级0的消耗
                        sum = tbRodEnhancement.EnhancementTransformed[0];
                    }
                    //鱼竿所有等级的花费
                    for (int i = curLevel + 1; i <= tbRodEnhancement.MaxEnhancement; i++)
                    {
                        // When the rod is not owned, curLevel stays 0, so the sum covers
                        // EnhancementTransformed[0] and entries 1 through MaxEnhancement. Example:
                        // a rod owned at 1 star, with [10, 20, 30, 40] and MaxEnhancement 3, still
                        // needs 30 + 40 = 70, so holding 85 leaves 70 and converts 15.
                        sum += tbRodEnhancement.EnhancementTransformed[i];
                    }
                    // With no surplus, nothing changes and null is returned with exchangeCount 0.
                    if (curCount <= sum)
                    {
                        break;
                    }
                    // The pile is capped before the exchange row is looked up, so when that
                    // Quality has no row the fragments stay capped and null is returned.
                    rodData[tbRodEnhancement.FragmentID] = sum;
                    //算超出的碎片数量
                    sum = curCount - sum;
                    var tbFragmentExchange = _tables.TbRodFragmentExchange.GetOrDefault(item.Quality);
                    if (tbFragmentExchange == null)
                    {
                        break;
                    }
                    // The drop item's count is multiplied by the surplus. exchangeCount reports
                    // the fragments removed, not the items granted.
                    ItemData tempItemDataA = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(tbFragmentExchange.DropID);
                    //需要获得的物品数量
                    tempItemDataA.count *= sum;
                    exchangeCount = sum;
                    //直接冲掉
                    GContext.container.Resolve<PlayerItemData>().AddItemCount(tempItemDataA.id, tempItemDataA.count);

                    return new ExchangeItemData()
                    {
                        exchangeId = tempItemDataA.id,
                        exchangeCount = Mathf.RoundToInt(tempItemDataA.count),
                    };
                }
            }
            return null;
        }
        /// <summary>
        /// For a rod ID this is its star count; for a fragment ID it is the pile size. A missing
        /// key gives 0.
        /// </summary>
        public int GetRodPiece(int id)
        {
            if (!rodData.ContainsKey(id))
            {
                return 0;
            }
            return rodData[id];
        }

        /// <summary>
        /// Debug helper that grants one copy of every table rod, so rods already owned turn into
        /// fragments through AddNewRod. rodData and PlayerData.newRodList are uploaded after the
        /// loop.
        /// </summary>
        public void GMAddAll()
        {
            var data = _tables.TbRodData.DataList;
            for (int i = 0; i < data.Count; i++)
            {
                AddNewRod(data[i].ID, 1);
            }
            PlayFabMgr.Instance.UpdateUserDataValue("RodData", JsonMapper.ToJson(rodData));
            PlayFabMgr.Instance.UpdateUserDataValue("NewRodList", JsonMapper.ToJson(GContext.container.Resolve<PlayerData>().newRodList));
        }

        /// <summary>
        /// Debug helper that raises every fish in the current map, or in all maps when all is true,
        /// by one level up to MaxLevel. It creates any missing records in fishData and mapFishData,
        /// keeps MaxPTS and MaxG at 1 or more, and lifts TotalCard to the requirement of the new
        /// level. The sum of the resulting levels is passed to GMSetWeightScore.
        /// </summary>
        public void GMAddAllFishMastery(bool all = false)
        {
            int allPts = 0;
            if (all)
            {
                foreach (var IdMapData in _tables.TbMapData.DataMap)
                {
                    var mapData = IdMapData.Value;
                    var fishList = mapData.FishList;
                    if (!mapFishData.TryGetValue(IdMapData.Key, out Dictionary<int, FishWeightData> _mapData))
                    {
                        _mapData = new Dictionary<int, FishWeightData>();
                    }
                    foreach (var fishId in fishList)
                    {
                        var mData = _tables.TbFishData.DataMap[fishId];
                        var cData = _tables.TbFishCard.DataMap[mData.FishCardID];
                        FishWeightData fishM = new FishWeightData();
                        if (fishData.ContainsKey(mData.ID))
                        {
                            fishM = fishData[mData.ID];
                        }
                        else
                        {
                            fishData[mData.ID] = fishM;
                            if (mapFishData.ContainsKey(IdMapData.Key))
                            {
                                mapFishData[IdMapData.Key][mData.ID] = fishM;
                            }
                            else
                            {
                                mapFishData[IdMapData.Key] = new Dictionary<int, FishWeightData>
                                {
                                    [mData.ID] = fishM
                                };
                            }
                        }
                        // A MaxPTS of at least 1 also makes IsNewFish return false for this fish.
                        if (fishM.MaxPTS == 0)
                        {
                            fishM.MaxPTS = 1;
                        }
                        if (fishM.MaxG <= 0)
                        {
                            fishM.MaxG = 1f;
                        }
                        if (fishM.Level < cData.MaxLevel)
                        {
                            fishM.Level++;
                        }
                        allPts += fishM.Level;
                        // Example: at level 3 with CardsRequiredList [5, 10, 20, ...], TotalCard
                        // becomes at least 20.
                        fishM.TotalCard = Math.Max(cData.CardsRequiredList[fishM.Level - 1], fishM.TotalCard);
                        fishCardData[mData.FishCardID] = fishM.TotalCard;
                    }
                    PlayFabMgr.Instance.UpdateUserDataValue($"Map_{IdMapData.Key}", JsonMapper.ToJson(_mapData));
                }
            }
            else
            {
                var mapData = _tables.TbMapData.DataMap[GContext.container.Resolve<PlayerData>().currentMapId];
                var fishList = mapData.FishList;
                if (!mapFishData.TryGetValue(GContext.container.Resolve<PlayerData>().currentMapId, out Dictionary<int, FishWeightData> _mapData))
                {
                    _mapData = new Dictionary<int, FishWeightData>();
                }
                var len = fishList.Count;
                for (int i = 0; i < len; i++)
                {
                    var mData = _tables.TbFishData.DataMap[fishList[i]];
                    var cData = _tables.TbFishCard.DataMap[mData.FishCardID];
                    FishWeightData fishM = new FishWeightData();
                    if (fishData.ContainsKey(mData.ID))
                    {
                        fishM = fishData[mData.ID];
                    }
                    else
                    {
                        fishData[mData.ID] = fishM;
                        if (mapFishData.ContainsKey(mapData.ID))
                        {
                            mapFishData[mapData.ID][mData.ID] = fishM;
                        }
                        else
                        {
                            mapFishData[mapData.ID] = new Dictionary<int, FishWeightData>
                            {
                                [mData.ID] = fishM
                            };
                        }
                    }
                    if (fishM.MaxPTS == 0)
                    {
                        fishM.MaxPTS = 1;
                    }
                    if (fishM.MaxG <= 0)
                    {
                        fishM.MaxG = 1f;
                    }
                    if (fishM.Level < cData.MaxLevel)
                    {
                        fishM.Level++;
                    }
                    allPts += fishM.Level;
                    fishM.TotalCard = Math.Max(cData.CardsRequiredList[fishM.Level - 1], fishM.TotalCard);
                    fishCardData[mData.FishCardID] = fishM.TotalCard;
                }
                PlayFabMgr.Instance.UpdateUserDataValue($"Map_{GContext.container.Resolve<PlayerData>().currentMapId}", JsonMapper.ToJson(_mapData));
            }
            GContext.container.Resolve<PlayerData>().GMSetWeightScore(allPts);
        }

        /// <summary>
        /// Debug helper that sets every targeted fish straight to MaxLevel, with TotalCard equal to
        /// the last required amount. Missing records are created, and each map's dictionary from
        /// mapFishData is uploaded.
        /// </summary>
        public void GMAddAllFishMastery1(bool all = false)
        {
            int allPts = 0;
            if (all)
            {
                foreach (var IdMapData in _tables.TbMapData.DataMap)
                {
                    var MapData = IdMapData.Value;
                    var fishList = MapData.FishList;
                    foreach (var fishDatum in fishList)
                    {
                        var mData = _tables.TbFishData.DataMap[fishDatum];
                        var cData = _tables.TbFishCard.DataMap[mData.FishCardID];
                        FishWeightData fishM = new FishWeightData();
                        if (fishData.ContainsKey(mData.ID))
                        {
                            fishM = fishData[mData.ID];
                        }
                        else
                        {
                            fishData[mData.ID] = fishM;
                            if (mapFishData.ContainsKey(IdMapData.Key))
                            {
                                mapFishData[IdMapData.Key][mData.ID] = fishM;
                            }
                            else
                            {
                                mapFishData[IdMapData.Key] = new Dictionary<int, FishWeightData>
                                {
                                    [mData.ID] = fishM
                                };
                            }
                        }
                        fishM.TotalCard = cData.CardsRequiredList[cData.MaxLevel - 1];
                        fishM.Level = cData.MaxLevel;
                        allPts += cData.MaxLevel;
                        fishCardData[mData.FishCardID] = fishM.TotalCard;
                    }
                    PlayFabMgr.Instance.UpdateUserDataValue($"Map_{IdMapData.Key}", JsonMapper.ToJson(mapFishData[IdMapData.Key]));
                }
            }
            else
            {
                var MapData = _tables.TbMapData.DataMap[GContext.container.Resolve<PlayerData>().currentMapId];
                var fishList = MapData.FishList;
                foreach (var fishDatum in fishList)
                {
                    var mData = _tables.TbFishData.DataMap[fishDatum];
                    var cData = _tables.TbFishCard.DataMap[mData.FishCardID];
                    FishWeightData fishM = new FishWeightData();
                    if (fishData.ContainsKey(mData.ID))
                    {
                        fishM = fishData[mData.ID];
                    }
                    else
                    {
                        fishData[mData.ID] = fishM;
                        if (mapFishData.ContainsKey(MapData.ID))
                        {
                            mapFishData[MapData.ID][mData.ID] = fishM;
                        }
                        else
                        {
                            mapFishData[MapData.ID] = new Dictionary<int, FishWeightData>
                            {
                                [mData.ID] = fishM
                            };
                        }
                    }
                    fishM.TotalCard = cData.CardsRequiredList[cData.MaxLevel - 1];
                    fishM.Level = cData.MaxLevel;
                    allPts += cData.MaxLevel;
                    fishCardData[mData.FishCardID] = fishM.TotalCard;
                }
                PlayFabMgr.Instance.UpdateUserDataValue($"Map_{GContext.container.Resolve<PlayerData>().currentMapId}", JsonMapper.ToJson(mapFishData[GContext.container.Resolve<PlayerData>().currentMapId]));
            }
            GContext.container.Resolve<PlayerData>().GMSetWeightScore(allPts);
        }

        /// <summary>
        /// True when id has no rodData entry of either kind.
        /// </summary>
        public bool NotRod(int id)
        {
            return !rodData.ContainsKey(id);
        }

        /// <summary>
        /// key is the map ID taken from the Map_ key, and fish unknown to TbFishData are dropped.
        /// Levels above the card's MaxLevel are clamped, TotalCard is raised to at least the
        /// cumulative requirement for that level, and fishCardData is set from TotalCard. The same
        /// record object goes into fishData and into the map dictionary, which replaces any earlier
        /// one.
        /// </summary>
        public void SetFishAllData(int key, string data)
        {
            var dataD = JsonConvert.DeserializeObject<Dictionary<int, FishWeightData>>(data);
            Dictionary<int, FishWeightData> dataDL = new Dictionary<int, FishWeightData>();
            foreach (var fish in dataD)
            {
                var tbFishData = _tables.TbFishData.GetOrDefault(fish.Key);
                if (tbFishData != null)
                {
                    dataDL.Add(tbFishData.ID, fish.Value);
                    fishData[tbFishData.ID] = fish.Value;
                    if (fish.Value.Level > 0)
                    {
                        var tbFishDataCard = _tables.TbFishCard[tbFishData.FishCardID];
                        if (fish.Value.Level > tbFishDataCard.MaxLevel)
                        {
                            fish.Value.Level = tbFishDataCard.MaxLevel;
                        }
                        // Example: level 2 with CardsRequiredList [5, 10, 20] and TotalCard 7
                        // raises TotalCard to 10.
                        var CardTotalNeeded = tbFishDataCard.CardsRequiredList[fish.Value.Level - 1];
                        if (CardTotalNeeded > fish.Value.TotalCard) fish.Value.TotalCard = CardTotalNeeded;
                    }
                    fishCardData[tbFishData.FishCardID] = fish.Value.TotalCard;
                }
            }
            mapFishData[key] = dataDL;
        }

        /// <summary>
        /// Adds one level without a MaxLevel check; the auto-upgrade loops check the limit before
        /// calling. Unknown fish are ignored.
        /// </summary>
        public void SetDataLevel(int id)
        {
            if (fishData.ContainsKey(id))
            {
                fishData[id].Level += 1;
                SetFishData(id, fishData[id]);
            }
        }

        /// <summary>
        /// Keeps the best rating. The record is created if missing, but it is only uploaded when
        /// the value improves.
        /// </summary>
        public void SetRate(int fishId, float value)
        {
            CheckFishData(fishId);
            if (fishData[fishId].fishRate < value)
            {
                fishData[fishId].fishRate = value;
                SetFishData(fishId, fishData[fishId]);
            }
        }
        public void SetWeight(int fishId, float weight)
        {
            // Every catch reports the weight × 1000 truncated to int, so 1.5 becomes 1500, even
            // when it is not a new maximum.
            GContext.Publish(new ConditionTypeEvent(ConditionType.GetFishWeight, (int)(weight * 1000)));
            CheckFishData(fishId);
            if (fishData[fishId].MaxG < weight)
            {
                fishData[fishId].MaxG = weight;
                SetFishData(fishId, fishData[fishId]);
            }
        }
        /// <summary>
        /// Adds to the cumulative weight and always uploads, then reports the fish ID for condition
        /// tracking.
        /// </summary>
        public void AddTotalWeight(int fishId, float weight)
        {
            CheckFishData(fishId);
            fishData[fishId].TotalG += weight;
            SetFishData(fishId, fishData[fishId]);
            //记录钓鱼id
            GContext.Publish(new ConditionTypeEvent(ConditionType.GetFishID, fishId));
        }
        /// <summary>
        /// Keeps the highest mastery and uploads only on an improvement. Raising MaxPTS above zero
        /// ends IsNewFish for this fish.
        /// </summary>
        public void SetMaxMastery(int fishId, int mastery)
        {
            CheckFishData(fishId);
            if (fishData[fishId].MaxPTS < mastery)
            {
                fishData[fishId].MaxPTS = mastery;
                SetFishData(fishId, fishData[fishId]);
            }
        }

        public int GetMaxMastery(int fishId)
        {
            if (fishData.ContainsKey(fishId))
            {
                return fishData[fishId].MaxPTS;
            }
            return 0;
        }

        /// <summary>
        /// Creates the record if missing, sets TotalPTS to 0 and uploads the record.
        /// </summary>
        public void AddTotalMastery(int fishId, int totalMastery)
        {
            CheckFishData(fishId);
            fishData[fishId].TotalPTS = 0;
            SetFishData(fishId, fishData[fishId]);
        }

        /// <summary>
        /// Creates an empty record with NewFish set if the fish has none, without uploading it.
        /// </summary>
        public long GetTotalMastery(int fishId)
        {
            CheckFishData(fishId);
            return fishData[fishId].TotalPTS;
        }

        public void UpdateFishRank(int fishId)
        {
            var tbFishData = _tables.TbFishData.GetOrDefault(fishId);
            var areaId = tbFishData.AreaID;
            Dictionary<string, float> datas = new Dictionary<string, float>();
            datas["rating"] = fishData[fishId].fishRate;
            datas["weight"] = fishData[fishId].TotalG;
        }
        /// <summary>
        /// 增加鱼卡总数
        /// </summary>
        /// <param name="totalCard"></param>
        public ExchangeItemData AddTotalCard(int id, int totalCard)
        {
            // id is a fish card ID. Cards are added to fishCardData and to the linked fish's
            // TotalCard. Anything above the last CardsRequiredList entry is cut back and
            // converted, at the rate for the card's Quality in TbFishCardExchange, into items that
            // are granted and returned. Null means nothing was converted.
            ExchangeItemData exchangeItemData = null;
            // The condition event receives the full amount, including cards converted below.
            GContext.Publish(new ConditionTypeEvent() { type = ConditionType.CollectFishCardCount, count = totalCard });
            if (fishCardData.ContainsKey(id))
            {
                fishCardData[id] += totalCard;
            }
            else
            {
                fishCardData[id] = totalCard;
            }
            var tbFishData = _tables.TbFishCard.DataMap[id];
            var fishId = tbFishData.FishID;
            CheckFishData(fishId);
            fishData[fishId].TotalCard += totalCard;
            //熟练度大于最大鱼卡数量的部分  转为消耗品
            var nums = fishCardData[id];
            var list = tbFishData.CardsRequiredList;
            var maxNum = list[list.Count - 1];
            // Example: last requirement 100, 95 held and 10 added: 105 is capped at 100 and 5
            // cards are converted.
            if (nums > maxNum)
            {
                var tempCount = nums - maxNum;
                fishCardData[id] = maxNum;
                fishData[fishId].TotalCard = maxNum;
                var tbFishCardExchange = _tables.TbFishCardExchange.GetOrDefault(tbFishData.Quality);
                if (tbFishCardExchange != null)
                {
                    var tempItemDataA = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(tbFishCardExchange.DropID);
                    //需要获得的物品数量
                    tempItemDataA.count *= tempCount;
                    GContext.container.Resolve<PlayerItemData>().AddItemCount(tempItemDataA.id, tempItemDataA.count);
                    exchangeItemData = new ExchangeItemData()
                    {
                        exchangeId = tempItemDataA.id,
                        exchangeCount = Mathf.RoundToInt(tempItemDataA.count),
                    };
                }

            }
            // The record is uploaded whether or not anything was converted.
            SetFishData(fishId, fishData[fishId]);
            return exchangeItemData;
        }

        /// <summary>
        /// New records start with NewFish set and are not uploaded here; they reach the server with
        /// the next SetFishData for that fish.
        /// </summary>
        private void CheckFishData(int fishId)
        {
            if (!fishData.ContainsKey(fishId))
            {
                fishData.Add(fishId, new FishWeightData() { NewFish = true });
            }
        }

        /// <summary>
        /// Adds the PlayerData magnification to the catch count. This call does not upload.
        /// </summary>
        public void SetGetFishCount(int fishId)
        {
            var v = GContext.container.Resolve<PlayerData>().GetMagnification();
            CheckFishData(fishId);
            fishData[fishId].TotalNum += v;
        }

        public int GetCardDataProficiency(int id)
        {
            if (fishCardData.ContainsKey(id))
            {
                return fishCardData[id];
            }
            return 0;
        }

        /// <summary>
        /// Returns true as soon as two fish in the list can afford their next level; one fish is
        /// not enough.
        /// </summary>
        public bool CheckIfShowUpgradeAllFishCardBtn(List<int> fishIds)
        {
            int count = 0;
            foreach (var fishId in fishIds)
            {
                var tempFishCard = _tables.TbFishCard[_tables.TbFishData.DataMap[fishId].FishCardID];
                var dataLevel = GetDataLevel(fishId);
                // The bound is the length of CardsRequiredList, and the card count is compared
                // with the cumulative requirement at the current level index.
                if (tempFishCard.CardsRequiredList.Count > dataLevel && GetCardDataProficiency(tempFishCard.ID) >= tempFishCard.CardsRequiredList[dataLevel])
                {
                    count++;
                    if (count >= 2) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 根据国家获取鱼卡可升级的鱼卡Id
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public List<int> GetFishCardIdsCanLevelUp(int mapId)
        {
            // Each card appears once, even if its cards cover several levels.
            var ids = new List<int>();
            foreach (var fishId in _tables.GetMapData(mapId).FishList)
            {
                var tempFishCard = _tables.TbFishCard[_tables.TbFishData.DataMap[fishId].FishCardID];
                var dataLevel = GetDataLevel(fishId);
                if (dataLevel < tempFishCard.MaxLevel && GetCardDataProficiency(tempFishCard.ID) >= tempFishCard.CardsRequiredList[dataLevel])
                {
                    ids.Add(tempFishCard.ID);
                }
            }
            return ids;
        }

        /// <summary>
        /// Map i counts only when the player level reaches the LevelRequired of map i - 1. The
        /// first map always counts, and the scan stops at the first locked map. Example: with
        /// LevelRequired 5 on map 0, map 1 is checked only from player level 5.
        /// </summary>
        public bool GetFishCanLevel()
        {
            var DataList = _tables.TbMapData.DataList;
            var length = DataList.Count;
            var openLevel = 0;
            for (int i = 0; i < length; i++)
            {
                if (i > 0)
                {
                    openLevel = DataList[i - 1].LevelRequired;
                }
                if (GContext.container.Resolve<PlayerData>().lv < openLevel)
                {
                    break;
                }
                if (GetMapRedCount(DataList[i].FishList) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same unlock rule as GetFishCanLevel and collects the card IDs with an
        /// affordable next level from every open map.
        /// </summary>
        public List<int> GetFishCardIdsCanLevelUpAll()
        {
            var DataList = _tables.TbMapData.DataList;
            var length = DataList.Count;
            var openLevel = 0;
            var ids = new List<int>();
            for (int i = 0; i < length; i++)
            {
                if (i > 0)
                {
                    openLevel = DataList[i - 1].LevelRequired;
                }
                if (GContext.container.Resolve<PlayerData>().lv < openLevel)
                {
                    break;
                }
                foreach (var fishId in DataList[i].FishList)
                {
                    var tempFishCard = _tables.TbFishCard[_tables.TbFishData.DataMap[fishId].FishCardID];
                    var dataLevel = GetDataLevel(fishId);
                    if (dataLevel < tempFishCard.MaxLevel && GetCardDataProficiency(tempFishCard.ID) >= tempFishCard.CardsRequiredList[dataLevel])
                    {
                        ids.Add(tempFishCard.ID);
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// 自动全部升级
        /// </summary>
        public void AutoUpgradeFishCardAll()
        {
            // Levels every card as far as its cards allow and adds one weight score per level.
            // Each pass iterates over a copy of fishCardData, so the dictionary can change during
            // the loop; the second pass repeats the first.
            int fishId, dataLevel;
            foreach (var fishCardItem in new Dictionary<int, int>(fishCardData))
            {
                var fishCard = _tables.TbFishCard.GetOrDefault(fishCardItem.Key);
                fishId = fishCard.FishID;
                dataLevel = GetDataLevel(fishId);
                while (dataLevel < fishCard.MaxLevel && GetCardDataProficiency(fishCard.ID) >= fishCard.CardsRequiredList[dataLevel])
                {
                    SetDataLevel(fishId);
                    GContext.container.Resolve<PlayerData>().AddWeightScore(1, fishId);
                    dataLevel = GetDataLevel(fishId);
                }
            }
            foreach (var fishCardItem in new Dictionary<int, int>(fishCardData))
            {
                var fishCard = _tables.TbFishCard.GetOrDefault(fishCardItem.Key);
                fishId = fishCard.FishID;
                dataLevel = GetDataLevel(fishId);
                while (dataLevel < fishCard.MaxLevel && GetCardDataProficiency(fishCard.ID) >= fishCard.CardsRequiredList[dataLevel])
                {
                    SetDataLevel(fishId);
                    GContext.container.Resolve<PlayerData>().AddWeightScore(1, fishId);
                    dataLevel = GetDataLevel(fishId);
                }
            }
        }

        /// <summary>
        /// 自动一键全部升级鱼卡
        /// </summary>
        public void AutoUpgradeFishCards(int mapId)
        {
            // Runs the same per-fish loop, restricted to one map's fish, twice over the same list.
            // Each level goes through SetDataLevel, which uploads, and through AddWeightScore.
            int dataLevel;
            var fishIDList = _tables.GetMapData(mapId).FishList;
            foreach (var fishId in fishIDList)//进度条加满加一级
            {
                dataLevel = GetDataLevel(fishId);
                var tempFishCard = _tables.TbFishCard[_tables.TbFishData.DataMap[fishId].FishCardID];
                while (dataLevel < tempFishCard.MaxLevel && GetCardDataProficiency(tempFishCard.ID) >= tempFishCard.CardsRequiredList[dataLevel])
                {
                    SetDataLevel(fishId);
                    GContext.container.Resolve<PlayerData>().AddWeightScore(1, fishId);
                    dataLevel = GetDataLevel(fishId);

                }
            }
            foreach (var fishId in fishIDList)
            {
                dataLevel = GetDataLevel(fishId);
                var tempFishCard = _tables.TbFishCard[_tables.TbFishData.DataMap[fishId].FishCardID];
                while (dataLevel < tempFishCard.MaxLevel && GetCardDataProficiency(tempFishCard.ID) >= tempFishCard.CardsRequiredList[dataLevel])
                {
                    SetDataLevel(fishId);
                    GContext.container.Resolve<PlayerData>().AddWeightScore(1, fishId);
                    dataLevel = GetDataLevel(fishId);
                }
            }
        }

        /// <summary>
        /// 鱼是否是新鱼
        /// </summary>
        /// <param name="id"></param>
        public bool IsNewFish(int id)
        {
            // A fish with no record counts as new, and so does a record whose mastery is 0 or
            // less, since MaxPTS is compared with 0.001.
            return (!fishData.ContainsKey(id) || fishData[id].MaxPTS < 0.001f);
        }

        public int GetDataLevel(int id)
        {
            // Fish without a record are at level 0.
            if (fishData.ContainsKey(id))
            {
                return fishData[id].Level;
            }
            return 0;
        }

        public int GetAllLevel()
        {
            var num = 0;
            foreach (var item in fishData)
            {
                num += item.Value.Level;
            }
            return num;
        }

        public float GetDataMaxWeight(int id)
        {
            if (fishData.ContainsKey(id))
            {
                return fishData[id].MaxG;
            }
            return 0;
        }

        public bool GetDataNewFish(int id)
        {
            // Fish with no record count as new here as well.
            return !fishData.ContainsKey(id) || fishData[id].NewFish;
        }

        public void SetDataNewFish(int id)
        {
            // Only an existing record with NewFish set is cleared and uploaded; otherwise nothing
            // happens.
            if (!fishData.ContainsKey(id) || !fishData[id].NewFish)
            {
                return;
            }
            if (fishData.ContainsKey(id))
            {
                fishData[id].NewFish = false;
            }
            SetFishData(id, fishData[id]);
        }

        /// <summary>
        /// 获取指定地图和鱼的权重数据
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="fishID"></param>
        public FishWeightData GetFishWeightData(int mapId, int fishID)
        {
            // Returns null when the map or the fish is absent.
            if (mapFishData.ContainsKey(mapId))
            {
                var mapD = mapFishData[mapId];
                if (mapD.ContainsKey(fishID))
                {
                    return mapD[fishID];
                }
            }
            return null;
        }

        //保存鱼的数据
        private void SetFishData(int id, FishWeightData data)
        {
            //提交玩家数据到服务器
            var tbFishData = _tables.TbFishData.GetOrDefault(id);
            // The map bucket is the fish's AreaID from TbFishData, so the fish ID must exist in
            // that table. The whole bucket is uploaded under Map_{AreaID}, the key InitData reads
            // back per map.
            var areaId = tbFishData.AreaID;
            if (mapFishData.ContainsKey(areaId))
            {
                mapFishData[areaId][id] = data;
            }
            else
            {
                mapFishData[areaId] = new Dictionary<int, FishWeightData>
                {
                    [id] = data
                };
            }
            PlayFabMgr.Instance.UpdateUserDataValue($"Map_{areaId}", JsonMapper.ToJson(mapFishData[areaId]));
        }
        /// <summary>
        /// 获取地图图鉴上的鱼进度
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public int GetFishLevelByMap(int mapId)
        {
            // Sums the fish levels recorded for that map; 0 when the map has no records.
            var fishLv = 0;
            if (mapFishData.ContainsKey(mapId))
            {
                foreach (var item in mapFishData[mapId])
                {
                    fishLv += item.Value.Level;
                }
            }
            return fishLv;
        }
        /// <summary>
        /// 设置地图界面的小红点
        /// </summary>
        public void SetMapRed()
        {
            // The badge number counts the fish levels ready across open maps, using the same
            // unlock rule as GetFishCanLevel. Summing stops once the total exceeds 99, so the
            // badge shows the total at that point.
            if (!IsOpenMap)
            {
                RedPointManager.Instance.SetRedPointState("Home.Map", false);
            }
            else
            {
                var num = 0;
                var DataList = _tables.TbMapData.DataList;
                var length = DataList.Count;
                var openLevel = 0;
                //鱼卡打开等级判断
                for (int i = 0; i < length; i++)
                {
                    if (i > 0)
                    {
                        openLevel = DataList[i - 1].LevelRequired;
                    }
                    if (GContext.container.Resolve<PlayerData>().lv < openLevel)
                    {
                        break;
                    }
                    num += GetMapRedCount(DataList[i].FishList);
                    if (num > 99) break;
                }
                RedPointManager.Instance.SetRedPointState("Home.Map", (num > 0), num);
            }
        }
        /// <summary>
        /// Counts how many levels each fish could gain now: from its current level upward, each
        /// cumulative requirement covered by its cards adds one. Example: level 1, requirements [5,
        /// 10, 20] and 12 cards: index 1 (10) counts and index 2 (20) stops the loop, giving 1.
        /// </summary>
        private int GetMapRedCount(List<int> fishList)
        {
            var num = 0;
            for (int i = 0; i < fishList.Count; i++)
            {
                var mTbFishData = _tables.TbFishData.GetOrDefault(fishList[i]);
                if (mTbFishData != null)
                {
                    var cTbFishData = _tables.TbFishCard.GetOrDefault(mTbFishData.FishCardID);
                    if (cTbFishData != null)
                    {
                        var cData = GetCardDataProficiency(mTbFishData.FishCardID);
                        for (int j = GetDataLevel(mTbFishData.ID); j < cTbFishData.MaxLevel; j++)
                        {
                            if (cData >= cTbFishData.CardsRequiredList[j])
                            {
                                num++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// True when any fish in the list can afford at least its next level. Fish without table
        /// rows are skipped.
        /// </summary>
        public bool GetMapRed(List<int> fishList)
        {
            for (int i = 0; i < fishList.Count; i++)
            {
                var mTbFishData = _tables.TbFishData.GetOrDefault(fishList[i]);
                if (mTbFishData != null)
                {
                    var cData = GetCardDataProficiency(mTbFishData.FishCardID);
                    var level = GetDataLevel(mTbFishData.ID);
                    var cTbFishData = _tables.TbFishCard.GetOrDefault(mTbFishData.FishCardID);
                    if (cTbFishData != null && level < cTbFishData.MaxLevel)
                    {
                        var cardData = cTbFishData.CardsRequiredList[level];
                        if (cData >= cardData)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获得鱼竿加成属性
        /// </summary>
        /// <param name="_rodDataValue"></param>
        /// <param name="_valueRange"></param>
        /// <returns></returns>
        public float GetEnhancedValue(float _rodDataValue, List<float> _valueRange)
        {
            // A one-element list is a plain multiplier. Otherwise [0] and [1] are the output range
            // and [2] and [3] the input range: the input is clamped to [2]..[3] and mapped
            // linearly. Example: [10, 20, 0, 100] with input 50 gives 15, and input 150 clamps to
            // 100 and gives 20.
            if (_valueRange.Count == 1)
            {
                return _rodDataValue * _valueRange[0];
            }
            _rodDataValue = Mathf.Clamp(_rodDataValue, _valueRange[2], _valueRange[3]);
            return (_rodDataValue - _valueRange[2]) / (_valueRange[3] - _valueRange[2])
                * (_valueRange[1] - _valueRange[0]) + _valueRange[0];
        }

        public float GetEnhancedValueRatio(float enhanced, int min, int max)
        {
            // Clamps to min..max, then divides by max. Example: min 0, max 10 and enhanced 15 give
            // 1.
            enhanced = Mathf.Clamp(enhanced, min, max);
            return enhanced / max;
        }

        /// <summary>
        /// Returns -1 when the id has never been set; a stored 0 comes back as 0.
        /// </summary>
        public int GetFishSwimToMap(int id)
        {
            if (fishSwimToMap.TryGetValue(id, out int value))
            {
                return value;
            }
            return -1;
        }

        public void SetFishSwimToMap(int id, int fishId)
        {
            // A nonzero fishId also resets the counter for id to 0 and uploads it, while a zero
            // fishId leaves the counter as it is. The entry itself is uploaded in both cases.
            if (fishId != 0)
            {
                fishSwimToMapCount[id] = 0;
                PlayFabMgr.Instance.UpdateUserDataValue("FishSwimToMapCount", JsonMapper.ToJson(fishSwimToMapCount));
            }
            fishSwimToMap[id] = fishId;
            PlayFabMgr.Instance.UpdateUserDataValue("FishSwimToMap", JsonMapper.ToJson(fishSwimToMap));
        }

        /// <summary>
        /// Only counts ids that already have a counter, which SetFishSwimToMap creates when given a
        /// nonzero fishId. When the counter reaches count, the entry is set to 0. Example: with
        /// count 3 after a reset, the third call clears the entry and the counter stays at 3.
        /// </summary>
        public void SetFishSwimToMapCount(int id, int count)
        {
            if (fishSwimToMapCount.ContainsKey(id))
            {
                fishSwimToMapCount[id]++;
                if (fishSwimToMapCount[id] >= count)
                {
                    SetFishSwimToMap(id, 0);
                }
                PlayFabMgr.Instance.UpdateUserDataValue("FishSwimToMapCount", JsonMapper.ToJson(fishSwimToMapCount));
            }
        }

        public void InitMapProgress(string value)
        {
            // Replaces the whole progress dictionary with the parsed JSON.
            mapProgress = JsonConvert.DeserializeObject<Dictionary<int, int>>(value);
        }

        /// <summary>
        /// Returns the number of reward steps claimed on the map; 0 when none.
        /// </summary>
        public int GetMapProgress(int mapID)
        {
            if (mapProgress.TryGetValue(mapID, out int value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// index is the number of steps already claimed, 0 when absent, so the call grants
        /// PointsReward[index] and records index + 1. Example: progress 2 grants PointsReward[2]
        /// and stores 3. It does not compare mastery points with PointsRequire[index] itself.
        /// </summary>
        public void GetMapProgressReward(MapData mapData)
        {
            var key = mapData.ID;
            if (mapProgress.TryGetValue(key, out var index))
            {
                mapProgress[key] = index + 1;
            }
            else
            {
                mapProgress[key] = 1;
            }
            var drop = mapData.PointsReward[index];
            var points = mapData.PointsRequire[index];
            GContext.container.Resolve<PlayerItemData>().AddItemByDrop(drop, false);
            using (var gEvent = GEvent.GameEvent("map_points_reward"))
            {
                float currentLv = GetFishLevelByMap(key);
                // The logged level is the average fish-card level across the map's fish list.
                currentLv = currentLv / mapData.FishList.Count;
                gEvent.AddContent("map_id", key)
                    .AddContent("points", points)
                    .AddContent("drop_id", drop)
                    .AddContent("current_map_fishcard_lv", currentLv)
                ;
            }
            PlayFabMgr.Instance.UpdateUserDataValue("MapProgress", JsonConvert.SerializeObject(mapProgress));
        }

        public int GetAllPTSByMap(int mapID)
        {
            if (mapFishData.TryGetValue(mapID, out var map))
            {
                // Sums MaxPTS over every recorded fish in the map.
                return map.Sum(i => i.Value.MaxPTS);
            }
            return 0;
        }

        /// <summary>
        /// Turns menu.achieve on and returns true at the first map whose mastery sum reaches its
        /// next unclaimed PointsRequire step. Otherwise, or when OpenGrade is false, it turns the
        /// point off. Example: 1 step claimed, PointsRequire [10, 30, 60] and mastery 35: 35 &gt;=
        /// 30, so the point is on.
        /// </summary>
        public bool PTSRed()
        {
            if (GContext.container.Resolve<PlayerData>().OpenGrade)
            {
                foreach (var variable in GContext.container.Resolve<Tables>().TbMapData.DataMap.Values)
                {
                    var map = GetMapProgress(variable.ID);
                    var need = variable.PointsRequire;
                    if (map < need.Count)
                    {
                        int num = GetAllPTSByMap(variable.ID);
                        if (num >= need[map])
                        {
                            RedPointManager.Instance.SetRedPointState("menu.achieve", true);
                            return true;
                        }
                    }
                }
            }

            RedPointManager.Instance.SetRedPointState("menu.achieve", false);
            return false;
        }

        /// <summary>
        /// 初始鱼竿buff
        /// </summary>
        public async void InitRodBuffData()
        {
            //是否参与1v1
            FishingEventData fData = GContext.container.Resolve<FishingEventData>();
            // Fire-and-forget: nothing is requested unless the rod duel event has begun and
            // duelData exists.
            if (fData.GetEvent((int)ModuleType.fishRodDuel, (int)CustomEventType.Begin) == -1 || fData.duelData == null)
            {
                return;
            }
            GetRodBuffDataResp resp = null;
            GetRodBuffDataRequest request = new GetRodBuffDataRequest();

            var json = await customServerMgr.CommonDataRequest("GetRodBuffDataRequest", request);
            // An empty response or the literal [] keeps the previous rodIds.
            if (!string.IsNullOrEmpty(json) && json != "[]")
            {
                resp = JsonConvert.DeserializeObject<GetRodBuffDataResp>(json);
                rodIds = resp.rodIds;
            }
        }
        public bool GetIsRodBuff(int id, int quality)
        {
            // Quality below 3 never gets the buff; otherwise the rod must be listed in rodIds from
            // the server.
            if (quality < 3)
            {
                return false;
            }
            return rodIds == null ? false : rodIds.Contains(id);
        }

        public float GetCurRodBuff()
        {
            // Uses the equipped rod, which must exist in TbRodData.DataMap. Param is returned only
            // when the row's BuffParam is an Event1v1RodBuff; otherwise the result is 0.
            var curId = (int)(GContext.container.Resolve<PlayerData>().equipRodID);
            var curQuality = _tables.TbRodData.DataMap[curId];
            if (GetIsRodBuff(curId, curQuality.Quality))
            {
                var buff = GetRodBuffByQuality(curQuality.Quality);
                if (buff != null && buff.BuffParam is Event1v1RodBuff)
                {
                    return (buff.BuffParam as Event1v1RodBuff).Param;
                }
            }
            return 0;
        }

        public FishBuff GetRodBuffByQuality(int quality)
        {
            // Quality 4 selects TbFishBuff row 1001; any other quality selects row 1002.
            var id = 1002;
            if (quality == 4)
            {
                id = 1001;
            }
            return _tables.TbFishBuff.GetOrDefault(id);
        }

        #region 鱼竿手投和鱼竿皮肤

        /// <summary>
        /// 当前使用的手套
        /// </summary>
        public GloveData GetGloveData => _tables.TbGloveData.GetOrDefault(rodAccessoriesData.GloveID);

        /// <summary>
        /// 初始化饰品数据
        /// </summary>
        public void InitRodAccessoriesData()
        {
            // Creates defaults only when nothing was loaded or the glove ID is 0: the config
            // InitGloveID is equipped and listed as unlocked. The defaults are not uploaded here.
            if (rodAccessoriesData == null || rodAccessoriesData.GloveID == 0)
            {
                rodAccessoriesData = new RodGSAData();
                rodAccessoriesData.GloveID = _tables.TbGlobalConfig.InitGloveID;
                rodAccessoriesData.GloveIds = new List<int> { _tables.TbGlobalConfig.InitGloveID };
            }
        }
        /// <summary>
        /// 鱼竿使用的皮肤ID
        /// </summary>
        /// <param name="rodId"></param>
        public int GetRodSkin(int rodId)
        {
            // A rod without a stored choice uses its own ID as its skin ID.
            if (rodAccessoriesData.RodToSkin.ContainsKey(rodId))
            {
                return rodAccessoriesData.RodToSkin[rodId];
            }
            else
            {
                return rodId;//采用默认的皮肤
            }
        }
        public void SetRodSkin(int rodId, int skinId)
        {
            // Zero or negative skin IDs map back to the rod's own ID before saving.
            if (skinId <= 0)
            {
                skinId = rodId;
            }
            rodAccessoriesData.RodToSkin[rodId] = skinId;//颜色和皮肤融合为唯一Id
            SaveInitRodAccessoriesData();
        }
        /// <summary>
        /// 饰品数据解析
        /// </summary>
        public void InitRodAccessoriesData(string value)
        {
            // Replaces the accessory data with the parsed JSON; Init fills in defaults afterwards
            // if needed.
            rodAccessoriesData = JsonConvert.DeserializeObject<RodGSAData>(value);
        }
        /// <summary>
        /// Key used both to read and to write the accessory JSON.
        /// </summary>
        string InitRodAccessoriesDataKey = "InitRodAccessoriesData";
        /// <summary>
        /// 保存鱼竿以及饰品数据
        /// </summary>
        public void SaveInitRodAccessoriesData()
        {
            // Serializes the whole accessory object with Newtonsoft and uploads it.
            var data = JsonConvert.SerializeObject(rodAccessoriesData);
            PlayFabMgr.Instance.UpdateUserDataValue(InitRodAccessoriesDataKey, data);
        }
        /// <summary>
        /// 手套是否解锁
        /// </summary>
        /// <param name="gloveId"></param>
        /// <returns></returns>
        public bool IsGloveUnlocked(int gloveId)
        {
            return rodAccessoriesData.GloveIds.Contains(gloveId);
        }
        /// <summary>
        /// 鱼竿皮肤是否解锁
        /// </summary>
        /// <param name="skinId"></param>
        /// <returns></returns>
        public bool IsSkinUnlocked(int skinId)
        {
            return rodAccessoriesData.SkinIds.Contains(skinId);
        }
        /// <summary>
        /// 解锁flag手套Id
        /// </summary>
        /// <param name="gloveId"></param>
        public void UnlockGlove(int gloveId)
        {
            // A new glove is added to both the owned list and the new list, then saved; a
            // duplicate only logs an error.
            if (!IsGloveUnlocked(gloveId))
            {
                rodAccessoriesData.GloveIds.Add(gloveId);
                rodAccessoriesData.GloveNewIds.Add(gloveId);
                SaveInitRodAccessoriesData();
            }
            else
            {
                Debug.LogError($"手投放重复:{gloveId}");
            }
        }
        /// <summary>
        /// 解锁flag鱼竿皮肤Id
        /// </summary>
        /// <param name="skinId"></param>
        public void UnlockSkin(int skinId)
        {
            if (!IsSkinUnlocked(skinId))
            {
                rodAccessoriesData.SkinIds.Add(skinId);
                rodAccessoriesData.SkinNewIds.Add(skinId);
                SaveInitRodAccessoriesData();
            }
            else
            {
                Debug.LogError($"鱼杆皮肤投放重复:{skinId}");
            }
        }
        /// <summary>
        /// 是否是新手投
        /// </summary>
        /// <param name="skinId"></param>
        /// <returns></returns>
        public bool IsNewGlove(int skinId)
        {
            // Read-only check; RemoveGloveNewId clears all glove new flags at once.
            return rodAccessoriesData.GloveNewIds.Contains(skinId);
        }
        /// <summary>
        /// 是否是新鱼竿皮肤
        /// </summary>
        /// <param name="skinId"></param>
        /// <returns></returns>
        public bool IsNewSkin(int skinId)
        {
            // Querying consumes the flag: a true result removes the ID, so a second call returns
            // false. The removal is not uploaded here.
            var temp = rodAccessoriesData.SkinNewIds.Contains(skinId);
            if (temp)
            {
                rodAccessoriesData.SkinNewIds.Remove(skinId);
            }
            return temp;
        }
        /// <summary>
        /// 移除手投边框new事件
        /// </summary>
        public void RemoveGloveNewId()
        {
            // Uploads only when there was something to clear.
            if (rodAccessoriesData.GloveNewIds.Count > 0)
            {
                rodAccessoriesData.GloveNewIds.Clear();
                SaveInitRodAccessoriesData();//保存显示事件
            }
        }

        /// <summary>
        /// Draws a star count on a row of at most five slots and returns the slot count. Slots are
        /// MaxEnhancement / 3, or / 4 above 15, capped at 5. Stars beyond one row wrap into tiers:
        /// temp is the stars in the current tier and index the tier offset. Filled slots get type
        /// index + 2 in a wrapped tier and index + 1 otherwise; unfilled visible slots get one
        /// less.
        /// </summary>
        public static int SetRodStar(int star, int MaxEnhancement, List<GameObject> star_empty_list, List<Image> star_empty_image, List<StarItem> starList, bool isUp = false)
        {
            var max = MaxEnhancement / 3;
            if (MaxEnhancement > 15)
            {
                Debug.LogError("MaxEnhancement >> show == 15");
                max = MaxEnhancement / 4;
            }
            if (max > 5)
            {
                Debug.LogError("MaxEnhancement >> show == 20");
                max = 5;
            }
            var isTwoPhase = false;
            var temp = star;
            int index = 0;
            // Example: MaxEnhancement 15 gives 5 slots. Star 12 exceeds 10, so index is 1 and temp
            // is 2: two slots get type 3 and three get type 2.
            if (star > max * 3)
            {
                isTwoPhase = true;
                temp = star - max * 3;
                index = 2;
            }
            else if (star > max * 2)
            {
                isTwoPhase = true;
                temp = star - max * 2;
                index = 1;
            }
            else if (star > max)
            {
                isTwoPhase = true;
                temp = star - max;
            }
            var type2 = 0;
            //temp 当前整数阶段星数
            for (int i = 0; i < starList.Count; i++)
            {
                // Slots at or beyond max are hidden along with their empty markers.
                starList[i].gameObject.SetActive(i < max);
                star_empty_list[i].SetActive(i < max);
                if (i < temp)
                {
                    type2 = isTwoPhase ? index + 2 : index + 1;
                    starList[i].SetStar(type2);
                }
                else if (i < max)
                {
                    type2 = isTwoPhase ? index + 1 : index;
                    starList[i].SetStar(type2);
                }

                // The backdrop image takes the sprite for the slot's type, or is hidden when the
                // type is 0.
                if (star_empty_image != null)
                {
                    if (type2 > 0)
                    {
                        star_empty_image[i].gameObject.SetActive(true);
                        star_empty_image[i].sprite = starList[i].Star[type2 - 1].sprite;
                    }
                    else
                    {
                        star_empty_image[i].gameObject.SetActive(false);
                    }
                }
            }
            // With isUp, the last filled slot plays its animation, and its backdrop is set to the
            // type an unfilled slot in the same tier would show.
            if (isUp && temp > 0)
            {
                starList[temp - 1].PlayAni();
                if (star_empty_image != null)
                {
                    type2 = isTwoPhase ? index + 1 : index;
                    if (type2 > 0)
                    {
                        star_empty_image[temp - 1].gameObject.SetActive(true);
                        star_empty_image[temp - 1].sprite = starList[temp - 1].Star[type2 - 1].sprite;
                    }
                    else
                    {
                        star_empty_image[temp - 1].gameObject.SetActive(false);
                    }
                }
            }
            return max;
        }


        #endregion
    }
}
