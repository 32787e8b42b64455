/*
 * Opens every fishing box the player holds and shows the rewards one box type at a time. Init
 * calls AddItem, which zeroes each positive box count, rolls drops per box, grants all drops at
 * once and queues one FishingBoxOpenData per box id; OnClickClose then drives the loop. Each step
 * plays the box's Spine animation in the PlayOpenOn coroutine, then InitAsync lays the items out
 * in a pooled grid; close or next runs OnClose, which hides the grid and calls OnClickClose for
 * the next queued box. The all button sets isAllOpen so the remaining queue is merged into one
 * grid, and an empty queue ends the panel with ShowNewRod and a Destroy ShowData.
 */
using System.Collections;
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using game;
using Game;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class RewardFishBoxOpen : MonoBehaviour
{
    /// <summary>
    /// Indexed by the box item's Quality in PlayOpenOn, so it needs one entry per quality value
    /// starting at 0; each entry's first child is the effect object and it holds a bg_num/text_num
    /// count badge.
    /// </summary>
    [SerializeField] private List<SkeletonGraphic> boxAnimations = new List<SkeletonGraphic>();
    private SkeletonGraphic curAnimation;
    private Tables tables;
    /// <summary>
    /// _fxDelay is the wait from the open animation to the effect burst; _fxDisappearDelay is
    /// measured from the same start, so the effect stays visible for their difference.
    /// </summary>
    [SerializeField]
    private float _fxDelay;
    [SerializeField]
    private float _fxDisappearDelay;


    [SerializeField]
    private Button btn_skip;
    [SerializeField]
    private Button btn_close;
    [SerializeField]
    private Button btn_next;
    [SerializeField]
    private Button btn_all;

    private FishingBoxDataProvier _dataProvider;
    private PlayerItemData playerItemData;
    /// <summary>
    /// Set only by btn_all and never cleared, so once chosen every later OnClickClose merges
    /// whatever is left in the queue.
    /// </summary>
    private bool isAllOpen;

    /// <summary>
    /// Close and next share OnClose, which advances the queue; all sets isAllOpen first so that
    /// advance merges the rest; skip only counts clicks during a reveal.
    /// </summary>
    private void Awake()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_next.onClick.AddListener(OnClose);

        btn_all.onClick.AddListener(() =>
        {
            isAllOpen = true;
            OnClose();
        });
        btn_skip.onClick.AddListener(OnClick);
    }
    public void Init()
    {
        // Paired with the ShowNewRod call that OnClickClose makes once the queue runs out.
        GContext.container.Resolve<PlayerData>().StartAddNewRod();
        fishingBoxRewardPanel.SetActive(false);
        for (int i = 0; i < boxAnimations.Count; i++)
        {
            boxAnimations[i].gameObject.SetActive(false);
        }
        tables = GContext.container.Resolve<cfg.Tables>();
        playerItemData = GContext.container.Resolve<PlayerItemData>();
        _dataProvider = GContext.container.Resolve<FishingBoxDataProvier>();
        // AddItem fills fishingBoxOpenDatas; OnClickClose then starts the first box, or ends the
        // panel when nothing was queued.
        AddItem();
        OnClickClose();
    }

    /// <summary>
    /// Queue of box ids to reveal, in dictionary order; PlayOpenOn removes the head and ShowAll
    /// empties it.
    /// </summary>
    private List<FishingBoxOpenData> fishingBoxOpenDatas = new List<FishingBoxOpenData>();
    private void AddItem()
    {
        var dic = _dataProvider.Data.FishingNewBoxs;
        int allCount = 0;


        // Snapshot of the positive counts, taken before the loop below changes the provider's
        // counts.
        Dictionary<int, int> allOpenCount = new Dictionary<int, int>();

        foreach (var kv in dic)
        {
            var count = kv.Value;
            if (count > 0)
            {
                var openId = kv.Key;
                allOpenCount[openId] = count;
                allCount += count;
            }

        }

        // No boxes: publishes Destroy here, and the OnClickClose that Init calls next also sees an
        // empty queue.
        if (allCount == 0)
        {
            GContext.Publish(new ShowData(RewardType.Destroy));
            return;
        }
        List<ItemData> dropItems = new List<ItemData>();

        var allItemData = tables.TbItem.DataMap;
        foreach (var kv in allOpenCount)
        {
            var count = kv.Value;
            var openId = kv.Key;

            // Removes all of this box id's count at once, before its drops are rolled.
            _dataProvider.Data.SetFishingBoxCount(openId, -count);

            List<ItemData> itemList = new List<ItemData>();
            // One drop roll per box, so 3 boxes of one id give three drop lists concatenated into
            // a single queue entry.
            for (int i = 0; i < count; i++)
            {
                var dropIDs = _dataProvider.GetFishingBoxDropID(openId);
                itemList.AddRange(playerItemData.GetItemDataByDropList(dropIDs));
            }
            for (int t = 0; t < itemList.Count; t++)
            {
                var item = allItemData[itemList[t].id];
                // Type 9, SubType 1 items are swapped for the first item from their RedirectID
                // drop, so both the grant and the display use the replacement.
                if (item.Type == 9 && item.SubType == 1)
                {
                    var itemcount = itemList[t].count;
                    var itemData = playerItemData.GetItemDataByDropIdAndType(item.RedirectID, -1)[0];
                    itemList[t] = itemData;
                }
            }
            dropItems.AddRange(itemList);

            FishingBoxOpenData fishingBoxOpenData = new FishingBoxOpenData();
            fishingBoxOpenDatas.Add(fishingBoxOpenData);
            fishingBoxOpenData.id = openId;
            fishingBoxOpenData.count = count;
            fishingBoxOpenData.itemDatas = itemList;

            // Declared with using inside the loop body, so each event is disposed at the end of
            // its iteration, after its fields are added.
            using var gEvent = GEvent.GameEvent("item_change");
            gEvent.AddContent("item_id", openId)
                    .AddContent("state_info", "cost")
                    .AddContent("change_num", count);
        }

        // All boxes' drops are granted in one call before any animation plays, so the grant does
        // not depend on the reveal finishing.
        playerItemData.AddItem(dropItems, false);
    }

    /// <summary>
    /// Merges every queued box's items into one list and clears the queue, so the next OnClickClose
    /// ends the panel.
    /// </summary>
    private void ShowAll()
    {
        List<ItemData> data = new List<ItemData>();
        for (int i = 0; i < fishingBoxOpenDatas.Count; i++)
        {
            data.AddRange(fishingBoxOpenDatas[i].itemDatas);
        }
        fishingBoxOpenDatas.Clear();
        InitAsync(data);
    }

    private void OnClickClose()
    {
        if (fishingBoxOpenDatas.Count == 0)
        {
            GContext.container.Resolve<PlayerData>().ShowNewRod();
            GContext.Publish(new ShowData(RewardType.Destroy));
            return;
        }
        // The all path hides next and all, since the merged grid is the last view.
        if (isAllOpen)
        {
            btn_close.gameObject.SetActive(true);
            btn_next.gameObject.SetActive(false);
            btn_all.gameObject.SetActive(false);

            ShowAll();

            return;
        }
        // Count still includes the box about to play. Example: 3 queued shows next and all, 2
        // shows only next, 1 shows only close.
        btn_close.gameObject.SetActive(fishingBoxOpenDatas.Count == 1);
        btn_next.gameObject.SetActive(fishingBoxOpenDatas.Count > 1);
        btn_all.gameObject.SetActive(fishingBoxOpenDatas.Count > 2);
        StartCoroutine(PlayOpenOn());
    }

    private IEnumerator PlayOpenOn()
    {
        if (curAnimation != null)
        {
            curAnimation.gameObject.SetActive(false);
        }
        // Reads the head without removing it; it is removed only after the 0.84 s show animation.
        var data = fishingBoxOpenDatas[0];
        var boxItem = tables.TbItem.GetOrDefault(data.id);
        curAnimation = boxAnimations[boxItem.Quality];
        var bg_num = curAnimation.transform.Find("bg_num");
        bg_num.gameObject.SetActive(data.count > 1);
        if (data.count > 1)
        {
            bg_num.Find("text_num").GetComponent<TMP_Text>().text = string.Format("x{0}", data.count);
        }
        curAnimation.gameObject.SetActive(true);

        curAnimation.AnimationState.SetAnimation(0, "Show01", false);
        yield return new WaitForSeconds(0.84f);
        fishingBoxOpenDatas.RemoveAt(0);
        // Quality above 2 uses Open01, lower qualities use Open02.
        curAnimation.AnimationState.SetAnimation(0, boxItem.Quality > 2 ? "Open01" : "Open02", false);
        GContext.Publish(new EventUISound("audio_ui_box_open"));
        yield return new WaitForSeconds(_fxDelay);
        // Turning the effect off then on restarts it even if it was left active.
        var fx = curAnimation.transform.GetChild(0).gameObject;
        fx.SetActive(false);
        fx.SetActive(true);
        // Measured from the burst, so the effect disappears _fxDisappearDelay seconds after the
        // open animation started; e.g. 0.5 and 1.5 keep it visible for 1 s.
        yield return new WaitForSeconds(_fxDisappearDelay - _fxDelay);
        fx.SetActive(false);
        if (curAnimation != null)
        {
            curAnimation.gameObject.SetActive(false);
        }
        // Passes the box's own list; InitAsync copies it before inserting entries.
        InitAsync(data.itemDatas);
    }




    /// <summary>
    /// Walks the nextExchangeItemData chain recursively and returns the first node with a positive
    /// exchangeCount, or null when the chain ends first.
    /// </summary>
    ExchangeItemData GetExchangeItemData(ExchangeItemData exchangeItemData)
    {
        if (exchangeItemData == null)
        {
            return null;
        }
        if (exchangeItemData.exchangeCount > 0)
        {
            return exchangeItemData;
        }
        return GetExchangeItemData(exchangeItemData.nextExchangeItemData);
    }
    private List<RewardItemNew> rewards = new List<RewardItemNew>();
    private List<GameObject> rows = new List<GameObject>();
    [SerializeField]
    private GameObject fishingBoxRewardPanel;
    [SerializeField]
    private RewardItemNew rewardItem;
    [SerializeField]
    private Transform tran_rewardParent;
    [SerializeField]
    private GameObject go_row;
    [SerializeField]
    private PanelScroll ps;

    /// <summary>
    /// True while a grid is being shown; OnClick ignores skip clicks otherwise.
    /// </summary>
    bool IsShow = false;


    async void InitAsync(List<ItemData> dropItems)
    {
        if (dropItems != null)
        {
            // Copies the list so the inserts below don't change the caller's list; the ItemData
            // objects themselves are still shared and edited in place.
            dropItems = new List<ItemData>(dropItems);
            for (int i = 0; i < dropItems.Count; i++)
            {
                var itemData = dropItems[i];
                var exchangeItemData = GetExchangeItemData(itemData.exchangeItemData);
                itemData.exchangeItemData = exchangeItemData;
                if (exchangeItemData != null)
                {
                    ExchangeItemData nextItemData = GetExchangeItemData(exchangeItemData.nextExchangeItemData);
                    // Cuts the chain after the shown node; any later positive node becomes its own
                    // entry inserted after this one and is resolved on the next iteration.
                    // Example: exchange counts 0, 2, 0, 1 along the chain yield the node with 2
                    // here and a copy holding the node with 1 next.
                    exchangeItemData.nextExchangeItemData = null;
                    if (nextItemData != null)
                    {
                        ItemData nextExChangeItemData = new ItemData();

                        nextExChangeItemData.id = itemData.id;
                        nextExChangeItemData.curCount = itemData.curCount;
                        nextExChangeItemData.count = itemData.count;
                        nextExChangeItemData.exchangeItemData = nextItemData;
                        dropItems.Insert(i + 1, nextExChangeItemData);
                    }
                }
            }
        }

        // Three items per row; rows and reward items are pooled in rows and rewards and reused by
        // index.
        var col = 3;
        fishingBoxRewardPanel.SetActive(true);
        var row = tran_rewardParent;
        btn_close.gameObject.SetActive(false);
        btn_skip.gameObject.SetActive(true);
        int rowCount = 0;
        int rewardItemCount = 0;
        IsShow = true;
        clickCount = 0;
        jump = false;

        for (int i = 0; i < dropItems.Count; i++)
        {
            if (i % col == 0)
            {
                if (rows.Count > rowCount)
                {
                    row = rows[rowCount].transform;
                }
                else
                {
                    row = Instantiate(go_row, tran_rewardParent).transform;
                    rows.Add(row.gameObject);
                }
                rowCount++;

                row.gameObject.SetActive(true);
                // Items left from i; cells past it are hidden. Example: 7 items start rows at i 0,
                // 3 and 6, and the last row shows one cell.
                var count = dropItems.Count - i;

                for (int t = 0; t < col; t++)
                {
                    row.GetChild(t).gameObject.SetActive(t < count);
                }
            }
            var itemdata = dropItems[i];
            RewardItemNew item;
            if (rewards.Count > rewardItemCount)
            {
                item = rewards[rewardItemCount];
            }
            else
            {
                // A new item is parented to its cell; a pooled one keeps the cell it was first
                // created in, which lines up because items fill in the same order each time.
                item = Instantiate(rewardItem.gameObject, row.GetChild(i % col)).GetComponent<RewardItemNew>();
                rewards.Add(item);
            }
            rewardItemCount++;

            item.SetData(itemdata, true, false, false);
            item.gameObject.SetActive(true);
            item.PlayOpen();
            // After the second skip click the remaining items are placed in the same frame without
            // scrolling or waiting.
            if (jump)
            {
                continue;
            }
            // Waits a frame so the layout includes the new item before the scroll position is
            // reset, then paces items 0.1 s apart.
            await Awaiters.NextFrame;
            ps.verticalNormalizedPosition = 0;
            await new WaitForSeconds(0.1f);
        }
        await Awaiters.NextFrame;
        ps.verticalNormalizedPosition = 0;
        // Final scroll once all items are placed, then skip is swapped for close.
        btn_skip.gameObject.SetActive(false);
        btn_close.gameObject.SetActive(true);
    }

    int clickCount = 0;
    bool jump;
    private void OnClick()
    {
        if (IsShow)
        {
            clickCount++;
            // Only the second click during a reveal skips; InitAsync resets clickCount for each
            // grid.
            if (clickCount == 2)
            {
                jump = true;
            }
        }
    }
    /// <summary>
    /// Hides pooled rows and items instead of destroying them so InitAsync can reuse them, then
    /// moves on to the next queued box.
    /// </summary>
    private void OnClose()
    {
        rewards.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });
        rows.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });

        fishingBoxRewardPanel.SetActive(false);
        IsShow = false;
        OnClickClose();
    }
}
