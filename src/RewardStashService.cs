/*
 * Collects rewards that arrive as events during play and later publishes them for display in one
 * go. The constructor subscribes handlers for six event types. Item, drop and drop-list events all
 * funnel into StashItem, which filters by the item table, while fish-card and box-open events fill
 * their own state. Reset creates the lists and clears the box flag, so it has to run before stash
 * events arrive and between sessions; Show then publishes what has gathered.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using UniRx;
using GameCore;
using game;

public class RewardStashService : IRewardStashService
{
    public IReadOnlyList<ItemData> Items => _items;

    /// <summary>
    /// True when _items is null or empty, which covers the state before the first Reset.
    /// </summary>
    public bool IsEmpty => !(Items is {Count: > 0});
    
    private readonly TbItem _itemTable = GContext.container.Resolve<Tables>().TbItem;
    private readonly PlayerItemData _playerItemData = GContext.container.Resolve<PlayerItemData>();

    private CompositeDisposable _disposables;
    private List<ItemData> _items;
    private List<DropFishCardData> dropFishCardDatas;
    private bool rewardTypeOpenBox;
    private readonly HashSet<int> _excludeList = new HashSet<int>() {310020000, 310030000, 310040000, 320020000, 320030000, 320040000};

    public RewardStashService()
    {
        _disposables = new CompositeDisposable();

        // These subscriptions last until DisposeSubscriptions; Reset leaves them in place.
        GContext.OnEvent<EventStashDrop>().Subscribe(StashItemsByDrop).AddTo(_disposables);
        GContext.OnEvent<EventStashItems>().Subscribe(StashItems).AddTo(_disposables);
        GContext.OnEvent<EventStashFishCards>().Subscribe(StashFishCards).AddTo(_disposables);
        GContext.OnEvent<EventStashFishBoxs>().Subscribe(StashFishBoxs).AddTo(_disposables);
        GContext.OnEvent<EventStashDropList>().Subscribe(StashItemsByDropList).AddTo(_disposables);
        GContext.OnEvent<EventStashItem>().Subscribe(e => StashItem(e.Item)).AddTo(_disposables);
    }

    public void DisposeSubscriptions()
    {
        _disposables.Dispose();
        _disposables = null;
    }

    public void Reset()
    {
        // Clearing before replacing also empties any list a reader obtained earlier through Items.
        _items?.Clear();
        _items = new List<ItemData>();
        dropFishCardDatas?.Clear();
        dropFishCardDatas = new List<DropFishCardData>();
        rewardTypeOpenBox = false;
    }

    public void Show()
    {
        // With no stashed items nothing is shown, even if fish cards or the box-open flag are set.
        if (IsEmpty) return;

        // Publishes items, then fish cards, then the box-open reward, in that order.
        GContext.Publish(new ShowData(_items, RewardType.Normal, 0));

        if (dropFishCardDatas != null && dropFishCardDatas.Count > 0)
        {
            GContext.Publish(new ShowData(dropFishCardDatas));
        }

        if (rewardTypeOpenBox)
        {
            GContext.Publish(new ShowData(null, RewardType.FishBoxOpen, 1));
        }
    }

    public class EventStashItems
    {
        public List<ItemData> Items;
    }

    public class EventStashFishCards
    {
        public List<DropFishCardData> dropFishCardDatas;
    }

    public class EventStashFishBoxs
    {
        public RewardType rewardType;
    }

    private void StashItemsByDropList(EventStashDropList e)
    {
        foreach (var itemData in _playerItemData.GetItemDataByDropList(e.DropList))
        {
            StashItem(itemData);
        }
    }

    private void StashItemsByDrop(EventStashDrop e)
    {
        foreach (var itemData in _playerItemData.GetItemDataByDropId(e.DropId, -1))
        {
            StashItem(itemData);
        }
    }

    private void StashItems(EventStashItems e)
    {
        foreach (var items in e.Items)
        {
            StashItem(items);
        }
    }

    private void StashFishCards(EventStashFishCards e)
    {
        var _datas = e.dropFishCardDatas;
        dropFishCardDatas.AddRange(_datas);
    }

    private void StashFishBoxs(EventStashFishBoxs e)
    {
        if (e.rewardType == RewardType.FishBoxOpen)
        {
            // Other reward types are ignored, and once set the flag stays set until Reset.
            rewardTypeOpenBox = true;
        }
    }

    private void StashItem(ItemData item)
    {
        // 忽略道具表中未定义的道具和经验
        if (!_itemTable.DataMap.ContainsKey(item.id) || _excludeList.Contains(item.id)) return;

        // Duplicates are not merged, so the same id stashed twice appears twice in Items.
        _items.Add(item);
    }

    public class EventStashDrop
    {
        public int DropId;
    }

    public class EventStashDropList
    {
        public List<int> DropList;
    }

    public class EventStashItem
    {
        public ItemData Item;
    }
}
