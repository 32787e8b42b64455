using System;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// An event pack's round (event id, pack row, the player's pay level when it began) and the
/// purchases made in it, saved as GeneralEventPackData under the pack's user data key.
/// </summary>
public abstract class BaseEventPackData : IEventPackData
{
    private readonly string _key;

    protected GeneralEventPackData _data;

    protected readonly Tables _tables = GContext.container.Resolve<Tables>();
    protected TbEventPackManager Epm => _tables.TbEventPackManager;

    protected BaseEventPackData(string key)
    {
        _key = key;
    }

    public int CurrentEventID => _data.currentEventID;
    public int RedirectID => _data.redirectID;
    public int PurchaseCount => _data.purchaseCount;
    public int MaxPurchaseCount => Epm[RedirectID].MaxCount;
    /// <summary>The player's pay level when the round began, which picks the pack list.</summary>
    public int VIPLevel => _data.VIPLvlWhenEventActivate;

    public TimeSpan RemainingTime =>
        CurrentEventID == 0 ? TimeSpan.Zero : GContext.container.Resolve<FishingEventData>().GetEventEndTime(CurrentEventID) - ZZTimeHelper.UtcNow().UtcNowOffset();

    public bool IsPackActivated =>
        CurrentEventID != 0 && Epm.DataMap.ContainsKey(RedirectID) && RemainingTime.TotalSeconds > 0 && PurchaseCount < MaxPurchaseCount;

    public void LoadData(string s)
    {
        if (string.IsNullOrEmpty(s))
            return;
        try
        {
            _data = JsonConvert.DeserializeObject<GeneralEventPackData>(s);
        }
        catch (Exception e)
        {
            Debug.LogError($"[{GetType().Name}] {e.Message}");
        }
    }

    public void LoadData(GeneralEventPackData d)
    {
        _data = d;
    }

    public void SaveData()
    {
        PlayFabMgr.Instance?.UpdateUserDataValue(_key, JsonConvert.SerializeObject(_data), true);
    }

    /// <summary>A pack event of this kind has begun: another event id starts a new round (no purchases). True when it has.</summary>
    public bool UpdateData(FishingEvent e)
    {
        if (_data.currentEventID == e.ID)
            return false;
        _data = new GeneralEventPackData(e.ID, e.RedirectID, GContext.container.Resolve<PlayerData>()?.PriceLv ?? 0);
        SaveData();
        return true;
    }

    public void AddPurchase()
    {
        _data.purchaseCount++;
        SaveData();
    }
}
