/*
 * Tracks one player's bargain pack for the current fishing event. It keeps a saved
 * GeneralEventPackData record whose progress climbs through discount levels, with each level's
 * requirement, discount and IAP ID read from the special pack row the event redirects to. LoadData
 * must run before any other member, since every property and method reads _data. UpdateData
 * replaces the record when the event changes, TriggerPack starts progress, the AddProgress
 * overloads raise levels, and AddPurchase counts buys, each writing the whole record back through
 * SaveData.
 */
using System;
using asap.core;
using cfg;
using game;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

public class BargainPackData
{
    public BargainPackData()
    {
    }

    private GeneralEventPackData _data;

    public int CurrentEventID => _data.currentEventID;
    public FishingEvent CurrentEvent => _tables.TbFishingEvent[_data.currentEventID];

    /// <summary>
    /// Counts down to the EndTime string of the event's LimitedTime definition, and turns negative
    /// once that time has passed.
    /// </summary>
    public TimeSpan RemainingTime =>
        DateTime.Parse((_tables.TbFishingEvent[_data.currentEventID].TimeDefinition as LimitedTime).EndTime) -
        ZZTimeHelper.UtcNow();

    public bool IsWithinEventTime
    {
        get
        {
            // Event ID 0 means no event is held, and returning here skips the table lookup that
            // RemainingTime would make.
            if (CurrentEventID == 0)
            {
                return false;
            }

            return RemainingTime.TotalSeconds > 0;
        }
    }

    public bool IsPackActivated
    {
        get
        {
            // The ContainsKey checks come first, so the && chain stops before the indexers below
            // meet an unknown ID. The pack stays active only while it has the type UpdateData
            // accepts, the event is running, TriggerPack has run and fewer than MaxCount purchases
            // were made.
            return _tables.TbFishingEvent.DataMap.ContainsKey(_data.currentEventID) &&
                   _epm.DataMap.ContainsKey(_data.redirectID) &&
                   _epm[_data.redirectID].PackType == 3 &&
                   IsWithinEventTime &&
                   _data.isTriggered &&
                   _data.purchaseCount < _epm[_data.redirectID].MaxCount;
        }
    }

    public int RedirectID => _data.redirectID;
    public bool DoNeedTrigger => _data.doNeedTrigger;
    /// <summary>
    /// Takes the first pack listed for the VIP level stored when the record was created, so later
    /// VIP changes do not switch packs.
    /// </summary>
    public int PackID => _epm[_data.redirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0];
    /// <summary>
    /// There is one IAP ID per discount level, so the top level index is DiscountLvlCount - 1.
    /// </summary>
    public int DiscountLvlCount => _spp[PackID].IAPID.Count;
    public int DiscountLvl => _data.discountLvl;
    public int PurchaseCount => _data.purchaseCount;
    public int Progress => _data.savingProgress;
    public int VIPLvlWhenEventActivated => _data.VIPLvlWhenEventActivate;
    public int ActivateItemId => _spp[PackID].ActivateItemId;
    public string ActiveItemImg => _spp[PackID].ActiveItemImg;
    public int EventItemId => IsPackActivated ? _spp[PackID].EventItemId : 0;
    public int RewardDropID => _spp[PackID].DropID[0];
    public int MaxCount => _epm[_data.redirectID].MaxCount;

    /// <summary>
    /// Reads the requirement of the level after the current one, clamped at the top: with four
    /// levels, level 1 reads index 2 and level 3 reads index 3.
    /// </summary>
    public int NextTarget =>
        _spp[PackID].EventItemRequire[
            _data.discountLvl >= DiscountLvlCount - 1 ? DiscountLvlCount - 1 : _data.discountLvl + 1];

    /// <summary>
    /// The pack is full only at the top level once progress has reached that level's requirement,
    /// and AddProgress pins progress there when the top is reached.
    /// </summary>
    public bool IsFull => _data.discountLvl >= DiscountLvlCount - 1 && !(_data.savingProgress < NextTarget);
    public int IAPID => _spp[PackID].IAPID[DiscountLvl];
    public System.Collections.Generic.List<int> FishingScoreList => _spp[PackID].EventItemGet;

    public int NextDiscount =>
        _spp[PackID].DiscountList[
            _data.discountLvl >= DiscountLvlCount - 1 ? DiscountLvlCount - 1 : _data.discountLvl + 1];

    /// <summary>
    /// Visual values change only in RefreshVisualData, so they can trail the real level and
    /// progress.
    /// </summary>
    public int VisualProgress => _data.visualProgress;

    public int VisualDiscountLvl => _data.visualDiscountLvl;

    public int NextVisualTarget =>
        _spp[PackID].EventItemRequire[_data.visualDiscountLvl >= DiscountLvlCount - 1
            ? DiscountLvlCount - 1
            : _data.visualDiscountLvl + 1];

    public int NextVisualDiscount =>
        _spp[PackID].DiscountList[_data.visualDiscountLvl >= DiscountLvlCount - 1
            ? DiscountLvlCount - 1
            : _data.visualDiscountLvl + 1];

