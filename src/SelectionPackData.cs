using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using GameCore;

/// <summary>
/// The custom selection event pack: the pack for the player's pay level when the round began
/// (SpecialPack row) has one slot a drop; the player picks one reward of each (Selections, -1
/// while a slot is open) before buying. Saved under the "SelectionPackData" key.
/// </summary>
public class SelectionPackData : BaseEventPackData
{
    public const string SelectionPackDataKey = "SelectionPackData";

    public SelectionPackData() : base(SelectionPackDataKey)
    {
    }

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

    public void UpdateSelection(int slot, int rewardIdx)
    {
        if (slot < 0 || slot >= Selections.Count)
            return;
        Selections[slot] = rewardIdx;
        SaveData();
    }
}
