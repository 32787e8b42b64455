using System;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The "choose one of three" event pack: which event round runs and how many of its packs the
/// player has bought. Saved under the "EventPackData" user data key.
/// </summary>
public class EventPackData
{
    public const string EventPackDataKey = "EventPackData";

    private GeneralEventPackData _data;

    public int CurrentEventID => _data.currentEventID;
    public int PurchaseCount => _data.purchaseCount;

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
            Debug.LogError($"[EventPackData] {e.Message}");
        }
    }

    public void SaveData()
    {
        PlayFabMgr.Instance?.UpdateUserDataValue(EventPackDataKey, JsonConvert.SerializeObject(_data), true);
    }

    /// <summary>
    /// A pack event of this kind has begun: another event id starts a new round (no purchases).
    /// True when a new round has started.
    /// </summary>
    public bool UpdateEventData(FishingEvent e)
    {
        if (_data.currentEventID == e.ID)
            return false;
        _data = new GeneralEventPackData(e.ID, e.RedirectID, GContext.container.Resolve<PlayerData>()?.PriceLv ?? 0);
        SaveData();
        return true;
    }

    public void AddPurchaceCount()
    {
        _data.purchaseCount++;
        SaveData();
    }
}
