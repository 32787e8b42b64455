/*
 * Holds and persists a player's progress in a time-limited shooting range event: the event and
 * config ids, ammo, a raw stage counter, per-stage bit flags for drawn rewards and hit targets,
 * and chain pack purchase progress. Config rows are looked up by these ids on each read, so
 * derived properties follow the current tables. UpdateData resets the state for a new event and
 * LoadData restores it from JSON. AddAmmo and UpdateData upload the state themselves; the other
 * mutators leave uploading to the caller. ShootingRangeAct reads stage weights here, draws a
 * reward, then sets flags and advances stages.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using PlayFab;
using UnityEngine;
using Random = UnityEngine.Random;

public class EventShootingRangeData : IChainPackData
{
    /// <summary>
    /// Whole persisted state, written as one JSON object under Key; a default instance has every
    /// field zero or false.
    /// </summary>
    private struct RawData
    {
        public int EventId;
        public int CycleId;
        public int RedirectId;
        public int AmmoCount;
        /// <summary>
        /// Bit i set means reward i of the current stage has been drawn; cleared on every stage
        /// change.
        /// </summary>
        public long RewardFlag;
        /// <summary>
        /// Bit i set means target i of the current stage has been shot; cleared on every stage
        /// change.
        /// </summary>
        public long TargetFlag;
        /// <summary>
        /// Raw stage counter that keeps growing across rounds; CurrentStageIdx wraps it and
        /// RoundCount divides it.
        /// </summary>
        public int CurrentStageIdx;

        // Chain pack attributes.
        public int ChainProgress;

        public bool HasBeenOpened;
    }

    private RawData _data;
    /// <summary>
    /// Resolved once at construction; the three table fields below cache sub-tables from the same
    /// container.
    /// </summary>
    private readonly Tables _tables = GContext.container.Resolve<Tables>();
    private readonly TbPack _pack = GContext.container.Resolve<Tables>().TbPack;
    private readonly TbEventPackManager _eventPackManager = GContext.container.Resolve<Tables>().TbEventPackManager;
    private readonly TbEventShootingRangeMain _shootingRangeMainTable = GContext.container.Resolve<Tables>().TbEventShootingRangeMain;

    public const string Key = "EventShootingRangeData";
    public const string PackRedPointId = "EventShooting.Pack";
    public const string EntranceRedPointId = "EventShooting.Enter";

    /// <summary>
    /// Number of chain packs shown at once; GetChainProgressBySlotIdx and IsEndGame keep a window
    /// of this size inside ChainList.
    /// </summary>
    private const int SlotCount = 6;

    public int EventId => _data.EventId;

    public int RedirectId => _data.RedirectId;

    public int AmmoCount => _data.AmmoCount;

    public bool HasBeenOpened
    {
        get => _data.HasBeenOpened;
        set => _data.HasBeenOpened = value;
    }

    /// <summary>
    /// Parses the event's LimitedTime end and subtracts the current UTC time, so the value turns
    /// negative once the event has ended.
    /// </summary>
    public TimeSpan RemainingTime =>
        DateTime.Parse((_tables.TbFishingEvent[_data.EventId].TimeDefinition as LimitedTime)?.EndTime) -
        ZZTimeHelper.UtcNow();

    public bool IsActive
    {
        get
        {
            // Each id must resolve to a config row, including the pack manager row behind the main
            // row's PackId; any missing row yields false instead of a failed lookup, and only then
            // are the end and start times compared.
            if (_tables.TbFishingEvent.DataMap.ContainsKey(_data.EventId) &&
                _tables.TbFishingEventCycleItem2.DataMap.ContainsKey(_data.CycleId) &&
                _tables.TbEventShootingRangeMain.DataMap.ContainsKey(_data.RedirectId) &&
                _tables.TbEventPackManager.DataMap.ContainsKey(
                    _tables.TbEventShootingRangeMain[_data.RedirectId].PackId) &&
                RemainingTime.TotalSeconds > 0)
                return ZZTimeHelper.UtcNow() >=
                       DateTime.Parse((_tables.TbFishingEvent[_data.EventId].TimeDefinition as LimitedTime)
                           ?.StartTime);

            return false;
        }
    }

    public EventShootingRangeMain EventShootingRange =>
        GContext.container.Resolve<Tables>().TbEventShootingRangeMain[RedirectId];

    /// <summary>
    /// Uses the wrapped index, so after the last stage this points back to the first stage.
    /// </summary>
    public EventShootingRangeStage CurrentStage =>
        _tables.TbEventShootingRangeStage[EventShootingRange.StageList[CurrentStageIdx]];

    /// <summary>
    /// Example: with 5 stages and a raw counter of 7, this gives 2 and RoundCount gives 1, the
    /// third stage of the second round.
    /// </summary>
    public int CurrentStageIdx => _data.CurrentStageIdx % EventShootingRange.StageList.Count;

    public int RoundCount => _data.CurrentStageIdx / EventShootingRange.StageList.Count;

    /// <summary>
    /// With MinAttempts 3, the grand prize becomes drawable once 2 rewards are collected, that is,
    /// on the third shot.
    /// </summary>
    public bool IsGrandPrizeAllowed => CurrentStageShootCount >= CurrentStage.MinAttempts - 1;

    public bool IsFinalStage => CurrentStageIdx == EventShootingRange.StageList.Count - 1;

    public int CurrentStageShootCount
    {
        get
        {
            var count = 0;
            // Counts set bits by shifting right; ShootingRangeAct zeroes the weights of collected
            // rewards, so each successful shot adds one new bit.
            for (var buffer = _data.RewardFlag; buffer > 0; buffer >>= 1)
            {
                count += (int)(buffer & 1);
            }

            return count;
        }
    }

    // basic procedures for chain packs.
    private List<int> ChainList => _tables.TbEventPackManager[_tables.TbEventShootingRangeMain[_data.RedirectId].PackId]
        .VIPPackList[0];

    public int ChainListCount => ChainList.Count;

    /// <summary>
    /// Depleted once every pack in ChainList has been bought.
    /// </summary>
    public bool IsChainPackDepleted => _data.ChainProgress >= ChainListCount;

    /// <summary>
    /// True once a six-slot window can no longer start at ChainProgress; with 10 packs that is
    /// progress 5 or more.
    /// </summary>
    public bool IsEndGame => _data.ChainProgress > ChainList.Count - SlotCount;

    /// <summary>
    /// Needed when the next unbought chain pack has an IAPID of 0; the ChainProgress bound keeps
    /// the list index in range.
    /// </summary>
    public bool DoNeedPackRedPoint =>
        !IsChainPackDepleted && ChainProgress < ChainListCount &&
        _pack[_eventPackManager[EventShootingRange.PackId].VIPPackList[0][ChainProgress]].IAPID == 0;

    public string RedPointKey => "EventShooting.Pack";

    /// <summary>The items a pack's drop gives.</summary>
    public List<ItemData> GetItemsByPackDropId(int dropId)
    {
        return GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(dropId);
    }

    /// <summary>The shooting range's packs have no token milestones, so adding tokens unlocks nothing.</summary>
    public List<int> GetTokenProgressRewardAfterAddingToken(int tokenAdded)
    {
        return new List<int>();
    }

    /// <summary>
    /// Lit until the range has been opened once, and again whenever ammo reaches the cycle item's
    /// RedDot threshold.
    /// </summary>
    public bool DoNeedEntranceRedPoint =>
        !HasBeenOpened || AmmoCount >= CycleItem.RedDot;

    public int ChainProgress
    {
        get => _data.ChainProgress;
        set => _data.ChainProgress = value;
    }

    public Pack[] NormalPacks
    {
        get
        {
            // Builds the packs in list order from the first VIP list of the pack manager row at
            // PackId2, as a new array on each read.
            var temp = _tables.TbEventPackManager[EventShootingRange.PackId2].VIPPackList[0];
            var packList = new Pack[temp.Count];
            for (int i = 0; i < temp.Count; i++)
            {
                packList[i] = _tables.TbPack[temp[i]];
            }

            return packList;
        }
    }

    public string AmmoIconUrl => GContext.container.Resolve<Tables>().TbItem[CycleItem.ID].Icon;
    public string AmmoNameUrl => GContext.container.Resolve<Tables>().TbItem[CycleItem.ID].Name_l10n_key;

    /// <summary>
    /// Row chosen by the event's RedirectID in UpdateData; that row's RedirectID in turn set
    /// RedirectId.
    /// </summary>
    public FishingEventCycleItem2 CycleItem => _tables.TbFishingEventCycleItem2[_data.CycleId];

    public string ChainPackPanelUrl => _shootingRangeMainTable[RedirectId].ChainPackPanel;

    public string PackPanelUrl => _shootingRangeMainTable[RedirectId].PackPanel;

    public string InfoPanelUrl => _shootingRangeMainTable[RedirectId].InfoPanel;

    public string MainPanelUrl => _shootingRangeMainTable[RedirectId].EventPanel;

    public string RewardPanelUrl => _shootingRangeMainTable[RedirectId].EventRewardPanel;

    public string ShootingRangeAct => _shootingRangeMainTable[RedirectId].Scene;

    public string EntranceIcon => _shootingRangeMainTable[RedirectId].IconEvent;

    public string PackIcon => _shootingRangeMainTable[RedirectId].IconPackage;

    public string TransitionPanelUrl => _shootingRangeMainTable[RedirectId].TransPanel;

    public int AmmoId => CycleItem.ItemId;


    /// <summary>
    /// Maps a visible slot to a chain index. With 10 packs and progress 2, slots 0 to 5 map to 2 to
    /// 7. With progress 7 the window is clamped and the slots map to 4 to 9, so the last pack stays
    /// in the last slot.
    /// </summary>
    public int GetChainProgressBySlotIdx(int slotIdx)
    {
        if (_data.ChainProgress > ChainList.Count - SlotCount)
        {
            return ChainList.Count - SlotCount + slotIdx;
        }

        return _data.ChainProgress + slotIdx;
    }

    public void UpdateData(FishingEvent e)
    {
        // The same event id keeps the existing progress. A new id replaces every field, so stage,
        // flags and chain progress restart at zero and ammo starts at the cycle's WelcomeGift.
        if (EventId == e.ID) return;
        _data = new RawData
        {
            EventId = e.ID,
            CycleId = e.RedirectID,
            RedirectId = _tables.TbFishingEventCycleItem2[e.RedirectID].RedirectID,
            AmmoCount = _tables.TbFishingEventCycleItem2[e.RedirectID].WelcomeGift,
            HasBeenOpened = false
        };

        // Uploads right away so the stored copy matches the reset.
        UploadData();
    }

    public void LoadData(string s)
    {
        // Replaces the whole state; fields missing from the JSON stay at their defaults.
        _data = JsonConvert.DeserializeObject<RawData>(s);
    }

    public void UploadData()
    {
        string data = JsonConvert.SerializeObject(_data);
        PlayFabMgr.Instance.UpdateUserDataValue(Key, data);
    }

    public void AddAmmo(int count)
    {
        // A negative count spends ammo; no lower bound is applied here, and ShootWithoutDisplay
        // checks AmmoCount before spending.
        _data.AmmoCount += count;
        // Also records the new count with FishingEventData, and uploads on every call.
        GContext.container.Resolve<FishingEventData>().SaveTransitionData(_data.EventId, _data.AmmoCount);
        UploadData();
    }

    public int PickRandomIndex(IList<int> weightList)
    {
        // Weighted draw over cumulative sums. Weights [0,3,1] give [0,3,4], and rand falls in 0 to
        // 3 because the integer Random.Range excludes its maximum. Values 0 to 2 pick index 1 and
        // 3 picks index 2, so a zero weight is never chosen.
        var cumList = new List<int> { weightList[0] };
        for (var i = 1; i < weightList.Count; ++i)
        {
            cumList.Add(weightList[i] + cumList[i - 1]);
        }

        var rand = Random.Range(0, cumList[cumList.Count - 1]);
        for (var i = 0; i < cumList.Count; ++i)
        {
            if (rand < cumList[i])
            {
                return i;
            }
        }

        // Reached when all weights are zero: Random.Range(0,0) returns 0 and no cumulative sum
        // exceeds it.
        return -1;
    }

    public void SwitchToNextStage()
    {
        // The raw counter grows past the stage count, so CurrentStageIdx wraps and RoundCount
        // advances. Both flag sets are per stage and are cleared. Nothing is uploaded here.
        _data.CurrentStageIdx++;
        ResetRewardFlag();
        ResetTargetFlag();
    }

    public void SwitchToStage(int n)
    {
        // Sets the raw counter directly, so n also decides RoundCount; the flags clear as on a
        // normal switch.
        _data.CurrentStageIdx = n;
        ResetRewardFlag();
        ResetTargetFlag();
    }

    // basic procedures for chain packs.
    public Pack GetChainPackByChainProgress(int chainProgress)
    {
        return _tables.TbPack[ChainList[chainProgress]];
    }

    public void OnBuySuccess()
    {
        // Keeps ChainProgress from passing ChainListCount; a successful purchase only advances the
        // index and does not upload.
        if (ChainProgress >= ChainListCount)
        {
            Debug.LogError("Trying to buy pack no." + ChainProgress + " while there are/is only " + ChainListCount +
                           " packs.");
            return;
        }

        ++_data.ChainProgress;
    }

    // state of stages.
    public void ResetRewardFlag()
    {
        _data.RewardFlag = 0;
    }

    public bool IsRewardCollected(int idx)
    {
        // One bit per index; for example, idx 3 tests mask 8.
        var targetFlag = 1L << idx;
        return (_data.RewardFlag & targetFlag) == targetFlag;
    }

    public void SetRewardCollected(int idx)
    {
        _data.RewardFlag |= 1L << idx;
    }

    public void ResetTargetFlag()
    {
        _data.TargetFlag = 0;
    }

    public bool IsTargetHit(int idx)
    {
        // An out-of-range index only logs a warning; the bit is still read.
        if (idx >= CurrentStage.DropId.Count)
            Debug.LogWarning("尝试获取" + idx + "号靶子的状态，但是咱只有" + CurrentStage.DropId.Count + "个Drop。这很奇怪。");
        var targetFlag = 1L << idx;
        return (_data.TargetFlag & targetFlag) == targetFlag;
    }

    public void SetTargetHit(int idx)
    {
        // An out-of-range index only logs a warning; the bit is still set.
        if (idx >= CurrentStage.DropId.Count)
            Debug.LogWarning("尝试打击" + idx + "号靶子，但是咱只有" + CurrentStage.DropId.Count + "个Drop。这很奇怪。");
        _data.TargetFlag |= 1L << idx;
    }

    public int GetHitTargetCount()
    {
        var count = 0;
        var flag = _data.TargetFlag;
        // Clears the lowest set bit on each pass, so the loop runs once per hit target; 0b1011
        // takes three passes.
        while (flag != 0)
        {
            flag &= (flag - 1);
            ++count;
        }

        return count;
    }
}
