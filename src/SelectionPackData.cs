using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The custom selection event pack: the pack for the player's pay level when the round began
/// (SpecialPack row) has one slot a drop; the player picks one reward of each (Selections, -1
/// while a slot is open) before buying. Saved under the "SelectionPackData" key.
/// </summary>
public class SelectionPackData : IEventPackData
{
    public const string SelectionPackDataKey = "SelectionPackData";

    private GeneralEventPackData _data;

    private readonly Tables _tables = GContext.container.Resolve<Tables>();
    private TbEventPackManager Epm => _tables.TbEventPackManager;

    public int CurrentEventID => _data.currentEventID;
    public int RedirectID => _data.redirectID;
    public int PurchaseCount => _data.purchaseCount;
    public int MaxPurchaseCount => Epm[RedirectID].MaxCount;

    public int PackID => Epm[RedirectID].VIPPackList[_data.VIPLvlWhenEventActivate][0];
    public List<int> DropIDList => _tables.TbSpecialPack[PackID].DropID;
    public int IAPID => _tables.TbSpecialPack[PackID].IAPID[0];

    /// <summary>The reward picked in each slot (an index into the slot's drop), -1 for none.</summary>
    public List<int> Selections
    {
        get
        {
            if (_data.selections == null || _data.selections.Count != DropIDList.Count)
                _data.selections = Enumerable.Repeat(-1, DropIDList.Count).ToList();
            return _data.selections;
        }
    }

    public bool IsFullySelected => Selections.All(s => s >= 0);

    /// <summary>The rewards picked (cash scaled by the player's extra coin rate).</summary>
    public List<ItemData> RewardSelected
    {
        get
        {
            var items = GContext.container.Resolve<PlayerItemData>();
            var list = new List<ItemData>();
            for (int i = 0; i < DropIDList.Count; i++)
            {
                int pick = Selections[i];
                var drop = _tables.TbDrop[DropIDList[i]].DropList;
                if (pick < 0 || pick >= drop.DropIDList.Count)
                    continue;
                int id = drop.DropIDList[pick];
                int count = drop.DropCountList[pick];
                if (id == 1002)
                    count = items.GetExtraCoinMag(count);
                list.Add(new ItemData(id, count));
            }
            return list;
        }
    }

    public TimeSpan RemainingTime =>
        CurrentEventID == 0 ? TimeSpan.Zero : GContext.container.Resolve<FishingEventData>().GetEventEndTime(CurrentEventID) - ZZTimeHelper.UtcNow().UtcNowOffset();

    public bool IsPackActivated =>
        CurrentEventID != 0 && Epm.DataMap.ContainsKey(RedirectID) && RemainingTime.TotalSeconds > 0 && PurchaseCount < MaxPurchaseCount;

    public void UpdateSelection(int slot, int rewardIdx)
    {
        if (slot < 0 || slot >= Selections.Count)
            return;
        Selections[slot] = rewardIdx;
        SaveData();
    }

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
            Debug.LogError($"[SelectionPackData] {e.Message}");
        }
    }

    public void LoadData(GeneralEventPackData d)
    {
        _data = d;
    }

    public void SaveData()
    {
        PlayFabMgr.Instance?.UpdateUserDataValue(SelectionPackDataKey, JsonConvert.SerializeObject(_data), true);
    }

    /// <summary>A selection pack event has begun: another event id starts a new round. True when it has.</summary>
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
