/*
 * Holds the event extra-drop config picked for the current catch and turns it into a collectible
 * count and a cash bonus. GetFishByWeight runs first: it rolls against a base or buff-raised
 * probability and, on a hit, stores one config kind and may also set the item on fishingData.
 * ExtraDrop then resolves a drop ID from whichever config is set and records the count of the
 * first item that drop yields. The other public queries return their configs, multipliers or cash
 * only while that count is above zero, and Reset clears the configs before the next roll.
 */
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using GameCore;

public class CollectingData{
    //死鱼掉落
    private cfg.ETDropAfterDrop etDropAfterDrop;
    //随即物品
    private cfg.ETChangeMaterial eTChangeMaterial;
    //返回新的物品
    private cfg.ETNewItem etNewItem;
    
    //有概率钓到礼物（活动奖励）
    private cfg.ETKeepsake eTKeepsake;
    /// <summary>
    /// Set only together with mapFishList, when the event's per-map list has an entry for the
    /// current map; it supplies the mode, bone and fx in OnChangeFishData, while the drop ID comes
    /// from mapFishList.
    /// </summary>
    private cfg.ETDropByFish eTDropByFish;
    
    /// <summary>
    /// The matched per-map entry, whose DropIDList is read at the same index where FishIDList holds
    /// the fish.
    /// </summary>
    private cfg.MapFishList mapFishList;
    
    /// <summary>
    /// Count of the first item the resolved extra drop gives; at zero or below it makes
    /// OnChangeFishData and MaterialChange return null and ExtraCashDrop return 0, and at exactly
    /// zero StatsChange returns 1.
    /// </summary>
    private int addCollecting = 0;

    /// <summary>
    /// TbDrop key for the cash bonus, filled only by the DropAfterDrop and ChangeMaterial branches
    /// of GetExtraDropID.
    /// </summary>
    private int extraCashDrop = 0;

    public FishingData fishingData;

    /// <summary>
    /// Checks the stored configs in a fixed order and the first non-null one decides the drop ID;
    /// event game fish and unmatched cases return 0, which ExtraDrop treats as no drop.
    /// </summary>
    private int GetExtraDropID()
    {
        if (!fishingData.IsEventGameFish())
        {
            if(etDropAfterDrop!=null)
            {
                // Quality 1 maps to index 0 and anything past the list end is clamped to the last
                // entry, e.g. quality 5 with three entries reads index 2 from both lists.
                int index = fishingData.fishItem.Quality - 1;
                if (index >= etDropAfterDrop.ExtraDropList.Count)
                {
                    index = etDropAfterDrop.ExtraDropList.Count-1; //代表默认取卡牌的最后一种概率与掉落ID
                }
                extraCashDrop = etDropAfterDrop.ExtraCashDropList[index];
                return etDropAfterDrop.ExtraDropList[index];
            }
            else if(eTChangeMaterial!=null)
            {
                extraCashDrop = eTChangeMaterial.ExtraCashDropList;
                return eTChangeMaterial.ExtraDropList;
            }
            else if(mapFishList!=null)
            {
                // The fish is looked up by RedirectID; when it is not in the map's list, control
                // falls through to return 0 and extraCashDrop stays 0.
                int index = mapFishList.FishIDList.IndexOf(fishingData.fishItem.RedirectID);
                if (index != -1)
                {
                    return mapFishList.DropIDList[index];
                }
            }
            else if(eTKeepsake!=null)
            {
                // NewIndex comes from the weighted pick in NewItemIDListFun; an out-of-range index
                // is logged and the first entry is used.
                if(fishingData.NewIndex>= eTKeepsake.FishExtraDropList.Count)
                { 
                    UnityEngine.Debug.LogError($"Keepsake FishExtraDropList == {eTKeepsake.FishExtraDropList.Count} Not Index {fishingData.NewIndex}"); 
                    return eTKeepsake.FishExtraDropList[0];
                }
                return eTKeepsake.FishExtraDropList[fishingData.NewIndex];
            }
            else if(etNewItem!=null)
            {
                // GetFishByWeight sets NewIndex to 0 when it stores this config; an out-of-range
                // index is logged and the first entry is used.
                if (fishingData.NewIndex >= etNewItem.ExtraDropList.Count)
                { 
                    UnityEngine.Debug.LogError($"NewItem ExtraDropList == {etNewItem.ExtraDropList.Count} Not Index {fishingData.NewIndex}"); 
                    return etNewItem.ExtraDropList[0];
                }
                return etNewItem.ExtraDropList[fishingData.NewIndex];
            }
        }
       
        return 0;
    }