    public void SaveData()
    {
        // Serializes the whole record and stores it under the GeneralEventPackData user data key
        // on every call.
        PlayFabMgr.Instance.UpdateUserDataValue("GeneralEventPackData", JsonConvert.SerializeObject(_data), true);
    }

    public void LoadData(GeneralEventPackData data)
    {
        _data = data;

        // On load, a pack that is both active and full queues the bargain gift popup.
        if (IsPackActivated)
        {
            if (IsFull)
            {
                GContext.container.Resolve<IFaceUIService>()
                    .AddGiftFaceUI(_data.currentEventID, UITypes.GiftBargainPopupPanel, _epm[RedirectID].PackType);
            }
        }
    }

    public void UpdateData(FishingEvent e)
    {
        // Only events whose redirected pack has type 3 are handled; any other is logged and left
        // unsaved.
        if (_epm[_tables.TbFishingEvent[e.ID].RedirectID].PackType != 3)
        {
            Debug.LogError($"Fishing event ID {e.ID} is not a Bargain back event");
            return;
        }

        // A different event starts a fresh record with the player's current PriceLv as its VIP
        // level, while the same event keeps its progress; the record is saved in both cases.
        if (_data.currentEventID != e.ID)
        {
            _data = new GeneralEventPackData(e.ID, e.RedirectID,
                GContext.container.Resolve<PlayerData>().PriceLv, 0);
        }

        SaveData();
    }

    readonly Tables _tables = GContext.container.Resolve<Tables>();
    readonly TbEventPackManager _epm = GContext.container.Resolve<Tables>().TbEventPackManager;
    readonly TbSpecialPack _spp = GContext.container.Resolve<Tables>().TbSpecialPack;

    public void TriggerPack()
    {
        _data.doNeedTrigger = false;
        _data.isTriggered = true;
        // AddProgress saves the first grant, and this method then saves once more.
        AddProgress(_spp[PackID].EventItemCountFirst);
        SaveData();
    }

    public void AddProgress(int progress)
    {
        // Amounts of zero or less, and any amount on a full pack, are ignored without saving.
        if (progress <= 0 || IsFull)
            return;
        _data.savingProgress += progress;
        // Each pass spends the next requirement and moves up one level. With requirements
        // [0,100,200,300], level 0 plus 250 gives 150 at level 1. Adding 400 more gives 550, then
        // 350 at level 2, then 50 at level 3, where progress is set to 300 and the loop stops.
        while (_data.savingProgress >= NextTarget)
        {
            _data.savingProgress -= NextTarget;
            _data.discountLvl++;
            if (_data.discountLvl >= DiscountLvlCount - 1)
            {
                // At the top level NextTarget reads the last requirement, so progress equals it
                // and IsFull becomes true.
                _data.savingProgress = NextTarget;
                break;
            }
        }

        SaveData();
    }
    
    public void AddProgress(int fishTier, int magnification)
    {
        if (!IsPackActivated || fishTier < 1 || fishTier > 5)
            return;
        // Fish tiers 1 to 5 index EventItemGet from 0 and are scaled by magnification, so tier 3
        // with magnification 2 adds twice the third entry.
        int progress = _spp[PackID].EventItemGet[fishTier - 1] * magnification;
        
        if (progress <= 0 || IsFull)
            return;
        var originProgress = _data.savingProgress;
        _data.savingProgress += progress;
        // The published event carries the progress from before the add and the raw amount, not the
        // level-ups applied below.
        GContext.Publish(new TargetAddData(EventItemId, originProgress, progress, false));
        while (_data.savingProgress >= NextTarget)
        {
            _data.savingProgress -= NextTarget;
            _data.discountLvl++;
            if (_data.discountLvl >= DiscountLvlCount - 1)
            {
                GContext.container.Resolve<IFaceUIService>()
                    .AddGiftFaceUI(CurrentEventID, UITypes.GiftBargainPopupPanel, _epm[RedirectID].PackType);
                _data.savingProgress = NextTarget;
                break;
            }
        }

        SaveData();
    }

    public void AddPurchase()
    {
        // Once this count reaches MaxCount, IsPackActivated turns false.
        _data.purchaseCount++;
        SaveData();
    }

    public void RefreshVisualData()
    {
        _data.visualDiscountLvl = _data.discountLvl;
        _data.visualProgress = _data.savingProgress;
        SaveData();
    }

    public int GetNextDiscountTarget(int l)
    {
        // Uses the same clamp as NextTarget but for any level l; GetNextDiscount applies it to
        // DiscountList.
        return _spp[PackID].EventItemRequire[l >= DiscountLvlCount - 1 ? DiscountLvlCount - 1 : l + 1];
    }

    public int GetNextDiscount(int l)
    {
        return _spp[PackID].DiscountList[l >= DiscountLvlCount - 1 ? DiscountLvlCount - 1 : l + 1];
    }
}
