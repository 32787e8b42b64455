using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The rod selection event pack: the pack for the player's pay level when the round began
/// (SpecialPack row), its rewards (the first drop) plus one rod the player picks from the second
/// drop, its price, and the purchases made. Saved under the "RodSelectionPackData" key.
/// </summary>
public class RodSelectionPackData : IEventPackData
{
    public const string RodSelectionPackDataKey = "RodSelectionPackData";

    private GeneralEventPackData _data;

    private readonly Tables _tables = GContext.container.Resolve<Tables>();
    private TbEventPackManager Epm => _tables.TbEventPackManager;

    public int CurrentEventID => _data.currentEventID;
    public int RedirectID => _data.redirectID;
    public int PurchaseCount => _data.purchaseCount;
    public int MaxPurchaseCount => Epm[RedirectID].MaxCount;

    private SpecialPack Pack => _tables.TbSpecialPack[Epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0]];

    public int DropID => Pack.DropID[0];
    public int IAPID => Pack.IAPID[0];

    /// <summary>The rods (item ids) to pick from.</summary>
    public List<int> PackRodList =>
        Pack.DropID.Count > 1 ? _tables.TbDrop[Pack.DropID[1]].DropList.DropIDList : new List<int>();

    /// <summary>The rod picked (the first one until the player picks).</summary>
    public int RodID
    {
        get => _data.rodID != 0 || PackRodList.Count == 0 ? _data.rodID : PackRodList[0];
        set
        {
            _data.rodID = value;
            SaveData();
        }
    }

    /// <summary>What the pack gives: the first drop's items and the rod picked.</summary>
    public List<ItemData> RewardList
    {
        get
        {
            var list = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(DropID) ?? new List<ItemData>();
            if (RodID != 0)
                list.Add(new ItemData(RodID, 1));
            return list;
        }
    }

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
            Debug.LogError($"[RodSelectionPackData] {e.Message}");
        }
    }

    public void LoadData(GeneralEventPackData d)
    {
        _data = d;
    }

    public void SaveData()
    {
        PlayFabMgr.Instance?.UpdateUserDataValue(RodSelectionPackDataKey, JsonConvert.SerializeObject(_data), true);
    }

    /// <summary>A rod selection event has begun: another event id starts a new round. True when it has.</summary>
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