    /// <summary>
    /// Builds the after-drop presentation data (mode, bone, fx) only when the event has a
    /// collecting target and ExtraDrop found items; the DropAfterDrop config takes priority over
    /// the per-fish one.
    /// </summary>
    public DropAfterDrop OnChangeFishData()
    {
        var eventData = GContext.container.Resolve<FishingEventData>();
        if (eventData.collectingTargetInit == null)
            return null;
        
        DropAfterDrop dropAfterDrop = null;
        if (etDropAfterDrop != null)
        {
            dropAfterDrop = new DropAfterDrop(etDropAfterDrop.Mode, etDropAfterDrop.Bone, etDropAfterDrop.Fx);
        }else if (eTDropByFish!=null)
        {
            dropAfterDrop = new DropAfterDrop(eTDropByFish.Mode, eTDropByFish.Bone, eTDropByFish.Fx);
        }

        // The object is built before addCollecting is checked and is discarded when no items were
        // found.
        return addCollecting<=0 ? null : dropAfterDrop;
    }

    public ETChangeMaterial MaterialChange()
    {
        return addCollecting<=0? null: eTChangeMaterial;
    }

    /// <summary>
    /// Returns a multiplier for the stat at index, with 1 meaning unchanged; the ChangeMaterial row
    /// for the fish quality wins when index is inside that row, otherwise the flat DropAfterDrop
    /// list is tried, e.g. quality 2 reads row 1, and index 3 on a three-value row falls through.
    /// </summary>
    public float StatsChange(int index)
    {
        if (addCollecting == 0)
        {
            return 1;
        }

        if (eTChangeMaterial != null)
        {
            // Quality here comes from curFishData, while GetExtraDropID clamps by fishItem
            // quality.
            int quality = fishingData.curFishData.Quality;
            int index1 = quality - 1;
            if (index1 >= eTChangeMaterial.StatsChange.Count)
            {
                index1 = eTChangeMaterial.StatsChange.Count - 1;
            }
            
            var list = eTChangeMaterial.StatsChange[index1];
            if (index < list.Count)
            {
                return list[index];
            }
        }
        
        if (etDropAfterDrop != null && index < etDropAfterDrop.StatsChange.Count)
        {
            return etDropAfterDrop.StatsChange[index];
        }

        return 1;
    }

    /// <summary>
    /// Returns the stored config whether or not any items were found.
    /// </summary>
    public ETNewItem ETNewItemFx() => etNewItem;
    
    /// <summary>
    /// Must run after GetFishByWeight; both results are cleared first, so a zero drop ID or an
    /// empty item list leaves the count and cash at 0.
    /// </summary>
    public void ExtraDrop()
    {
        addCollecting = 0;
        extraCashDrop = 0;
        int extraDropID = GetExtraDropID();
        if (extraDropID != 0)
        {
            //获取所有掉落出的图鉴
            var listUserCard = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(extraDropID);
            // Only the first returned entry's count is kept.
            if (listUserCard != null && listUserCard.Count > 0)
                addCollecting = (int)listUserCard[0].count;
        }
    }

    /// <summary>
    /// Clears configs and count before a new roll; extraCashDrop is left as is, but ExtraCashDrop
    /// also needs addCollecting above zero, so it still yields 0.
    /// </summary>
    public void Reset()
    {
        eTDropByFish =null;
        etDropAfterDrop=null;
        etNewItem=null;
        eTKeepsake=null;
        eTChangeMaterial=null;
        mapFishList=null;
        addCollecting = 0;
    }
    
