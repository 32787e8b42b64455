/*
 * Holds saved state for event gift packs. GeneralEventPackData is a plain record with an
 * all-optional constructor. PiggyBankPackData keeps its state in a private struct and serializes
 * it with Newtonsoft to the PlayFab user-data key PiggyBankPackData after each change. Its
 * computed properties find the pack config through the redirectID's pack-manager row, index
 * VIPPackList by the VIP level captured at activation, and take the first pack ID there. Progress
 * grows with each caught fish tier until it reaches the pack's target, which opens the piggy-bank
 * popup.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using game;
using UnityEngine;
/// <summary>
/// 事件礼包数据结构体
/// </summary>
public struct GeneralEventPackData
{
    /// <summary>
    /// 事件ID
    /// </summary>
    public int currentEventID;
    public int redirectID;
    public int VIPLvlWhenEventActivate;
    public int purchaseCount;
    public bool doNeedTrigger;
    public bool isTriggered;
    public int savingProgress;
    public int discountLvl;
    public int visualProgress;
    public int visualDiscountLvl;
    /// <summary>
    /// 需要展示的鱼竿（只在八折周卡/月卡）
    /// </summary>
    public int rodID; 
    /// <summary>
    /// 上一次购买的礼包（只在八折周卡/月卡）
    /// </summary>
    public int lastPackIDBought;
    /// <summary>
    /// 货币类型id
    /// </summary>
    public int packID;
    /// <summary>
    /// Left null when the constructor argument is omitted.
    /// </summary>
    public List<int> selections;

    public GeneralEventPackData(
        int eventID = 0,
        int redirectID = 0,
        int vip = 0,
        int purchaseCount = 0,
        bool doNeedTrigger = false,
        bool isTriggered = false,
        int savingProgress = 0,
        int discountLvl = 0,
        int visualProgress = 0,
        int visualDiscountLvl = 0,
        int rodID = 0,
        int lastPackIDBought = 0,
        int packID = 0,
        List<int> selections = null
        )
    {
        this.currentEventID = eventID;
        this.redirectID = redirectID;
        VIPLvlWhenEventActivate = vip;
        this.purchaseCount = purchaseCount;
        this.doNeedTrigger = doNeedTrigger;
        this.isTriggered = isTriggered;
        this.savingProgress = savingProgress;
        this.discountLvl = discountLvl;
        this.visualProgress = visualProgress;
        this.visualDiscountLvl = visualDiscountLvl;
        this.rodID = rodID;
        this.lastPackIDBought = lastPackIDBought;
        this.packID = packID;
        this.selections = selections;
    }
}
/// <summary>
/// 存钱罐礼包
/// </summary>
public class PiggyBankPackData
{
    private struct Data
    {
        /// <summary>
        /// 事件ID
        /// </summary>
        public int currentEventID;
        /// <summary>
        /// 每轮活动购买次数
        /// </summary>
        public int purchaseCount;
        /// <summary>
        /// 活动激活时玩家的VIP等级
        /// </summary>
        public int VIPLvlWhenEventActivate;
        public bool doNeedTrigger;
        public bool isTriggered;
        public int savingProgress;
        public int redirectID;

        /// <summary>
        /// A new round starts with zero purchases and zero progress and is not yet triggered. Only
        /// the event ID, VIP level, update flag and redirect ID come from the arguments.
        /// </summary>
        public Data(int eventID = 0, int v = 0, bool b = false,int rid = 0)
        {
            this.currentEventID = eventID;
            this.purchaseCount = 0;
            this.VIPLvlWhenEventActivate = v;
            this.doNeedTrigger = b;
            this.savingProgress = 0;
            this.isTriggered = false;
            this.redirectID = rid;
        }
    }

    private Data _data;

    /// <summary>
    /// Both readonly fields resolve the tables when the object is created, so Tables must already
    /// be registered in GContext.
    /// </summary>
    private readonly Tables _tables = GContext.Resolve<Tables>();
    private readonly TbEventPackManager _epm = GContext.Resolve<Tables>().TbEventPackManager;

    public bool IsWithinEventTime
    {
        get
        {
            // An event ID of 0 means no round is loaded, and it is checked before RemainingTime
            // looks up the event row.
            if (CurrentEventID == 0) return false;
            return RemainingTime.TotalSeconds > 0;
        }
    }

    public bool IsPackActivated
    {
        // The pack counts as active only when it is triggered, still within the event window, and
        // bought fewer times than the manager's MaxCount.
        get => _data.isTriggered && IsWithinEventTime && _data.purchaseCount < _epm[RedirectID].MaxCount;
    }

    public bool DoNeedUpdate
    {
        get => _data.doNeedTrigger;
        set => _data.doNeedTrigger = value;
    }

    public int CurrentEventID => _data.currentEventID;

    public int PurchaseCount => _data.purchaseCount;
    
    public int VIPLvlWhenEventActivated => _data.VIPLvlWhenEventActivate;

    public int Progress => _data.savingProgress;

    public bool IsFull => _data.savingProgress >= Target;

    public int ActivateItemId => _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]].ActivateItemId;

    public string ActiveItemImg => _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]].ActiveItemImg;

    public int EventItemId
    {
        get
        {
            SpecialPack specialPack = GetSpecialPack();
            return specialPack == null ? 0 : specialPack.EventItemId;
        }
    }

    private SpecialPack GetSpecialPack()
    {
        // Unlike the other lookups, this one uses GetOrDefault, so EventItemId returns 0 when the
        // redirect row or the pack is missing.
        EventPackManager epm = _tables.TbEventPackManager.GetOrDefault(_data.redirectID);
        if (epm == null)
        {
            return null;
        }

        return  _tables.TbSpecialPack.GetOrDefault(epm.VIPPackList[_data.VIPLvlWhenEventActivate][0]);
    }
    /// <summary>
    /// 存钱罐进度条
    /// </summary>
    public int Target => _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]].EventItemRequire[0];
    /// <summary>
    /// 最大购买个数
    /// </summary>
    public int CanBuyCount => _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]].CanBuyCount;

    public int RedirectID => _data.redirectID;
    /// <summary>
    /// 存钱罐获取的掉落
    /// </summary>
    public int RewardDropID => _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]].DropID[0];
    /// <summary>
    /// 钓五种品质所累积的值
    /// </summary>
    public List<int> FishingScoreList => _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]].EventItemGet;

    /// <summary>
    /// The remaining time is the event's LimitedTime EndTime string, parsed, minus the current UTC
    /// time. A negative result means the round is over.
    /// </summary>
    public TimeSpan RemainingTime =>
        DateTime.Parse((_tables.TbFishingEvent[_data.currentEventID].TimeDefinition as LimitedTime).EndTime) - ZZTimeHelper.UtcNow();
    /// <summary>
    /// 本身的购买上限
    /// </summary>
    public int MaxCount => _epm[RedirectID].MaxCount;

    public void LoadData(string s)
    {
        _data = Newtonsoft.Json.JsonConvert.DeserializeObject<Data>(s);
        // A saved record without a redirect ID gets a fixed default.
        if (_data.redirectID == 0)
        {
            _data.redirectID = 4055001;
        }
    }

    public void UpdateData(FishingEvent e) //每次礼包时效更新时运行
    {
        // Events whose pack type is not piggy bank are rejected, and nothing is saved for them.
        if (_epm[_tables.TbFishingEvent[e.ID].RedirectID].PackType != (int)PackType.PiggyBank) //检查id是否对应存钱罐
        {
            Debug.LogError($"Fishing event ID {e.ID} is not a piggyBank event.");
            return;
        }
        // A different event ID starts a fresh round, capturing the player's current PriceLv as the
        // VIP level and flagging the pack for triggering. The same event keeps its progress and
        // only follows a changed redirect ID.
        if (_data.currentEventID != e.ID) //是新的一轮
        {
            this._data = new Data(e.ID,GContext.Resolve<GameCore.PlayerData>().PriceLv,true,e.RedirectID);
        }
        if (_data.redirectID != e.RedirectID)
        {
            _data.redirectID = e.RedirectID;
            Debug.Log("working!!!!!!!!!!");
        }
        SaveData();
    }

    public void SaveData()
    {
        PlayFabMgr.Instance.UpdateUserDataValue("PiggyBankPackData", Newtonsoft.Json.JsonConvert.SerializeObject(_data));
    }

    public bool AddProgress(int fishTier, int magnification)
    {
        // Only tiers 1 to 5 count, and the gain is EventItemGet[tier - 1] times the multiplier.
        // Example: with EventItemGet 1, 2, 5, 10, 20, tier 3 and multiplier 2 add 10.
        if (!IsPackActivated || fishTier < 1 || fishTier > 5) return false;

        SpecialPack specialPack = _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]];
        var p = specialPack.EventItemGet[fishTier - 1] * magnification;
        // Progress is added only while it is below Target. The call that reaches Target clamps
        // progress to it, queues the popup and returns true, and later calls add nothing.
        if (p > 0 && _data.savingProgress < Target)
        {
            var oldProgress = _data.savingProgress;
            _data.savingProgress += p;
            // The published event carries the full gain, before any clamp to Target.
            GContext.Publish(new TargetAddData(specialPack.EventItemId, oldProgress, p));
            if (_data.savingProgress >= Target)
            {
                GContext.Resolve<IFaceUIService>().AddGiftFaceUI(_data.currentEventID, UITypes.GiftPiggyBankPopupPanel, _epm[RedirectID].PackType);
                _data.savingProgress = Target;
                SaveData();
                return true;
            }
            SaveData();
        }
        return false;
    }

    public void AddPurchase()
    {
        // Each purchase is saved at once. IsPackActivated turns false when the count reaches
        // MaxCount.
        ++_data.purchaseCount;
        SaveData();
    }

    public void TriggerPack()
    {
        DoNeedUpdate = false;
        // Marks the pack triggered and adds the pack's EventItemCountFirst to progress as a
        // starting amount.
        _data.isTriggered = true;
        SpecialPack specialPack = _tables.TbSpecialPack[_epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]];
        _data.savingProgress += specialPack.EventItemCountFirst;
        SaveData();
    }
}
