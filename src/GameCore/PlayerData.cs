using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using game;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// The player's own numbers: energy (hooks), cash, diamonds, pearls, account level, VIP, map and
    /// rod choices, the cast multiplier, and the perks ("benefits") that the account level gives.
    /// They are kept in PlayerDataDic (one string a key) and saved as a whole under
    /// "NewPlayerDataDic". LoadPlayerData takes the merged user data at login and hands each data
    /// object its saved keys. Energy comes back by itself: EnergyRecover hooks every
    /// InitEnergyRestorationSpeed seconds, up to MaxEnergy.
    /// </summary>
    public class PlayerData
    {
        public const string PlayerDataKey = "NewPlayerDataDic";

        private const string EnergyKey = "energy";
        private const string EnergyTimeKey = "energytime";
        private const string GoldKey = "gold";
        private const string DiamondKey = "diamond";
        private const string PearlKey = "pearl";
        private const string LvKey = "lv";
        private const string VipKey = "vip";
        private const string VipScoreKey = "vipscore";
        private const string WeightScoreKey = "weightscore";
        private const string CurrentMapKey = "currentmapid";
        private const string EquipRodKey = "equiprodid";
        private const string MagnificationKey = "magnification";
        private const string OpenMagnificationKey = "isopenmagnification";
        private const string OpenGradeKey = "opengrade";
        private const string OpenGradeIdKey = "opengradeid";
        private const string KnownMapKey = "knownmapindex";
        private const string NewMapKey = "newmaplist";
        private const string AppraiseKey = "appraise";

        private readonly Tables _tables;

        /// <summary>Every saved value by its key; a copy is what goes to the server.</summary>
        public Dictionary<string, string> PlayerDataDic { get; private set; } = new Dictionary<string, string>();

        public int Energy { get; private set; }
        public ulong gold { get; private set; }
        public int diamond { get; private set; }
        public int pearl { get; private set; }
        public int lv { get; private set; } = 1;
        public int vip { get; private set; }
        public int vipScore { get; private set; }
        public int weightScore { get; private set; }
        public int equipRodID { get; private set; }

        /// <summary>Index of the chosen row of TbEnergyDef (the cast multiplier).</summary>
        public int magnification;

        private int _currentMapId;

        /// <summary>Rods the player has got and not looked at yet.</summary>
        public List<int> newRodList = new List<int>();

        /// <summary>The skyscraper's saved state (InfiniteBuildingData's own text form).</summary>
        public string InfiniteBuildingData { get; set; }

        public int OpenGradeID
        {
            get => GetInt(OpenGradeIdKey, 0);
            set => SetValue(OpenGradeIdKey, value.ToString());
        }

        public bool OpenGrade
        {
            get => GetInt(OpenGradeKey, 0) == 1;
            set => SetValue(OpenGradeKey, value ? "1" : "0");
        }

        public bool IsOpenMagnification
        {
            get => GetInt(OpenMagnificationKey, 0) == 1;
            set => SetValue(OpenMagnificationKey, value ? "1" : "0");
        }

        private DateTime energyTime;
        private Timer energyTimer;
        private int lastReducedEnergy;
        private List<int> newMapList = new List<int>();
        private bool collectingNewRods;
        private readonly List<int> pendingNewRods = new List<int>();

        public PlayerData(Tables tables)
        {
            _tables = tables;
        }

        #region Load and save

        /// <summary>
        /// Takes the user data merged at login (PlayFabMgr.CompareDatas): this object's own values
        /// from "NewPlayerDataDic" (defaults from the global config for a new player), the new rods
        /// and the skyscraper; then every data object's saved keys.
        /// </summary>
        public void LoadPlayerData(Dictionary<string, string> datas)
        {
            PlayerDataDic = new Dictionary<string, string>();
            if (datas.TryGetValue(PlayerDataKey, out var json) && !string.IsNullOrEmpty(json))
            {
                try
                {
                    PlayerDataDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
                }
                catch (Exception e)
                {
                    Debug.LogError($"[PlayerData] {PlayerDataKey}: {e.Message}");
                }
            }

            var config = _tables.TbGlobalConfig;
            Energy = GetInt(EnergyKey, config.InitEnergy);
            gold = GlobalUtils.TryParseUlong(Get(GoldKey), (ulong)Math.Max(0, config.InitCash));
            diamond = GetInt(DiamondKey, 0);
            pearl = GetInt(PearlKey, config.InitResin);
            lv = GetInt(LvKey, 1);
            vip = GetInt(VipKey, 0);
            vipScore = GetInt(VipScoreKey, 0);
            weightScore = GetInt(WeightScoreKey, 0);
            equipRodID = GetInt(EquipRodKey, config.InitRodID);
            magnification = GetInt(MagnificationKey, 0);
            _currentMapId = GetInt(CurrentMapKey, 0);
            long ticks = long.TryParse(Get(EnergyTimeKey), out var t) ? t : 0;
            energyTime = ticks > 0 ? new DateTime(ticks, DateTimeKind.Utc) : ZZTimeHelper.UtcNow();
            newMapList = ParseList(Get(NewMapKey));

            newRodList = datas.TryGetValue("NewRodList", out var rods) ? ParseList(rods) : new List<int>();
            InfiniteBuildingData = datas.TryGetValue("InfiniteBuildingData", out var building) ? building : null;

            var container = GContext.container;
            container.Resolve<PlayerFishData>()?.InitData(datas);
            container.Resolve<PlayerShopData>()?.InitData(datas);
            container.Resolve<CampData>()?.InitData(datas);
            container.Resolve<FishingEventData>()?.InitData(datas);
            container.Resolve<Script.RuntimeScript.DiggingGameManager>()?.InitServerData(datas);

            var signin = container.Resolve<SigninData>();
            if (signin != null)
            {
                if (datas.TryGetValue("MonthlySignEvent", out var monthly) && !string.IsNullOrEmpty(monthly))
                    signin.monthlySignEvent = JsonMapper.ToObject<MonthlySignEvent>(monthly);
                if (datas.TryGetValue("NewSignEvent", out var sign) && !string.IsNullOrEmpty(sign))
                    signin.newSignEvent = JsonMapper.ToObject<DailySignEvent>(sign);
            }

            var triggerPack = container.Resolve<TriggerPackData>();
            if (triggerPack != null)
            {
                if (datas.TryGetValue("TriggerPackDataList", out var packs) && !string.IsNullOrEmpty(packs))
                    triggerPack.triggerPackList = JsonConvert.DeserializeObject<List<TriggerPackBuyData>>(packs);
                if (datas.TryGetValue("GiftVIPDData", out var gifts) && !string.IsNullOrEmpty(gifts))
                    triggerPack.giftVIPDData = JsonConvert.DeserializeObject<Dictionary<string, GiftVIPDData>>(gifts);
                if (datas.TryGetValue("FixedTimeShopDic", out var shops) && !string.IsNullOrEmpty(shops))
                    triggerPack.SetFixedTimeShopDic(JsonConvert.DeserializeObject<Dictionary<int, FixedTimeEvent>>(shops));
            }

            if (datas.TryGetValue("AchievementData", out var achievement) && !string.IsNullOrEmpty(achievement))
                container.Resolve<AchievementDataManager>()?.LoadAchievementData(achievement);
            var battlePass = container.Resolve<BattlePassData>();
            if (battlePass != null)
            {
                if (datas.TryGetValue("BattlePassRecord", out var record) && !string.IsNullOrEmpty(record))
                    battlePass.LoadBattlePassRecord(record);
                if (datas.TryGetValue("BattleTask", out var task) && !string.IsNullOrEmpty(task))
                    battlePass.LoadBattleTask(task);
            }
            if (datas.TryGetValue("ChallengeData", out var challenge) && !string.IsNullOrEmpty(challenge))
                container.Resolve<FishingChallengeCenter>()?.InitChallengeData(challenge);
            if (datas.TryGetValue("PokerScoreData", out var poker) && !string.IsNullOrEmpty(poker))
                container.Resolve<PokerScoreData>()?.InitPockerScore(poker);
            if (datas.TryGetValue("FootPrint", out var footPrint) && !string.IsNullOrEmpty(footPrint))
                container.Resolve<IFootPrintService>()?.LoadData(footPrint);
            var club = container.Resolve<ClubService>();
            if (club != null)
            {
                if (datas.TryGetValue("LureDonateData", out var lure) && !string.IsNullOrEmpty(lure))
                    club.SetLureDonateData(lure);
                if (datas.TryGetValue("ClubSignin", out var clubSign) && !string.IsNullOrEmpty(clubSign))
                    club.SetClubSignin(clubSign);
                // Saved as "1" once the player has opened the club screen.
                if (datas.TryGetValue("IsOpenClubRed", out var clubRed) && clubRed == "1")
                    club.IsOpenClubRed = false;
            }
            if (datas.TryGetValue(EventPackData.EventPackDataKey, out var eventPack))
                container.Resolve<EventPackData>()?.LoadData(eventPack);
            if (datas.TryGetValue(RodSelectionPackData.RodSelectionPackDataKey, out var rodPack))
                container.Resolve<RodSelectionPackData>()?.LoadData(rodPack);
            if (datas.TryGetValue(SelectionPackData.SelectionPackDataKey, out var selectionPack))
                container.Resolve<SelectionPackData>()?.LoadData(selectionPack);
            var smallGame = container.Resolve<SmallGameData>();
            if (smallGame != null && datas.TryGetValue("BetPlusIndex", out var bet))
                smallGame.betPlusIndex = GlobalUtils.TryParseInt(bet);

            GContext.Publish(new OnLvChangeEvent(lv));
        }

        /// <summary>
        /// Before the fishing stage starts: a player without a map plays the one unlocked last, and
        /// the multiplier is kept within what the energy allows.
        /// </summary>
        public void Init()
        {
            if (_currentMapId <= 0 || _tables.TbMapData.GetOrDefault(_currentMapId) == null)
                _currentMapId = lastMapId;
            if (magnification > GetCurMaxMagnification())
                magnification = GetCurMaxMagnification();
            ApplyEnergyRecovery();
        }

        private void Save()
        {
            SetValue(EnergyKey, Energy.ToString(), false);
            SetValue(EnergyTimeKey, energyTime.Ticks.ToString(), false);
            SetValue(GoldKey, gold.ToString(), false);
            SetValue(DiamondKey, diamond.ToString(), false);
            SetValue(PearlKey, pearl.ToString(), false);
            SetValue(LvKey, lv.ToString(), false);
            SetValue(VipKey, vip.ToString(), false);
            SetValue(VipScoreKey, vipScore.ToString(), false);
            SetValue(WeightScoreKey, weightScore.ToString(), false);
            SetValue(EquipRodKey, equipRodID.ToString(), false);
            SetValue(CurrentMapKey, _currentMapId.ToString(), false);
            SetValue(MagnificationKey, magnification.ToString(), false);
            SetValue(NewMapKey, JsonConvert.SerializeObject(newMapList), false);
            PlayFabMgr.Instance?.UpdateUserDataValue(PlayerDataKey, JsonConvert.SerializeObject(PlayerDataDic));
        }

        private string Get(string key)
        {
            return PlayerDataDic.TryGetValue(key, out var v) ? v : null;
        }

        private int GetInt(string key, int defaultValue)
        {
            return GlobalUtils.TryParseInt(Get(key), defaultValue);
        }

        private void SetValue(string key, string value, bool save = true)
        {
            PlayerDataDic[key] = value;
            if (save)
                PlayFabMgr.Instance?.UpdateUserDataValue(PlayerDataKey, JsonConvert.SerializeObject(PlayerDataDic));
        }

        private static List<int> ParseList(string json)
        {
            if (string.IsNullOrEmpty(json))
                return new List<int>();
            try
            {
                return JsonConvert.DeserializeObject<List<int>>(json) ?? new List<int>();
            }
            catch (Exception)
            {
                return new List<int>();
            }
        }

        #endregion

        #region Currencies and level

        public void SetEnergy(int value)
        {
            Energy = Math.Max(0, value);
            Save();
        }

        /// <summary>
        /// Takes count hooks for a cast (the server already has the new value when sync is false);
        /// RecoverEnergy gives them back.
        /// </summary>
        public void ReduceEnergy(int count, bool sync = true)
        {
            lastReducedEnergy = count;
            Energy = Math.Max(0, Energy - count);
            if (sync)
                Save();
            else
                SetValue(EnergyKey, Energy.ToString(), false);
            GContext.Publish(new ConditionTypeEvent(ConditionType.ConsumeEnergy, count));
            RecoveryEnergy();
        }

        /// <summary>Gives back the hooks of the last cast (a free catch or a beginner's miss).</summary>
        public void RecoverEnergy()
        {
            if (lastReducedEnergy <= 0)
                return;
            Energy += lastReducedEnergy;
            lastReducedEnergy = 0;
            Save();
            GContext.Publish(new ResAddEvent(1001));
        }

        public void SetGold(ulong value)
        {
            gold = value;
            Save();
        }

        public void AddGold(ulong count)
        {
            gold = gold + count;
            Save();
        }

        /// <summary>A negative count spends diamonds (counted for the spend tasks).</summary>
        public void AddDiamond(int count)
        {
            diamond = Math.Max(0, diamond + count);
            Save();
            if (count < 0)
                GContext.Publish(new ConditionTypeEvent(ConditionType.ConsumeDiamondCount, -count));
        }

        public void SetPearl(int value)
        {
            pearl = Math.Max(0, value);
            Save();
        }

        public void SetLv(int value)
        {
            lv = value;
            Save();
            GContext.Publish(new OnLvChangeEvent(lv));
        }

        /// <summary>
        /// VIP points fill the current level's LevelScore and carry over into the next levels; the
        /// shop's reward popup animates from the values before the change (vipChangeData).
        /// </summary>
        public void AddVIPScore(int count)
        {
            if (count <= 0)
                return;
            var levels = _tables.TbVipLevel.DataList;
            int allScore = vipScore + count;
            for (int i = 0; i < vip && i < levels.Count; i++)
                allScore += levels[i].LevelScore;
            var shopData = GContext.container.Resolve<PlayerShopData>();
            if (shopData != null)
                shopData.vipChangeData = new VipChangeData { curLevel = vip, curVipScore = vipScore, vipAllScore = allScore };

            vipScore += count;
            while (vip + 1 < levels.Count && levels[vip].LevelScore > 0 && vipScore >= levels[vip].LevelScore)
            {
                vipScore -= levels[vip].LevelScore;
                vip = vip + 1;
            }
            Save();
        }

        public void AddWeightScore(int count, int fishId)
        {
            weightScore = weightScore + count;
            Save();
        }

        /// <summary>Sets the map points outright (a GM or recount of every map's points).</summary>
        public void GMSetWeightScore(int value)
        {
            weightScore = value;
            Save();
        }

        /// <summary>The VIP row of the player's VIP level.</summary>
        public VipLevel curVipData => _tables.TbVipLevel.GetOrDefault(vip);

        /// <summary>The pay level: the last PriceLevel row whose LevelScore the player's payments reach.</summary>
        public int PriceLv
        {
            get
            {
                var shopData = GContext.container.Resolve<PlayerShopData>();
                float paid = shopData != null ? shopData.GetBuyPaymentAmount() : 0;
                int level = 0;
                foreach (var row in _tables.TbPriceLevel.DataList)
                {
                    if (paid >= row.LevelScore)
                        level = row.ID;
                }
                return level;
            }
        }

        public PriceLevel priceLevel => _tables.TbPriceLevel.GetOrDefault(PriceLv) ?? _tables.TbPriceLevel.DataList.FirstOrDefault();

        #endregion

        #region Account level perks

        /// <summary>The account row of the player's level.</summary>
        private Account CurAccount => _tables.TbAccount.GetOrDefault(lv);

        /// <summary>The account row of the next level.</summary>
        public Account nextAccountData => _tables.TbAccount.GetOrDefault(lv + 1) ?? CurAccount;

        /// <summary>
        /// The level of each perk (perk i is Benefits row i + 1): cash, limited cash, energy limit,
        /// energy recovery, event fish cash, event fish damage, aquarium slots, aquarium cash.
        /// </summary>
        public List<int> benefitsLevel
        {
            get
            {
                var a = CurAccount;
                if (a == null)
                    return new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };
                return new List<int>
                {
                    a.CashMag, a.CashMagLimited, a.EnergyLimit, a.EnergyRecover,
                    a.EventFishCashMag, a.EventFishDamage, a.AquariumLimit, a.AquariumCashMag,
                };
            }
        }

        /// <summary>The value of perk id (a Benefits row) at the player's level of it.</summary>
        private float BenefitValue(int id)
        {
            var benefits = _tables.TbBenefits.GetOrDefault(id);
            var levels = benefitsLevel;
            if (benefits == null || benefits.BenefitsValue.Count == 0 || id - 1 >= levels.Count)
                return 0f;
            int level = Mathf.Clamp(levels[id - 1], 0, benefits.BenefitsValue.Count - 1);
            return benefits.BenefitsValue[level];
        }

        public float benefitsCashMag => BenefitValue(1);
        public float benefitsCashMagLimited => BenefitValue(2);
        public float benefitsEventFishCashMag => BenefitValue(5);
        public float benefitsEventFishDamage => BenefitValue(6);
        public int benefitsAquariumLimit => (int)BenefitValue(7);
        public float benefitsAquariumCashMag => BenefitValue(8);

        public int MaxEnergy => _tables.TbGlobalConfig.InitEnergyLimit + (int)BenefitValue(3);

        /// <summary>Hooks given back on each recovery.</summary>
        public int EnergyRecover => _tables.TbGlobalConfig.InitEnergyRestorationCount + (int)BenefitValue(4);

        #endregion

        #region Energy recovery

        private double RecoverySeconds => Math.Max(1, _tables.TbGlobalConfig.InitEnergyRestorationSpeed);

        /// <summary>Adds the recoveries that have fallen due since the last one.</summary>
        private void ApplyEnergyRecovery()
        {
            var now = ZZTimeHelper.UtcNow();
            if (Energy >= MaxEnergy)
            {
                energyTime = now;
                return;
            }
            if (now < energyTime)
                energyTime = now;
            int times = (int)((now - energyTime).TotalSeconds / RecoverySeconds);
            if (times <= 0)
                return;
            Energy = Math.Min(MaxEnergy, Energy + times * Math.Max(1, EnergyRecover));
            energyTime = Energy >= MaxEnergy ? now : energyTime.AddSeconds(times * RecoverySeconds);
            Save();
            GContext.Publish(new ResAddEvent(1001));
        }

        /// <summary>Time left to the next recovery (zero when the energy is full).</summary>
        public TimeSpan GetEnergyRecoveryTimeMAndS()
        {
            if (Energy >= MaxEnergy)
                return TimeSpan.Zero;
            var left = energyTime.AddSeconds(RecoverySeconds) - ZZTimeHelper.UtcNow();
            return left > TimeSpan.Zero ? left : TimeSpan.Zero;
        }

        /// <summary>Catches up with the recoveries due and keeps recovering while the home screen runs.</summary>
        public void RecoveryEnergy()
        {
            ApplyEnergyRecovery();
            energyTimer?.Cancel();
            energyTimer = null;
            if (Energy >= MaxEnergy)
                return;
            var left = GetEnergyRecoveryTimeMAndS();
            energyTimer = Timer.Register(Math.Max(0.1f, (float)left.TotalSeconds), RecoveryEnergy, null, false, true);
        }

        public void StopRecoveryEnergy()
        {
            energyTimer?.Cancel();
            energyTimer = null;
        }

        #endregion

        #region Cast multiplier

        private List<EnergyDef> EnergyDefs => _tables.TbEnergyDef.DataList;

        private EnergyDef CurEnergyDef => EnergyDefs.Count == 0 ? null : EnergyDefs[Mathf.Clamp(magnification, 0, EnergyDefs.Count - 1)];

        /// <summary>The multiplier (and hooks a cast costs) of the chosen row.</summary>
        public int GetMagnification() => CurEnergyDef?.Mag ?? 1;

        public string GetMagnificationIcon() => CurEnergyDef?.Icon;

        public float GetLuckMultipier() => CurEnergyDef?.LuckMultipier ?? 1f;

        /// <summary>Whether the energy pays for a cast at the chosen multiplier.</summary>
        public bool GetCanMagnification() => Energy >= GetMagnification();

        /// <summary>
        /// The highest row the energy unlocks: a row needs its Energy (FishBuffEnergy while the
        /// super energy buff runs).
        /// </summary>
        public int GetCurMaxMagnification()
        {
            var buffs = GContext.container.Resolve<BuffDataCenter>();
            bool superEnergy = buffs != null && buffs.GetWeelyBuffTimeData<SuperEnergyMag>(false) != null;
            int max = 0;
            for (int i = 0; i < EnergyDefs.Count; i++)
            {
                int need = superEnergy ? EnergyDefs[i].FishBuffEnergy : EnergyDefs[i].Energy;
                if (Energy >= need)
                    max = i;
            }
            return max;
        }

        /// <summary>How many multipliers the player can switch between now.</summary>
        public int MagnificationCount => GetCurMaxMagnification() + 1;

        public bool IsMaxMagnification() => EnergyDefs.Count > 0 && magnification >= EnergyDefs.Count - 1;

        /// <summary>A higher multiplier than the chosen one is open.</summary>
        public bool IsShowEffectBeilvLoop() => magnification < GetCurMaxMagnification();

        /// <summary>The highest row whose cast the energy still pays for.</summary>
        public int SetLittleMagnification()
        {
            int index = 0;
            for (int i = 0; i < EnergyDefs.Count; i++)
            {
                if (EnergyDefs[i].Mag <= Energy)
                    index = i;
            }
            return index;
        }

        /// <summary>Saves the chosen multiplier.</summary>
        public void SetMagnification()
        {
            SetValue(MagnificationKey, magnification.ToString());
        }

        /// <summary>Whether the player can use a multiplier of at least ratio.</summary>
        public bool ContainsOrGreaterRatio(int ratio)
        {
            int max = GetCurMaxMagnification();
            return max < EnergyDefs.Count && EnergyDefs.Count > 0 && EnergyDefs[max].Mag >= ratio;
        }

        /// <summary>Casts the energy pays for at the chosen multiplier.</summary>
        public int GetEnergyRM() => Energy / Math.Max(1, GetMagnification());

        #endregion

        #region Maps and rods

        /// <summary>The map unlocked last: the current camp.</summary>
        public int lastMapId
        {
            get
            {
                var camp = GContext.container.Resolve<CampData>();
                return camp != null ? camp.Id : _tables.TbMapData.DataList.FirstOrDefault()?.ID ?? 0;
            }
        }

        /// <summary>The map being fished.</summary>
        public int currentMapId
        {
            get => _currentMapId > 0 ? _currentMapId : lastMapId;
            set => _currentMapId = value;
        }

        public void SetCurrentMapId(int id)
        {
            _currentMapId = id;
            SetValue(CurrentMapKey, id.ToString());
        }

        public MapData GetCurrentMapData() => _tables.TbMapData.GetOrDefault(currentMapId);

        /// <summary>The current map's factor on how far a hooked fish runs.</summary>
        public float GrtEscapeDistanceMag() => GetCurrentMapData()?.EscapeDistanceMag ?? 1f;

        /// <summary>Marks the maps the level has opened since the last time as new.</summary>
        public void LoadNewMap()
        {
            var maps = _tables.TbMapData.DataList;
            int known = GetInt(KnownMapKey, -1);
            bool changed = false;
            for (int i = 0; i < maps.Count; i++)
            {
                // Map i opens at the LevelRequired of map i - 1, as the map panels read it.
                if (i > 0 && maps[i - 1].LevelRequired > lv)
                    break;
                if (i > known)
                {
                    // The first map is open from the start and is never new.
                    if (known >= 0 && !newMapList.Contains(i))
                        newMapList.Add(i);
                    known = i;
                    changed = true;
                }
            }
            if (changed)
            {
                PlayerDataDic[KnownMapKey] = known.ToString();
                Save();
            }
        }

        public bool IsNewMap(int index) => newMapList.Contains(index);

        public void RewardNewMap(int index)
        {
            if (newMapList.Remove(index))
                Save();
        }

        public void SetEquipRodID(int id)
        {
            equipRodID = id;
            SetValue(EquipRodKey, id.ToString());
        }

        /// <summary>Collects the rods got from now on to show them together (ShowNewRod).</summary>
        public void StartAddNewRod()
        {
            collectingNewRods = true;
            pendingNewRods.Clear();
        }

        /// <summary>A rod got for the first time: marked new, and shown (now, or with the box's others).</summary>
        public void AddNewRod(int id)
        {
            if (!newRodList.Contains(id))
            {
                newRodList.Add(id);
                PlayFabMgr.Instance?.UpdateUserDataValue("NewRodList", JsonMapper.ToJson(newRodList));
            }
            if (collectingNewRods)
                pendingNewRods.Add(id);
            else
                GContext.Publish(new ShowData(new List<ItemData> { new ItemData(id, 1) }, RewardType.NewRod));
        }

        /// <summary>Shows the rods collected since StartAddNewRod.</summary>
        public void ShowNewRod()
        {
            collectingNewRods = false;
            if (pendingNewRods.Count == 0)
                return;
            var items = pendingNewRods.Select(id => new ItemData(id, 1)).ToList();
            pendingNewRods.Clear();
            GContext.Publish(new ShowData(items, RewardType.NewRod));
        }

        public bool IsNewRod(int id) => newRodList.Contains(id);

        /// <summary>The player has looked at the rod: it is new no longer.</summary>
        public void RewardNewRod(int id)
        {
            if (!newRodList.Remove(id))
                return;
            PlayFabMgr.Instance?.UpdateUserDataValue("NewRodList", JsonMapper.ToJson(newRodList));
            GContext.container.Resolve<PlayerFishData>()?.SetRedPoint();
        }

        /// <summary>The skyscraper's level (the first field of its saved state), "0" before it is built.</summary>
        public string InfiniteBuildingLevel
        {
            get
            {
                if (string.IsNullOrEmpty(InfiniteBuildingData))
                    return "0";
                return InfiniteBuildingData.Split(',')[0];
            }
        }

        #endregion

        /// <summary>
        /// After a rare catch (quality 4 and up), asks once for a store rating.
        /// </summary>
        public void OpenAppraisePopupPanel(int fishID)
        {
            if (GetInt(AppraiseKey, 0) == 1)
                return;
            var fish = _tables.GetFishData(fishID);
            if (fish == null || fish.Quality < 4)
                return;
            SetValue(AppraiseKey, "1");
            _ = UIManager.Instance.ShowUI(UITypes.AppraisePopupPanel);
        }
    }
}