    /// <summary>
    /// Rolls whether this catch gets an event extra drop and, if so, stores the matching config
    /// kind; nothing happens without a collecting target.
    /// </summary>
    public void GetFishByWeight()
    {
        var config = GContext.container.Resolve<FishingEventData>().collectingTargetInit;
        if (config == null)  return;

        var buff = GContext.container.Resolve<BuffDataCenter>().GetBuffData<CollectionTargetWeight>();
        float prop = config.BasicProb;
        CollectionTargetWeight data = null;
        if (buff != null)
        {
            // With a CollectionTargetWeight buff, its parameters replace BasicProb and are later
            // also used for the keepsake weights.
            data = GContext.container.Resolve<Tables>().TbFishBuff.GetOrDefault(buff.buffID).BuffParam as CollectionTargetWeight;
            prop =data.NewTargetFishProb;
        }

        var random = UnityEngine.Random.Range(0,1.0f);
        // The 0.0001 tolerance lets a probability of 1 always hit even when the roll returns
        // exactly 1, e.g. prop 0.3 still hits on a roll of 0.30005.
        if (random <=prop+0.0001f)
        {
            // The extra config is type-checked in order and only one kind is stored per roll.
            var extra  = GContext.container.Resolve<FishingEventData>().GetEventTargetExtraDrop();
            if (extra != null)
            {
                if (extra is ETDropByFish extraDrop)
                {
                    var mapFisList = extraDrop.ExtraDropList;                      
                    // 当前地图有对应的鱼的掉落
                    for (int i = 0; i < mapFisList.Count; i++)
                    {
                        // The first entry for the current map wins; with no entry for this map
                        // nothing is stored and the catch gets no extra drop.
                        if (mapFisList[i].MapID == fishingData.MapId)
                        {
                            eTDropByFish = extraDrop;
                            mapFishList = mapFisList[i];
                            return;
                        }
                    }
                }
                else if (extra is ETDropAfterDrop dropAfterDrop)
                {
                    etDropAfterDrop = dropAfterDrop;
                }else if (extra is ETChangeMaterial changeMaterial)
                {
                    eTChangeMaterial = changeMaterial;
                }else if (extra is ETNewItem etNewItem)
                {
                    // The new-item kind always uses the first ID and replaces fishItem with that
                    // item's data.
                    fishingData.NewIndex = 0;
                    this.etNewItem = etNewItem;
                    fishingData.NewItemID = this.etNewItem.NewItemID[fishingData.NewIndex];
                    fishingData.fishItem = GContext.container.Resolve<Tables>().GetItemData(fishingData.NewItemID);
                }                
                else if (extra is ETKeepsake eTKeepsake)
                {
                    this.eTKeepsake = eTKeepsake;
                    //礼物期望概率加成用
                    var newItemIDList = new List<int>(this.eTKeepsake.FishIDList);
                    var newItemWeight = new List<float>(this.eTKeepsake.FishWeightList);
                    //第二档需使用对应概率数据
                    var hour = ZZTimeHelper.UtcNow().UtcNowOffset().Hour;
                    if (hour >= 16)
                    {
                        hour = 16;
                    }
                    else if (hour >= 8)
                    {
                        hour = 8;
                    }
                    else
                    {
                        hour = 0;
                    }
                    int buyCount=GContext.container.Resolve<PlayerShopData>().GetShopPackBuyCount("CTFishID0"+hour);
                    var keepsakeWeight = eTKeepsake.KeepsakeWeight;
                    // The purchase count selects a weight that replaces the first item's weight;
                    // once it reaches the end of KeepsakeWeight, the table weight is kept.
                    if (buyCount < keepsakeWeight.Count)
                    {
                        newItemWeight[0] = keepsakeWeight[buyCount];
                    }
                    if (data != null)
                    {
                        // A buff weight list replaces the whole list, discarding the
                        // purchase-based first weight.
                        newItemWeight = new List<float>(data.NewWeightList);                
                    }                  
                    NewItemIDListFun(newItemIDList, newItemWeight);
                }
            }
        }
    }

    /// <summary>
    /// Picks one item by weight and writes the index, ID and item data to fishingData; index 0 and
    /// its ID are preset, but fishItem is updated only when a pick is made.
    /// </summary>
    private void NewItemIDListFun(List<int> newItemIDList,List<float> newItemWeight)
    {
        fishingData.NewIndex = 0;
        fishingData.NewItemID = newItemIDList[0];
        var sumWeight=newItemWeight.Sum();
        // Walks cumulative weights against one draw, e.g. weights [1, 3] sum to 4 and a draw of
        // 2.5 passes 1, then stops at 4 and picks index 1; since the draw is at least 0.001, a
        // zero weight never wins the strict test.
        var random = UnityEngine.Random.Range(0.001f, sumWeight);
        float sumWigh = 0;
        for (int i=0;i< newItemIDList.Count;i++)
        {
            sumWigh+= newItemWeight[i];
            if (random < sumWigh)
            {
                fishingData.NewIndex = i;
                fishingData.NewItemID = newItemIDList[fishingData.NewIndex];
                fishingData.fishItem = GContext.container.Resolve<Tables>().GetItemData(fishingData.NewItemID);
                return;
            }
        }
    }
    
    public int GetAddCollecting()
    {
        return addCollecting;
    }

    /// <summary>
    /// Returns the first count of the cash drop list for the stored TbDrop key, and only when items
    /// were found and a cash drop is set.
    /// </summary>
    public float ExtraCashDrop()
    {
        if (addCollecting > 0 && extraCashDrop > 0)
        {
            return GContext.container.Resolve<Tables>().TbDrop[extraCashDrop].DropList.DropCountList[0];
        }
        return 0;
    }
}
