using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;

/// <summary>
/// The rod selection event pack: the pack for the player's pay level when the round began
/// (SpecialPack row), its rewards (the first drop) plus one rod the player picks from the second
/// drop, its price, and the purchases made. Saved under the "RodSelectionPackData" key.
/// </summary>
public class RodSelectionPackData : BaseEventPackData
{
    public const string RodSelectionPackDataKey = "RodSelectionPackData";

    public RodSelectionPackData() : base(RodSelectionPackDataKey)
    {
    }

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
}
