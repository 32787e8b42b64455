/*
 * Grants, counts and displays player items that are described by rows of the configuration tables.
 * AddItemCount looks up an item row and routes on its Type and SubType to the data service that
 * owns that value, resolved from GContext.container. The drop helpers turn drop-table rows into
 * ItemData lists, rolling by probability or by weight where the row asks for it, and rewrite each
 * entry through ItemTransition. They then publish a show or stash event and pass the same list
 * back through AddItem, which calls AddItemCount once per entry, so package items can nest.
 * GetItemCount mirrors the grant routing to read balances. The only state kept here is the tables
 * reference; every player value lives in the resolved services.
 */
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using game;
using Script.RuntimeScript;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GameCore
{
    public class PlayerItemData
    {
        /// <summary>
        /// Every item, drop, map, event and IAP lookup in this class goes through these tables. No
        /// player values are cached on this object.
        /// </summary>
        private Tables _tables;

        /// <summary>
        /// Keeps the table set for later lookups. Nothing is resolved from the container here;
        /// services are resolved again on each call.
        /// </summary>
        public PlayerItemData(Tables tables)
        {
            _tables = tables;
        }
        
        /// <summary>
        /// Handles type-1 items. Each SubType routes to one service call, and the float count is
        /// cast to int, which drops any fraction, so 2.9 adds 2. Unlisted subtypes fall through the
        /// switch and change nothing.
        /// </summary>
        void AddCurrency(int subType, float count)
        {
            switch (subType)
            {
                case 1:
                {
                    // Energy has no add method in use here, so the current value is read and the
                    // sum is written back with SetEnergy.
                    GContext.container.Resolve<PlayerData>()
                        .SetEnergy(GContext.container.Resolve<PlayerData>().Energy + (int)count);
                    break;
                }
                case 2:
                {
                    // Gold is added as an unsigned 64-bit value, unlike the other currencies,
                    // which go through int.
                    GContext.container.Resolve<PlayerData>().AddGold((ulong)count);
                    break;
                }
                case 3:
                {
                    // Pearl follows the same read-then-set pattern as energy.
                    GContext.container.Resolve<PlayerData>()
                        .SetPearl(GContext.container.Resolve<PlayerData>().pearl + (int)count);
                    break;
                }
                case 4:
                {
                    GContext.container.Resolve<PlayerShopData>().AddTurntableCoupon((int)count);
                    break;
                }
                case 5:
                {
                    GContext.container.Resolve<PlayerData>().AddDiamond((int)count);
                    break;
                }
                case 6:
                {
                    GContext.container.Resolve<PlayerShopData>().AddAdticket((int)count);
                    break;
                }
                case 9:
                {
                    GContext.container.Resolve<PlayerShopData>().AddVoucher((int)count);
                    break;
                }
                // Subtypes 7 and 8 are accepted on purpose but grant nothing.
                case 7:
                case 8:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Handles type-2 items. The float count is truncated to int before each service call.
        /// Subtypes with no case here are ignored without any log.
        /// </summary>
        void AddTokens(int subType, float count, int id)
        {
            switch (subType)
            {
                case 1:
                {
                    GContext.container.Resolve<PlayerData>()
                        .SetLv(GContext.container.Resolve<PlayerData>().lv + (int)count);
                    break;
                }
                case 2:
                {
                    GContext.container.Resolve<PlayerData>().AddVIPScore((int)count);
                    break;
                }
                case 7:
                {
                    GContext.container.Resolve<PokerScoreData>().AddPokerScore((int)count);
                    break;
                }
                // Subtypes 5 and 11 both feed the same casino token counter, and GetItemCount
                // reads them back from the same getter.
                case 5:
                {
                    GContext.container.Resolve<SmallGameData>().AddCasinoToken((int)count);
                    break;
                }
                case 11:
                {
                    GContext.container.Resolve<SmallGameData>().AddCasinoToken((int)count);
                    break;
                }
                case 12:
                {
                    // 伙伴代币
                    GContext.container.Resolve<EventPartnerData>().AddPartnerTicket((int)count);
                    break;
                }
                // Subtypes 51 to 53 all land in FishingEventData; 53 goes through its nested
                // ThanksGivingPackData.
                case 51:
                {
                    GContext.container.Resolve<FishingEventData>().AddDuelTickets((int)count);
                    break;
                }
                case 52:
                {
                    GContext.container.Resolve<FishingEventData>().AddPVPToken((int)count);
                    break;
                }
                case 53:
                {
                    GContext.container.Resolve<FishingEventData>().ThanksGivingPackData.AddToken((int)count);
                    break;
                }
                case 14:
                {
                    GContext.container.Resolve<EventWashingDataManager>().AddToken((int)count);
                    break;
                }
                case 15:
                {
                    GContext.container.Resolve<EventPotionDataManager>().AddToken((int)count);
                    break;
                }
                case 16:
                {
                    // 弹珠台
                    GContext.container.Resolve<EventPinballDataManager>().AddToken((int)count);
                    break;
                }
            }
        }
        /// <summary>
        /// Handles type-10 items. AddItemCount passes item.RedirectID as id, so subtypes 1 and 2
        /// add to the target that RedirectID names. Subtypes 11 and 12 call the overloads without
        /// an id.
        /// </summary>
        void AddActivityTokens(int subType, float count, int id)
        {
            switch (subType)
            {
                case 1:
                    GContext.container.Resolve<FishingEventData>().AddCollectingTarget(id, (int)count);
                    break;
                case 2:
                    GContext.container.Resolve<FishingEventData>().AddRankTarget(id, (int)count);
                    break;
                // These overloads take only the amount, unlike cases 1 and 2 above, which also
                // pass the redirected id.
                case 11:
                    GContext.container.Resolve<FishingEventData>().AddCollectingTarget((int)count);
                    break;
                case 12:
                    GContext.container.Resolve<FishingEventData>().AddRankTarget((int)count);
                    break;
                case 13:
                    GContext.container.Resolve<DiggingGameManager>().AddDigCount((int)count);
                    break;
            }
        }
        /// <summary>
        /// Handles type-3 items and returns the ExchangeItemData from PlayerFishData for subtypes 1
        /// and 2 only. Every other subtype, including 4, returns null, and the caller copies that
        /// null onto the ItemData.
        /// </summary>
        ExchangeItemData AddRodItem(Item item, float count)
        {
            PlayerFishData playerFishData = GContext.container.Resolve<PlayerFishData>();
            ExchangeItemData exchangeItemData = null;
            switch (item.SubType)
            {
                case 1:
                    exchangeItemData = playerFishData.AddNewRod(item.RedirectID, (int)count);
                    break;
                case 2:
                    // Rod pieces are keyed by the item's own ID, while new rods, skins and gloves
                    // use RedirectID. The out total is not used here.
                    exchangeItemData = playerFishData.AddRodPiece(item.ID, (int)count, out var totalCount);
                    break;
                // Skin and glove unlocks ignore count, so granting 3 unlocks once.
                case 3:
                    playerFishData.UnlockSkin(item.RedirectID);
                    break;
                case 11:
                    playerFishData.UnlockGlove(item.RedirectID);
                    break;
                case 4:
                    break;
            }

            return exchangeItemData;
        }

        /// <summary>
        /// Central grant entry. An id missing from TbItem returns at once, without an analytics
        /// event. Otherwise it logs the change, routes on item.Type, and finally stores any
        /// exchange result on itemData. The drop-package types (5 and 9) call back into AddItem, so
        /// one call can grant a whole tree of items. stash is forwarded only to the helpers that
        /// accept it.
        /// </summary>
        public void AddItemCount(int id, float count, ItemData itemData = null, bool stash = false)
        {
            if (!_tables.TbItem.DataMap.ContainsKey(id))
            {
                return;
            }

            Item item = _tables.TbItem.DataMap[id];
            // The "get" event is built and disposed inside this using block before any value
            // changes, with the raw float count as change_num.
            using (var evt = GEvent.GameEvent("item_change"))
            {
                evt.AddContent("item_id", id)
                    .AddContent("state_info", "get")
                    .AddContent("change_num", count);
            }
            ExchangeItemData exchangeItemData = null;
            switch (item.Type)
            {
                // 货币
                case 1:
                {
                    AddCurrency(item.SubType, count);
                    break;
                }

                case 2:
                {
                    AddTokens(item.SubType, count, item.ID);
                    break;
                }

                case 3:
                {
                    exchangeItemData = AddRodItem(item, count);
                    break;
                }

                case 4:
                {
                    // Only subtype 3 grants anything for type 4. Here the count is rounded with
                    // Mathf.RoundToInt rather than truncated, so 2.6 adds 3, and halves go to the
                    // even number, so 2.5 adds 2.
                    if (item.SubType == 3)
                    {
                        exchangeItemData = GContext.container.Resolve<PlayerFishData>()
                            .AddTotalCard(item.RedirectID, Mathf.RoundToInt(count));
                    }

                    break;
                }

                // 掉落钓鱼牌包
                case 5:
                {
                    // Subtypes 1 and 2 are fish-card packs. RedirectID selects the pack row and id
                    // is kept so the shown result can name the item; other subtypes do nothing.
                    if (item.SubType == 1 || item.SubType == 2)
                    {
                        OnDropFishCard(item.SubType, item.RedirectID, id, (int)count, stash);
                    }
                    break;
                }

                // Type 6 feeds the fishing event: subtype 1 raises its score and subtype 2 adds
                // free counts. Other subtypes are ignored.
                case 6:
                {
                    if (item.SubType == 1)
                    {
                        GContext.container.Resolve<FishingEventData>().IncreaseScore((int)count);
                    }
                    else if (item.SubType == 2)
                    {
                        GContext.container.Resolve<FishingEventData>().AddFreecount((int)count);
                    }
                    break;
                }
                // Subtype 2 only flags the VIP unlock and ignores count. Subtype 3 passes count to
                // SetBPExp.
                case 7:
                {
                    switch (item.SubType)
                    {
                        case 2:
                            GContext.container.Resolve<BattlePassDataProvider>().SetVipUnlock();
                            break;
                        case 3:
                            GContext.container.Resolve<BattlePassDataProvider>().SetBPExp((int)count);
                            break;
                    }
                    break;
                }
                // Each subtype opens a different package flow on RedirectID. Package 4 gets no
                // stash flag because that flow never publishes a show or stash event.
                case 9:
                {
                    switch (item.SubType)
                    {
                        case 1:
                            OnGetDropPackage1(item.RedirectID, (int)count, stash);
                            break;
                        case 3:
                            OnGetDropPackage3(item.RedirectID, (int)count, stash);
                            break;
                        case 4:
                            OnGetDropPackage4(item.RedirectID, id, (int)count);
                            break;
                        case 6:
                            OnGetDropPackage6(item.RedirectID, (int)count, stash);
                            break;
                        case 2:
                            OnGetFishingBox(item.RedirectID, (int)count, stash);
                            break;
                    }
                    break;
                }
                // RedirectID, not the item's own ID, is what AddActivityTokens receives as its
                // target id.
                case 10:
                {
                    AddActivityTokens(item.SubType, count, item.RedirectID);
                    break;
                }
                // Only subtype 1 does anything: it adds the global buff named by RedirectID once,
                // whatever the count.
                case 11:
                {
                    switch (item.SubType)
                    {
                        case 1:
                        {
                            GContext.container.Resolve<BuffDataCenter>().AddGlobalBuff(item.RedirectID);
                            break;
                        }
                    }
                    break;
                }
                // Each event-owned counter is checked first. When the event model is absent, only
                // a log line is written and the grant is dropped.
                case 13:
                {
                    switch (item.SubType)
                    {
                        case 2:
                        {
                            var model = GContext.container.Resolve<EventShootingRangeData>();
                            if (model != null)
                                model.AddAmmo((int)count);
                            else
                                Debug.LogError("Trying to add ammo but event data is null. SUS");
                            break;
                        }
                        case 3:
                        {
                            if(EventBreakAct.DrillModel == null)
                                    Debug.Log("[EventBreak] Trying to add gass but event break data is null. SUS");
                                else
                                    EventBreakAct.DrillModel.AddTicket((int)count);
                            break;
                        }
                        case 12:
                        {
                            if(EventCanAct.Model == null)
                                Debug.Log("[EventCan] Trying to add gass but event can data is null. SUS");
                            else
                                EventCanAct.Model.AddTicket((int)count);
                            break;
                        }
                    }
                    break;
                }
            }
            
            
            // This runs for every type, so a passed ItemData gets null here unless the rod or card
            // branch returned a result.
            if (itemData != null)
                itemData.exchangeItemData = exchangeItemData;
        }

        /// <summary>
        /// Grants the package contents without publishing a show or stash event, so the player sees
        /// no reward popup from this path.
        /// </summary>
        void OnGetDropPackage4(int id, int itemId, int count)
        {
            var showList = GetItemDropPackageItemList(id, count);

            AddItem(showList);
        }

        /// <summary>
        /// Unlike packages 1, 3 and 4, id here is a drop id read directly from TbDrop, not a
        /// TbItemDropPackage row. The drop is rolled once and each count is then multiplied.
        /// </summary>
        void OnGetDropPackage6(int id, int count, bool stash)
        {
            // Passing -1 as mapId skips the fish-card remap in GetItemDataByDropIdAndType.
            var itemList = GetItemDataByDropIdAndType(id, -1);
            for (var i = 0; i < itemList.Count; i++)
            {
                itemList[i].count *= count;
            }
            if (stash)
            {
                GContext.Publish(new RewardStashService.EventStashItems { Items = itemList});
            }
            else
            {
                GContext.Publish(new ShowData(itemList));
            }
            
            AddItem(itemList);
        }
        

        /// <summary>
        /// Rolls the package's drops and publishes either a stash or a show event with the list. It
        /// then grants the same ItemData objects, so AddItemCount later writes exchangeItemData
        /// onto entries that were already published.
        /// </summary>
        void OnGetDropPackage1(int id, int count, bool stash)
        {
            List<ItemData> showList = GetItemDropPackageItemList(id, count);
            if (stash)
            {
                GContext.Publish(new RewardStashService.EventStashItems
                {
                    Items = showList
                });
            }
            else
            {
                GContext.Publish(new ShowData(showList));
            }

            // The stash flag is passed on, so any nested packages inside this one also stash
            // instead of showing.
            AddItem(showList, stash);
        }

        /// <summary>
        /// Same flow as package 1, except for how the nested grant is called.
        /// </summary>
        void OnGetDropPackage3(int id, int count, bool stash)
        {
            List<ItemData> showList = GetItemDropPackageItemList(id, count);
            if (stash)
                GContext.Publish(new RewardStashService.EventStashItems { Items = showList});
            else
                GContext.Publish(new ShowData(showList));
            
            // AddItem runs with its default stash of false, so nested packages inside this one
            // publish their own show events.
            AddItem(showList);
        }

        /// <summary>
        /// Adds count boxes to open (SetFishingBoxCount takes a change). The popup shows only when
        /// count is positive.
        /// </summary>
        void OnGetFishingBox(int itemID, int count, bool stash)
        {
            GContext.container.Resolve<FishingBoxData>().SetFishingBoxCount(itemID, count);
            if (count > 0)
            {
                if (stash)
                {
                    GContext.Publish(new RewardStashService.EventStashFishBoxs { rewardType = RewardType.FishBoxOpen}); 
                }
                else
                {
                    GContext.Publish(new ShowData(null, RewardType.FishBoxOpen, 1));
                }
                
            }
        }

        /// <summary>
        /// Opens count fish-card packs. Each pack yields one card per quality tier that has a
        /// positive count. Subtype 1 draws from the single map named by its TbFishCardDrop row;
        /// other subtypes draw each tier from the current map or from an earlier map, by weight.
        /// Every pack is granted as it is built. When all packs are built, the whole set is
        /// published once, then a "cost" event is logged.
        /// </summary>
        void OnDropFishCard(int subType, int id, int itemId, int count, bool stash)
        {
            List<DropFishCardData> dropFishCardList = new List<DropFishCardData>();
            PlayerFishData playerFishData = GContext.container.Resolve<PlayerFishData>();
            List<int> countByQuality;
            List<List<int>> fishList;
            MapData mapData;
            // One iteration per pack. The tier lists and the chosen maps are rolled again for each
            // pack.
            for (int i = 0; i < count; ++i)
            {
                List<ItemData> showList = new List<ItemData>();
                // Subtype 2 goes through TbGeneralCardWeight; subtype 1 uses the fixed map in the
                // else branch.
                if (subType != 1)
                {
                    GeneralCardWeight generalCardWeight = _tables.TbGeneralCardWeight.GetOrDefault(id);
                    if (generalCardWeight == null)
                    {
                        // A missing weight row returns from the whole method, not just this pack,
                        // so nothing is published or logged.
                        return;
                    }
                    countByQuality = generalCardWeight.CountByQuality;
                    fishList = new List<List<int>>();
                    int currentMapID = GContext.container.Resolve<PlayerData>().currentMapId;
                    MapData currentMapData = _tables.TbMapData.GetOrDefault(currentMapID);
                    int playerLv = GContext.container.Resolve<PlayerData>().lv;
                    var lastMapData = _tables.TbMapData.GetOrDefault(GContext.container.Resolve<PlayerData>().lastMapId);
                    List<MapData> mapWeightDatas = new List<MapData>();
                    List<MapData> mapDatas = _tables.TbMapData.DataList;
                    // Weight[0] is the share for the current map, measured against the total of
                    // all weights.
                    var sum = generalCardWeight.Weight.Sum();
                    // Collects the candidate maps in table order up to and including the player's
                    // last map, leaving out the current one. Maps after the last map in table
                    // order never qualify.
                    for (int j = 0; j < mapDatas.Count; ++j)
                    {
                        if (mapDatas[j].ID != currentMapID)
                            mapWeightDatas.Add(mapDatas[j]);
                        if (mapDatas[j].ID == lastMapData.ID)
                            break;
                    }
                    for (int j = 0; j < countByQuality.Count; ++j)
                    {
                        // Chosen separately for each tier. For example, with weights 70 and 30, a
                        // roll below 70 keeps the current map. When no other map qualifies, the
                        // current map is used whatever the roll.
                        if (Random.Range(0, sum) < generalCardWeight.Weight[0] || mapWeightDatas.Count == 0)
                            mapData = currentMapData;
                        else
                            mapData = mapWeightDatas[Random.Range(0, mapWeightDatas.Count)];

                        // Takes tier j's card list from the chosen map, so different tiers of one
                        // pack can come from different maps.
                        fishList.Add(mapData.FishCardList[j]);
                    }
                }
                else
                {
                    // A missing drop row also returns from the whole method.
                    FishCardDrop fishCardDrop = _tables.TbFishCardDrop.GetOrDefault(id);
                    if (fishCardDrop == null)
                    {
                        return;
                    }
                    mapData = _tables.TbMapData.GetOrDefault(fishCardDrop.MapID);
                    countByQuality = fishCardDrop.CountByQuality;
                    fishList = mapData.FishCardList;
                }

                // For each tier with a positive count, one card id is picked uniformly from that
                // tier's list, and all of the tier's copies go to that one card. curCount records
                // the proficiency before the grant.
                for (int j = 0; j < fishList.Count; ++j)
                {
                    if (countByQuality[j] > 0)
                    {
                        var cardId = fishList[j][Random.Range(0, fishList[j].Count)];
                        int proficiency = playerFishData.GetCardDataProficiency(cardId);
                        showList.Add(new ItemData
                        {
                            id = cardId,
                            curCount = proficiency, 
                            count = countByQuality[j]
                        });
                    }
                }

                // A pack whose tiers all have zero counts adds nothing and is left out of the
                // published list.
                if (showList.Count > 0)
                {
                    DropFishCardData itemData = new DropFishCardData();
                    itemData.FishCardItemList = showList;
                    itemData.ItemID = itemId;
                    dropFishCardList.Add(itemData);   
                    AddItem(showList);
                }
            }

            // Nothing is published when every pack came out empty.
            if (dropFishCardList.Count > 0)
            {
                if (stash)
                {
                    GContext.Publish(new RewardStashService.EventStashFishCards
                    {
                        dropFishCardDatas = dropFishCardList
                    });
                }
                else
                {
                    GContext.Publish(new ShowData(dropFishCardList));
                }
            }
            // Logs the pack as spent using its redirect id and the number of packs. AddItemCount
            // has already logged the matching "get" under the item id.
            using (var evt = GEvent.GameEvent("item_change"))
            {
                evt.AddContent("item_id", id)
                            .AddContent("state_info", "cost")
                            .AddContent("change_num", count);
            }
        }

        /// <summary>
        /// Rolls every drop listed on the TbItemDropPackage row once, concatenates the results, and
        /// then multiplies each count. For example, a probability drop of 10 coins with count 3
        /// yields either nothing or 30, never 10 or 20.
        /// </summary>
        List<ItemData> GetItemDropPackageItemList(int id, int count)
        {
            List<int> dropIdList = _tables.TbItemDropPackage[id].DropList;
            List<ItemData> showList = new List<ItemData>();
            foreach (var dropId in dropIdList)
            {
                showList.AddRange(GetItemDataByDropIdAndType(dropId));
            }

            // Scales in place, on lists freshly built by GetItemDataByDropIdAndType.
            for (var i = 0; i < showList.Count; i++)
            {
                showList[i].count *= count;
            }

            return showList;
        }
        
        /// <summary>
        /// Rolls each drop id, optionally merges the results, publishes a show or stash event when
        /// isShow is set, grants the list and returns it. It returns null, granting nothing, when
        /// the input is null or empty or when every drop came back null or empty.
        /// </summary>
        public List<ItemData> AddItemByDropList(List<int> dropIDList, bool isShow = true, int scope = 0, RewardType rewardType = RewardType.Normal, bool stash = false)
        {
            if (dropIDList == null || dropIDList.Count == 0)
                return null;

            List<ItemData> itemDataList = new List<ItemData>();
            foreach (var dropID in dropIDList)
            {
                var items = GetItemDataByDropIdAndType(dropID);
                if(items != null && items.Count > 0)
                    itemDataList.AddRange(items);
            }

            // Every drop rolled empty or missing, so nothing is shown or granted.
            if (itemDataList.Count == 0)
                return null;
            
            // With scope 0, entries with the same id are summed into fresh ItemData objects. For
            // example, coins 100, coins 50 and gems 2 become coins 150 and gems 2. Any other scope
            // keeps each rolled entry separate.
            if (scope == 0)
            {
                // 将物品合并
                List<ItemData> combineItemData = new List<ItemData>();
                Dictionary<int, float> combineDict = new Dictionary<int, float>();
                for (int i = 0; i < itemDataList.Count; i++)
                {
                    var item = itemDataList[i];
                    if (combineDict.ContainsKey(item.id))
                        combineDict[item.id] += item.count;
                    else
                        combineDict[item.id] = item.count;
                }

                foreach (var itemData in combineDict)
                {
                    var itemData1 = new ItemData { id = itemData.Key, count = itemData.Value };
                    // curCount is read again here, before the grant below, so the popup can show
                    // the holding prior to the reward.
                    itemData1.curCount = (int)GetItemCount(itemData1.id);
                    combineItemData.Add(itemData1);
                }

                // 重新赋值
                itemDataList = combineItemData;
            }

            // Publishing happens before AddItem, so the curCount values still describe the balance
            // before the reward.
            if (isShow)
            {
                if (stash)
                {
                    GContext.Publish(new RewardStashService.EventStashItems { Items = itemDataList });
                }
                else
                {
                    GContext.Publish(new ShowData(itemDataList, rewardType));
                }
            }

            // stash is forwarded so nested packages follow the same stash choice as this list.
            AddItem(itemDataList, stash);
            return itemDataList;
        }

        /// <summary>
        /// Previews the combined result of several drops without granting anything. Each call rolls
        /// again, so two calls on probability or weight drops can differ. Null input, empty input
        /// or an empty result gives null.
        /// </summary>
        public List<ItemData> GetItemDataByDropList(List<int> dropIDList)
        {
            if (dropIDList == null || dropIDList.Count == 0)
                return null;
            List<ItemData> itemDataList = new List<ItemData>();
            foreach (var itemDatas in from t in dropIDList select GetItemDataByDropIdAndType(t) into itemDatas where itemDatas != null && itemDatas.Count > 0 select itemDatas)
            {
                itemDataList.AddRange(itemDatas);
            }

            if (itemDataList.Count == 0)
                return null;
            
            // 将物品合并
            Dictionary<int, float> combineDict = new Dictionary<int, float>();
            foreach (var item in itemDataList)
            {
                if (combineDict.ContainsKey(item.id))
                    combineDict[item.id] += item.count;
                else
                    combineDict[item.id] = item.count;
            }
            
            // The merged entries carry only id and count; curCount and other fields from the
            // rolled entries are not copied.
            return combineDict.Select(item => new ItemData {id = item.Key, count = item.Value}).ToList();
        }

        /// <summary>
        /// Rolls a single drop without merging and returns null for an unknown drop id. An empty
        /// roll still publishes the show or stash event with an empty list when isShow is set.
        /// </summary>
        public List<ItemData> AddItemByDrop(int dropID, bool isShow = true, RewardType rewardType = RewardType.Normal, bool stash = false)
        {
            var items = GetItemDataByDropIdAndType(dropID);
            if (items != null)
            {
                if (isShow)
                {
                    if (stash)
                    {
                        GContext.Publish(new RewardStashService.EventStashItems { Items = items });
                    }
                    else
                    {
                        GContext.Publish(new ShowData(items, rewardType));
                    }
                }

                AddItem(items, stash);
            }

            return items;
        }

        /// <summary>
        /// Grants entries in list order, passing each ItemData so AddItemCount can attach the
        /// exchange result to it.
        /// </summary>
        public void AddItem(List<ItemData> itemDataList, bool stash = false)
        {
            foreach (ItemData itemData in itemDataList)
            {
                AddItemCount(itemData.id, itemData.count, itemData, stash);
            }
        }

        /// <summary>
        /// Single-entry form with the same exchange-result write-back.
        /// </summary>
        public void AddItem(ItemData itemData, bool stash = false)
        {
            AddItemCount(itemData.id, itemData.count, itemData, stash);
        }

        /// <summary>
        /// Looks up the item row by id and uses the table-driven overload with its default of 0.
        /// </summary>
        public double GetItemCount(int itemID)
        {
            Item item = _tables.TbItem.GetOrDefault(itemID);
            return GetItemCount(item);
        }

        /// <summary>
        /// Reads the current holding for an item, mirroring the grant routing. Any Type and SubType
        /// pair without a reading falls through to defaultCount, which lets ShowItemTips pass -1
        /// and tell "no counter" apart from zero. Types 5 and 9 instead return 0 when they have no
        /// counter.
        /// </summary>
        public double GetItemCount(Item item, float defaultCount = 0.0f)
        {
            switch (item.Type)
            {
                case 1:
                {
                    switch (item.SubType)
                    {
                        case 1:
                            return GContext.container.Resolve<PlayerData>().Energy;
                        case 2:
                            return GContext.container.Resolve<PlayerData>().gold;
                        case 3:
                            return GContext.container.Resolve<PlayerData>().pearl;
                        case 4:
                            return GContext.container.Resolve<PlayerShopData>().TurntableCoupon;
                        case 5:
                            return GContext.container.Resolve<PlayerData>().diamond;
                        case 6:
                            // Type-1 subtype 9 has no reading here and ends at defaultCount.
                            return GContext.container.Resolve<PlayerShopData>().GetAdticketCount();
                    }
                }
                    break;
                case 2:
                {
                    switch (item.SubType)
                    {
                        case 1:
                            return GContext.container.Resolve<PlayerData>().lv;
                        case 2:
                            return GContext.container.Resolve<PlayerData>().vipScore;
                        // These subtypes are listed but have no counter, so they also end at
                        // defaultCount.
                        case 3:
                        case 4:
                        case 13:
                            break;
                        case 5:
                        case 11:
                            return GContext.container.Resolve<SmallGameData>().GetCasinoToken();
                        case 12:
                            return GContext.container.Resolve<EventPartnerData>().TicketCount;
                        case 51:
                            return GContext.container.Resolve<FishingEventData>().GetDuelTickets();
                        case 52:
                            return GContext.container.Resolve<FishingEventData>().PVPToken;
                        case 53:
                            return GContext.container.Resolve<FishingEventData>().ThanksGivingPackData.TokenProgress;
                        case 14:
                            return GContext.container.Resolve<EventWashingDataManager>().GetToken();
                        case 15:
                            return GContext.container.Resolve<EventPotionDataManager>().GetToken();
                        case 16:
                            return GContext.container.Resolve<EventPinballDataManager>().GetToken();
                    }
                }
                    break;
                case 3:
                    switch (item.SubType)
                    {
                        // Subtype 1 reads rod pieces by RedirectID and subtype 2 by the item's own
                        // ID, matching the keys the grant side uses.
                        case 1:
                            return GContext.container.Resolve<PlayerFishData>().GetRodPiece(item.RedirectID);
                        case 2:
                            return GContext.container.Resolve<PlayerFishData>().GetRodPiece(item.ID);
                    }

                    break;

                case 4:
                    switch (item.SubType)
                    {
                        case 2:
                            return GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(item.RedirectID);
                    }

                    break;
                // Card packs are never held, so they report 0 rather than defaultCount.
                case 5:
                    return 0.0;
                case 6:
                    FishingEventData eventData = GContext.container.Resolve<FishingEventData>();
                    if (item.SubType == 1)
                    {
                        // Reports the count for the wheel's current level; other type-6 subtypes
                        // end at defaultCount.
                        return eventData.GetWheelLevelCount(eventData.wheelLevel.Level);
                    }

                    break;
                case 7:
                    var battlePassData = GContext.container.Resolve<BattlePassDataProvider>();
                    if (item.SubType == 3)
                    {
                        return battlePassData.Data.BattlePassRecord.Exp;
                    }
                    break;
                // Only fishing boxes (subtype 2) keep a count. Other type-9 packages report 0.
                case 9:
                    if (item.SubType == 2)
                    {
                        return GContext.container.Resolve<FishingBoxData>().GetFishingBoxCount(item.RedirectID);
                    }

                    return 0.0;
                case 10:
                    switch (item.SubType)
                    {
                        case 1:
                        case 11:
                                return GContext.container.Resolve<FishingEventData>().GetAllCollectingTarget();
                        case 2:
                        case 12:
                            return GContext.container.Resolve<FishingEventData>().GetAllRankTarget();
                        case 13:
                            return GContext.container.Resolve<DiggingGameManager>().DataModel.GetDigCount();
                    }

                    break;

                // Each event counter returns defaultCount while its model is absent, matching the
                // null checks on the grant side.
                case 13:
                    switch (item.SubType)
                    {
                        case 2:
                        {
                            // Resolve gives null when the event is not running, as on the grant path.
                            return GContext.container.Resolve<EventShootingRangeData>()?.AmmoCount ?? defaultCount;
                        }
                        case 3:
                        {
                            if(EventBreakAct.DrillModel == null)
                                return defaultCount;
                            else
                                return EventBreakAct.DrillModel.TicketCount;
                        }
                        // EventBreak gem collected
                        case 6:
                        {
                            if (EventBreakAct.DrillModel == null)
                                return defaultCount;
                            return EventBreakAct.DrillModel.TaskInfoList[0].CurrentGemProgress;
                        }
                        // The gem subtypes map to TaskInfoList entries in reverse order: subtype 6
                        // reads index 0, 5 reads index 1 and 4 reads index 2.
                        case 5:
                        {
                            if (EventBreakAct.DrillModel == null)
                                return defaultCount;
                            return EventBreakAct.DrillModel.TaskInfoList[1].CurrentGemProgress;
                           
                        }
                        case 4:
                        {
                            if (EventBreakAct.DrillModel == null)
                                return defaultCount;
                            return EventBreakAct.DrillModel.TaskInfoList[2].CurrentGemProgress;
                        }
                    }

                    break;
            }

            return defaultCount;
        }

        // 将物品中的兑换卷转化为对应的事件道具
        public void ItemTransition(ItemData itemData)
        {
            // Rewrites an ItemData in place. Three fixed ids are converted into the item of the
            // matching event-table type 4, 5 or 7, and item 1002 is then scaled by the coin
            // multiplier.
            FishingEvent evt;
            // Each branch resolves the event table of that type; the converters accept null and
            // fall back.
            if (itemData.id == 2005)
            {
                evt = GContext.container.Resolve<FishingEventData>().GetEventTable(4);
                Item4ToEventItem(evt, itemData);
            }
            else if (itemData.id == 2050)
            {
                evt = GContext.container.Resolve<FishingEventData>().GetEventTable(5);
                Item5ToEventItem(evt, itemData);
            }
            else if (itemData.id == 70000)
            {
                evt = GContext.container.Resolve<FishingEventData>().GetEventTable(7);
                Item7ToEventItem(evt, itemData);
            }

            // This check runs after any conversion above, so it tests the id as it stands now.
            // GetExtraCoinMag returns an int, so the count becomes whole.
            if (itemData.id == 1002)
            {
                itemData.count = GetExtraCoinMag(itemData.count);
            }
        }

        /// <summary>
        /// Divides the count by the exchange rate, rounds, raises the result to at least 1, and
        /// swaps in the target id. For example, 250 at a rate of 100 gives 2.5, which Mathf.Round
        /// takes to 2, while 40 gives 0.4, then 0, then 1.
        /// </summary>
        private void ItemTransition(ItemData itemData, int ExchangeRate, int ItemId)
        {
            itemData.count = Mathf.Round(itemData.count / ExchangeRate);
            // A result that rounds to 0 or below becomes 1, so a converted entry is never empty.
            if (itemData.count < 0.5f)
            {
                itemData.count = 1;
            }

            itemData.id = ItemId;
        }

        

        // 将4类型事件翻糖wen对应的物品
        void Item4ToEventItem(FishingEvent fishingEvent, ItemData itemData)
        {
            // Looks for a cycle row matching the live event's type, subtype and redirect id. It
            // falls back to the first table row when the event is absent, is not type 4, or has no
            // matching row.
            FishingEventCycleItem temp;
            if (fishingEvent != null && fishingEvent.Type == 4)
            {
                temp = _tables.TbFishingEventCycleItem.DataList.Find(x =>
                {
                    return x.Type == fishingEvent.Type && x.SubType == fishingEvent.SubType &&
                           x.RedirectID == fishingEvent.RedirectID;
                });
                if (temp != null)
                {
                    ItemTransition(itemData, temp.ExchangeRate, temp.ItemId);
                    return;
                }
            }

            // In the fallback, the converted amount is multiplied by 1000. For example, 250 at a
            // rate of 100 becomes 2, then 2000.
            temp = _tables.TbFishingEventCycleItem.DataList[0];
            if (temp != null)
            {
                ItemTransition(itemData, temp.ExchangeRate, temp.ItemId);
                //数量扩大1000倍
                itemData.count *= 1000;
            }
        }

        // 将5类型事件翻糖wen对应的物品
        void Item5ToEventItem(FishingEvent fishingEvent, ItemData itemData)
        {
            // Same pattern as type 4, but the match uses only type and subtype; redirect id is not
            // compared.
            PvpEventCycleItem temp;
            if (fishingEvent != null && fishingEvent.Type == 5)
            {
                temp = _tables.TbPvpEventCycleItem.DataList.Find(x =>
                {
                    return x.Type == fishingEvent.Type && x.SubType == fishingEvent.SubType;
                });
                if (temp != null)
                {
                    ItemTransition(itemData, temp.ExchangeRate, temp.ItemId);
                    return;
                }
            }

            // The fallback uses the first PVP cycle row, and its count is also multiplied by 1000.
            temp = _tables.TbPvpEventCycleItem.DataList[0];
            if (temp != null)
            {
                ItemTransition(itemData, temp.ExchangeRate, temp.ItemId);
                itemData.count *= 1000;
            }
        }

        void Item7ToEventItem(FishingEvent fishingEvent, ItemData itemData)
        {
            // Same pattern again, but the row is fetched by RedirectID as a key instead of
            // searched.
            FishingEventCycleItem2 temp;
            if (fishingEvent != null && fishingEvent.Type == 7)
            {
                // A missing key returns null here and sends control to the fallback below.
                temp = _tables.TbFishingEventCycleItem2.GetOrDefault(fishingEvent.RedirectID);
                if (temp != null)
                {
                    ItemTransition(itemData, temp.ExchangeRate, temp.ItemId);
                    return;
                }
            }

            // The first row of the second cycle table is used, with the same 1000-times
            // multiplier.
            temp = _tables.TbFishingEventCycleItem2.DataList[0];
            if (temp != null)
            {
                ItemTransition(itemData, temp.ExchangeRate, temp.ItemId);
                itemData.count *= 1000;
            }
        }

        /// <summary>
        /// Returns only the entry at index of a drop, ignoring the drop's type and probabilities,
        /// with curCount and ItemTransition applied. Null comes back for an unknown drop or an
        /// index past the usable length.
        /// </summary>
        public ItemData GetItemDataOne(int dropId, int index = 0)
        {
            DropPackageList dropPackageList = _tables.TbDrop.GetOrDefault(dropId)?.DropList;
            if (dropPackageList == null)
            {
                return null;
            }

            int dropIDCount = dropPackageList.DropIDList.Count;
            int dropCountCount = dropPackageList.DropCountList.Count;
            // When the lists differ in length, only the shorter one's length is used, and an error
            // is logged.
            if (dropIDCount != dropCountCount)
            {
                if (dropIDCount > dropCountCount)
                {
                    dropIDCount = dropCountCount;
                }

                Debug.LogError(string.Format("[PlayerItemData]GetItemDataByDropIdAndType: DropPackageList count not equal [DropId]=={0}", dropId));
            }
            
            if (index >= dropIDCount)
                return null;
            
            ItemData itemData = new ItemData
            {
                id = dropPackageList.DropIDList[index],
                count = dropPackageList.DropCountList[index]
            };

            // curCount is read for the id as listed, before ItemTransition may change the id or
            // count.
            itemData.curCount = (int)GetItemCount(itemData.id);
            ItemTransition(itemData);
            return itemData;
        }

        /// <summary>
        /// Returns every entry of a drop in list order, with no probability or weight roll. When
        /// mapId is positive, type-5 subtype-4 items are swapped for that map's fish-card item.
        /// Null is returned only for an unknown drop.
        /// </summary>
        public List<ItemData> GetItemDataByDropId(int dropId, int mapId = -1)
        {
            DropPackageList dropPackageList = _tables.TbDrop.GetOrDefault(dropId)?.DropList;
            if (dropPackageList == null)
            {
                return null;
            }

            List<ItemData> itemDataList = new List<ItemData>();
            int dropIDCount = dropPackageList.DropIDList.Count;
            int dropCountCount = dropPackageList.DropCountList.Count;
            if (dropIDCount != dropCountCount)
            {
                if (dropIDCount > dropCountCount)
                {
                    dropIDCount = dropCountCount;
                }

                Debug.LogError(string.Format("[PlayerItemData]GetItemDataByDropId: DropPackageList count not equal [DropId]=={0}", dropId));
            }
            
            for (int i = 0; i < dropIDCount; ++i)
            {
                int itemId = dropPackageList.DropIDList[i];
                // A mapId of -1 or 0 skips the remap.
                if (mapId > 0)
                {
                    Item item = _tables.TbItem.GetOrDefault(itemId);
                    if (item.Type == 5 && item.SubType == 4)
                    {
                        // RedirectID is one-based here; GetFishCardItemIdByRedirectIDAndMapId
                        // takes a zero-based index, so RedirectID 1 picks the map's first entry.
                        itemId = GetFishCardItemIdByRedirectIDAndMapId(item.RedirectID - 1, mapId);
                    }
                }

                ItemData itemData = new ItemData
                {
                    id = itemId,
                    count = dropPackageList.DropCountList[i]
                };

                // Unlike GetItemDataByDropIdAndType, curCount here is read after the map remap,
                // for the remapped id.
                itemData.curCount = (int)GetItemCount(itemData.id);
                ItemTransition(itemData);
                itemDataList.Add(itemData);
            }

            return itemDataList;
        }

        /// <summary>
        /// Multiplies by both benefit rates and rounds to an int. For example, rates of 0.2 and 0.1
        /// give 1.2 × 1.1 = 1.32, so 1000 becomes 1320.
        /// </summary>
        public int GetExtraCoinMag(float number)
        {
            var playerData = GContext.container.Resolve<PlayerData>();
            float rate = (1f + playerData.benefitsCashMag) * (1f + playerData.benefitsCashMagLimited);
            return Mathf.RoundToInt(number * rate);
        }
        /// <summary>
        /// The same combined factor, unrounded, for callers that apply it themselves.
        /// </summary>
        public float ExtraCoinMag()
        {
            var playerData = GContext.container.Resolve<PlayerData>();
            return (1f + playerData.benefitsCashMag) * (1f + playerData.benefitsCashMagLimited);
        }
        /// <summary>
        /// Rolls one drop according to its type and returns the resulting entries, or null for an
        /// unknown drop id. Probability drops roll each entry; weight drops pick at most one entry;
        /// any other type returns all entries. Every result then gets curCount, an optional
        /// fish-card map remap and ItemTransition.
        /// </summary>
        public List<ItemData> GetItemDataByDropIdAndType(int dropId, int mapId = -1)
        {
            List<ItemData> itemDataList = new List<ItemData>();
            Drop dropData = _tables.TbDrop.GetOrDefault(dropId);
            if (dropData == null)
            {
                return null;
            }

            DropPackageList dropPackageList = dropData.DropList;
            int dropIDCount = dropPackageList.DropIDList.Count;
            int dropCountCount = dropPackageList.DropCountList.Count;
            int dropProbCount = dropPackageList.DropProbList.Count;
            // When the three lists differ in length, an error is logged and only the shortest
            // length is used.
            if (dropIDCount != dropCountCount || dropCountCount != dropProbCount)
            {
                Debug.LogError(string.Format("[PlayerItemData] DropPackageList count not equal [DropId]=={0} DropIDList=={1} DropCountList=={2} DropProbList=={3}", dropId, dropIDCount, dropCountCount, dropProbCount));
                if (dropCountCount < dropIDCount)
                {
                    dropIDCount = dropCountCount;
                }

                if (dropProbCount < dropIDCount)
                {
                    dropIDCount = dropProbCount;
                }
            }

            // Entries that pass their roll are merged by id, so two passing rows of the same item
            // yield one entry with the summed count.
            if (dropData.Type == DropType.Probability)
            {
                Dictionary<int, float> dict = new Dictionary<int, float>();
                for (int i = 0; i < dropIDCount; ++i)
                {
                    // Rolls each entry independently. The probability is a fraction scaled to a
                    // whole percent and rounded up; Random.Range(0, 100) on ints returns 0..99.
                    // Example: a prob of 0.25 gives 25, which passes on rolls 0..24, so 25 of 100
                    // rolls. A prob of 0 never passes.
                    if (Mathf.Ceil(dropPackageList.DropProbList[i] * 100f) > Random.Range(0, 100))
                    {
                        if (dict.ContainsKey(dropPackageList.DropIDList[i]))
                        {
                            dict[dropPackageList.DropIDList[i]] += dropPackageList.DropCountList[i];
                        }
                        else
                        {
                            dict.Add(dropPackageList.DropIDList[i], dropPackageList.DropCountList[i]);
                        }
                    }
                }

                foreach (var item in dict)
                {
                    itemDataList.Add(new ItemData
                    {
                        id = item.Key,
                        count = item.Value
                    });
                }
            }
            else if (dropData.Type == DropType.Weight)
            {
                float sumValue = dropPackageList.DropProbList.Sum();
                //掉落表提供随机权重
                var weight = UnityEngine.Random.Range(0.0f, sumValue);
                float start = 0.0f;
                // Walks the cumulative weights and takes the first entry whose running total
                // reaches the roll. For example, weights 50, 30 and 20 with a roll of 65 pass
                // entry 0 (total 50) and pick entry 1 (total 80). A roll within 0.00001 of the
                // full sum, or weights that are all zero, picks nothing and leaves the list empty.
                for (int i = 0; i < dropIDCount; ++i)
                {
                    start += dropPackageList.DropProbList[i];
                    //浮点计算存在精度问题，但数值是百分自配比数字，精度误差控制在0.1都没问题
                    if (weight <= start - 0.00001f)
                    {
                        itemDataList.Add(new ItemData
                        {
                            id = dropPackageList.DropIDList[i],
                            count = dropPackageList.DropCountList[i]
                        });
                        break;
                    }
                }
            }
            else
            {
                // Fixed drops grant every entry with its listed count.
                for (int i = 0; i < dropIDCount; ++i)
                {
                    itemDataList.Add(new ItemData
                    {
                        id = dropPackageList.DropIDList[i],
                        count = dropPackageList.DropCountList[i]
                    });
                }
            }

            // The post-processing runs in place on the rolled entries, in this order: count,
            // remap, transition.
            for (int i = 0; i < itemDataList.Count; ++i)
            {
                // curCount is read before the remap and before ItemTransition, so it refers to the
                // id as listed in the drop.
                itemDataList[i].curCount = (int)GetItemCount(itemDataList[i].id);
                if (mapId > 0)
                {
                    Item item = _tables.TbItem.GetOrDefault(itemDataList[i].id);
                    if (item.Type == 5 && item.SubType == 4)
                    {
                        itemDataList[i].id = GetFishCardItemIdByRedirectIDAndMapId(item.RedirectID - 1, mapId);
                    }
                }
                // Applied last, so any event conversion and the coin multiplier act on the
                // remapped id.
                ItemTransition(itemDataList[i]);
            }

            return itemDataList;
        }

        /// <summary>
        /// Opens the matching info popup for an item: a benefit panel, a global-buff panel, or the
        /// generic tips anchored at trans. The method is async void, so callers cannot await it or
        /// catch its failures.
        /// </summary>
        public async void ShowItemTips(int id, Transform trans, float count = -1.0f)
        {
            Item item = _tables.TbItem.GetOrDefault(id);
            
            // count is used only by this benefit panel, rounded to an int; the other branches
            // ignore it.
            if (item.Type == (int)ItemType.PlayerGradeBenefit)
            {
                var benefitsInfoPanel = 
                    (await UIManager.Instance.ShowUI(UITypes.PlayerGradeBenefitInfoPopupPanel)).GetComponent<PlayerGradeBenefitInfoPopupPanel>();
                benefitsInfoPanel.Init(item, Mathf.RoundToInt(count));
            }
            else if (item.Type == (int)ItemType.FishingBuff && item.SubType == (byte)FishingBuffType.GlobalBuff)
            {
                FishBuff buff = _tables.TbFishBuff.GetOrDefault(item.RedirectID);
                
                var globalBuffInfoPanel = 
                    (await UIManager.Instance.ShowUI(UITypes.FishingBuffInfoPopupPanel)).GetComponent<FishingBuffInfoPopupPanel>();
                globalBuffInfoPanel.InitPanel(buff);
            }
            else
            {
                // -1 is passed as the default so items without any counter are told apart from a
                // holding of 0.
                double curCount = GetItemCount(item, -1.0f);
                // A counter reading of -1 means no counter exists, and no tips are shown for that
                // item.
                if (curCount > -0.5)
                {
                    item_tips tips = await item_tips.Show();
                    if (tips == null)
                    {
                        return;
                    }

                    tips.Init(trans.gameObject.GetInstanceID(), trans.position, item, curCount);
                }
            }
        }
        
        /// <summary>
        /// Builds display count strings for a package, scaling entries for item 1002 by the coin
        /// multiplier and leaving the table's own list untouched. A single number or an "A-B" range
        /// is supported; a value that fails to parse is left as written.
        /// </summary>
        public List<string> ShowItemDropPackage(ItemDropPackage itemDropPackage)
        {
            List<int> itemList = itemDropPackage.ItemDisplay;
            // Copies CountDisplay so the rewritten strings never go back into the table row.
            List<string> countList = new List<string>(itemDropPackage.CountDisplay);
            for (int i = 0; i < itemList.Count; ++i)
            {
                if (itemList[i] == 1002)
                {
                    var countSplit = countList[i].Split('-');
                    // Any split other than two parts uses only the first part. For example,
                    // "1-2-3" is shown as the scaled 1.
                    if (countSplit.Length != 2)
                    {
                        if (float.TryParse(countSplit[0], out var count0))
                        {
                            count0 = GetExtraCoinMag(count0);
                            countList[i] = ConvertTools.GetNumberString((int)count0);
                        }
                    }
                    else
                    {
                        // Both ends are scaled separately. For example, "100-200" at a factor of
                        // 1.5 becomes 150 and 300, formatted by GetNumberString.
                        if (float.TryParse(countSplit[0], out var count1) && float.TryParse(countSplit[1], out var count2))
                        {
                            count1 = GetExtraCoinMag(count1);
                            count2 = GetExtraCoinMag(count2);
                            countList[i] =  ConvertTools.GetNumberString((int)count1) + "-" + ConvertTools.GetNumberString((int)count2);
                        }
                    }
                }
            }
            return countList;
        }

        /// <summary>
        /// index is zero-based into the map's fish-card item list; callers convert from one-based
        /// redirect ids.
        /// </summary>
        public int GetFishCardItemIdByRedirectIDAndMapId(int index, int mapID)
        {
            return _tables.TbMapData.GetOrDefault(mapID).FishCardItemList[index];
        }

        /// <summary>
        /// Converts the item's one-based RedirectID to the zero-based index before the map lookup.
        /// </summary>
        public int GetFishCardItemIdByItemIDAndMapId(int itemID, int mapID)
        {
            Item item = _tables.TbItem.GetOrDefault(itemID);
            return GetFishCardItemIdByRedirectIDAndMapId(item.RedirectID - 1, mapID);
        }

        /// <summary>
        /// Looks up an IAP row and takes the display price from the SKUDetailDataEvent object after
        /// publishing it. An unknown id logs an error, returns an empty price and leaves
        /// iapItemList at its default.
        /// </summary>
        public void ResolveIapId(in int iapId, out IAPItemList iapItemList, out string price)
        {
            if (!_tables.TbIAPItemList.DataMap.TryGetValue(iapId, out iapItemList))
            {
                Debug.LogError($"IapId {iapId} not found in iap list.");
                price = "";
                return;
            }
            // price is read from this same event object once Publish returns, so it holds whatever
            // subscribers set on it.
            SKUDetailDataEvent modelData = new SKUDetailDataEvent(iapItemList);
            GContext.Publish(modelData);
            price = modelData.price;
        }
        
        /// <summary>
        /// Same lookup as the string overload, but writes the price straight into the given text
        /// field, blanking it for an unknown id.
        /// </summary>
        public void ResolveIapId(in int iapId, out IAPItemList iapItemList, TMP_Text textPrice)
        {
            if (!_tables.TbIAPItemList.DataMap.TryGetValue(iapId, out iapItemList))
            {
                Debug.LogError($"IapId {iapId} not found in iap list.");
                textPrice.text = "";
                return;
            }
            
            // As above, the text gets whatever price the event holds once Publish returns.
            SKUDetailDataEvent modelData = new SKUDetailDataEvent(iapItemList);
            GContext.Publish(modelData);
            textPrice.text = modelData.price;
        }
    }
}
