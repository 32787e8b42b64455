/*
 * Opens a queue of reward chests one at a time and reveals the fish cards inside each. Show takes
 * the next gift, picks a chest animation by item quality and starts ShowItem. ShowItem flips the
 * cards through two alternating card slots, then calls OnClickSkip to lay the gift's cards out in
 * a nine-slot grid. The next and receive buttons loop back through OnClickClose until the queue is
 * empty, and then OnClose tidies up. ShowAll instead drains every remaining gift into one list,
 * and InitAsync lists those cards row by row in a scroll panel, where a second tap removes the
 * pacing delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class RewardBox : MonoBehaviour
{
    /// <summary>
    /// Seconds after a chest starts opening before a tap can skip. The 0 to 3.5 range keeps the
    /// remaining wait in ShowItem, 3.5 minus this value, from going negative.
    /// </summary>
    [Range(0, 3.5f)] public float CannotClickTimer = 0;
    /// <summary>
    /// Cards of the gift currently being shown, replaced each time a gift is taken from
    /// itemDataGifts.
    /// </summary>
    List<ItemData> itemDataCards = new List<ItemData>();
    /// <summary>
    /// Pending gifts, consumed from the front by Show and emptied at once by ShowAll; Show needs at
    /// least one entry.
    /// </summary>
    public List<DropFishCardData> itemDataGifts = new List<DropFishCardData>();


    private Tables _tables;
    public Animation anim;
    public Animation[] boxGo;
    public Button btn_click;
    public Button btn_close;
    public Button btn_next;
    public Button btn_all;
    public FishCardUI[] fishCardAttributes;
    public Animation[] gameObjects;
    GameObject reward_layout;

    [SerializeField] Transform tran_rewardParent;
    [SerializeField] GameObject go_row;
    [SerializeField] PanelScroll ps;

    /// <summary>
    /// Nine grid slots filled by Awake in row-major order, with group 1's slots 1 to 3 first;
    /// SetShowPicture places at most this many cards.
    /// </summary>
    private List<Transform> trans = new List<Transform>();
    public float RewardPopSpeed = 0.075f;

    private void Awake()
    {
        anim = GetComponent<Animation>();
        btn_click = GetComponent<Button>();
        btn_close = transform.Find("reward/btn_receive/btn_green").GetComponent<Button>();
        btn_next = transform.Find("reward/btn_next/btn_green").GetComponent<Button>();
        btn_all = transform.Find("reward/btn_open_all/btn_green").GetComponent<Button>();
        // One chest animation per quality level, icon_box_1 to icon_box_5, indexed by Quality.
        boxGo = new Animation[5];
        for (int i = 0; i < boxGo.Length; i++)
        {
            boxGo[i] = transform.Find($"icon_box/icon_box_{i + 1}").GetComponent<Animation>();
        }

        // Two card slots that ShowItem alternates between, paired by index with the Animations in
        // gameObjects.
        fishCardAttributes = new FishCardUI[2];
        fishCardAttributes[0] = transform.Find("card").GetComponent<FishCardUI>();
        fishCardAttributes[1] = transform.Find("cardNext").GetComponent<FishCardUI>();
        gameObjects = new Animation[2];
        gameObjects[0] = transform.Find("card").GetComponent<Animation>();
        gameObjects[1] = transform.Find("cardNext").GetComponent<Animation>();
        reward_layout = transform.Find("reward_layout").gameObject;
        for (int j = 1; j < 4; j++)
        {
            for (int i = 1; i < 4; i++)
            {
                var tran = transform.Find($"reward_layout/reward_group{j}/reward{i}");
                trans.Add(tran);
            }
        }

        _tables = GContext.Resolve<Tables>();
        // The row is only a template: it stays hidden and InitAsync clones it, showing one cloned
        // child per item, so childCount is the number of items per row.
        go_row.SetActive(false);
        childCount = go_row.transform.childCount;
    }

    private void Start()
    {
        GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
        // Receive and next both go through OnClickClose, which chooses between showing the next
        // chest and closing based on what is left in the queue.
        btn_close.onClick.AddListener(OnClickClose);
        btn_all.onClick.AddListener(ShowAll);
        btn_next.onClick.AddListener(OnClickClose);
    }

    void OnClickClose()
    {
        if (itemDataGifts.Count > 0)
        {
            // Deactivating before Show reactivates the object also stops any coroutine still
            // running on it, so the previous chest's reveal cannot carry on into the next one.
            gameObject.SetActive(false);
            Show();
        }
        else
        {
            OnClose();
        }
    }

    private void DoubleClickSkip()
    {
        OnClickSkip();
    }

    void OnClickSkip()
    {
        // Stopping all coroutines first ends ShowItem when the player skips, so it cannot also
        // call this method again later.
        StopAllCoroutines();
        anim.Play("RewardPopupPanel_reward_box_end");
        StartCoroutine(SetShowPicture());
        // Drops the skip listener so further taps do nothing while the grid fills in.
        btn_click.onClick.RemoveAllListeners();
        gameObjects[0].gameObject.SetActive(false);
        gameObjects[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the grid slots with the current gift's cards, all hidden at first, then reveals them
    /// one by one RewardPopSpeed seconds apart; with the default 0.075, nine cards take about 0.675
    /// seconds.
    /// </summary>
    IEnumerator SetShowPicture()
    {
        reward_layout.SetActive(true);
        var index = 0;
        List<GameObject> cards = new List<GameObject>();
        foreach (var p in itemDataCards)
        {
            var data = _tables.TbItem[p.id];
            var fishData = _tables.TbFishCard.GetOrDefault(data.RedirectID);
            var currData = _tables.TbFishData[fishData.FishID];
            // A card whose fish data is missing takes no slot, so later cards move up.
            if (currData == null)
            {
                continue;
            }

            var num = Mathf.RoundToInt(p.count);
            GameObject root = trans[index].gameObject;
            root.SetActive(true);
            var fc = root.transform.Find("card").GetComponent<FishCardUI>();
            fc.data = currData;
            // The shown total is the owned count plus the rounded gain; for example, curCount 5
            // and count 2 give 7.
            fc.curShowNum = p.curCount + num;
            fc.Init();
            fc.SetNum(num);
            fc.transfer.gameObject.SetActive(false);
            fc.gameObject.SetActive(false);

            if (p.exchangeItemData != null)
            {
                var exchangeItemData = p.exchangeItemData;
                // The exchange badge appears only for a positive exchange count, labelled like x3.
                if (exchangeItemData.exchangeCount > 0)
                {
                    fc.transfer.SetData(exchangeItemData.exchangeId, $"x{exchangeItemData.exchangeCount}");
                    fc.transfer.gameObject.SetActive(true);
                }
            }

            cards.Add(fc.gameObject);
            index++;
            // Stops once all nine slots are used, so any further cards are not shown.
            if (index >= trans.Count)
            {
                break;
            }
        }

        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].SetActive(true);
            yield return new WaitForSeconds(RewardPopSpeed);
        }
    }

    void ShowAll()
    {
        StopAllCoroutines();
        // Deactivating stops running coroutines such as ShowItem or SetShowPicture before the
        // chests, grid and card slots are hidden.
        gameObject.SetActive(false);
        for (int i = 0; i < boxGo.Length; i++)
        {
            boxGo[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < trans.Count; i++)
        {
            trans[i].gameObject.SetActive(false);
        }

        reward_layout.SetActive(false);
        btn_click.onClick.RemoveAllListeners();
        // From here a tap counts towards OnClick's double tap, which drops the delay between cards
        // in InitAsync.
        btn_click.onClick.AddListener(OnClick);
        gameObjects[0].gameObject.SetActive(false);
        gameObjects[1].gameObject.SetActive(false);
        var dropItems = new List<ItemData>();
        int total = 0;
        // Collects the cards of every remaining gift in queue order into one list and leaves the
        // queue empty.
        while (itemDataGifts.Count > 0)
        {
            var item = itemDataGifts[0];
            itemDataCards = item.FishCardItemList;
            dropItems.AddRange(itemDataCards);
            itemDataGifts.Remove(item);
            total++;
        }

        gameObject.SetActive(true);
        ps.gameObject.SetActive(true);
        StartCoroutine(InitAsync(dropItems));
        // All three buttons are hidden here. InitAsync turns the receive button back on once every
        // row is filled, and with the queue now empty that button leads to OnClose.
        btn_close.gameObject.SetActive(false);
        btn_next.gameObject.SetActive(false);
        btn_all.gameObject.SetActive(false);
        anim.Play("RewardPopupPanel_reward_box_end");
    }

    #region 宝箱

    /// <summary>
    /// Takes the next gift off the queue and opens it.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        ps.gameObject.SetActive(false);
        gameObjects[0].gameObject.SetActive(false);
        gameObjects[1].gameObject.SetActive(false);
        for (int i = 0; i < trans.Count; i++)
        {
            trans[i].gameObject.SetActive(false);
        }

        // Clears any skip listener; ShowItem adds one again after CannotClickTimer.
        btn_click.onClick.RemoveAllListeners();
        var item = itemDataGifts[0];
        itemDataCards = item.FishCardItemList;
        itemDataGifts.Remove(item);
        Show(item.ItemID);
        StartCoroutine(ShowItem());

        // The buttons follow what is left after this gift. With 3 gifts queued before the call, 2
        // remain, so next and open all show; with 1 left only next shows; with none only receive
        // shows.
        btn_close.gameObject.SetActive(itemDataGifts.Count == 0);
        btn_next.gameObject.SetActive(itemDataGifts.Count > 0);
        btn_all.gameObject.SetActive(itemDataGifts.Count > 1);
    }

    /// <summary>
    /// Shows the chest animation that matches the item's quality and sets its logo and number art.
    /// </summary>
    public void Show(int id)
    {
        for (int i = 0; i < boxGo.Length; i++)
        {
            boxGo[i].gameObject.SetActive(false);
        }

        Quality = 0;
        var itemdata = _tables.TbItem.GetOrDefault(id);
        if (itemdata != null)
        {
            // Quality from the item table is shifted down by one to form an index and capped at
            // the last chest, so quality 3 uses icon_box_3 and quality 7 uses icon_box_5. An item
            // missing from the table keeps index 0.
            Quality = itemdata.Quality - 1;
            if (Quality > 4)
                Quality = 4;
        }

        var gameObject = boxGo[Quality].gameObject;
        var logo = gameObject.transform.Find("box/logo").GetComponent<Image>();
        var num = gameObject.transform.Find("box/num").GetComponent<Image>();
        var service = GContext.Resolve<IUIService>();

        List<string> bgNames = null;
        // An unknown id has no background list, so the chest keeps its current logo and number.
        if (itemdata != null && itemdata.SubType == ItemSubType.Fish)
        {
            // Fish items take their art from the fish card drop table, and all others from the
            // general card weight table, both looked up by RedirectID.
            bgNames = GContext.Resolve<Tables>().TbFishCardDrop.GetOrDefault(itemdata.RedirectID).BgNameList;
        }
        else if (itemdata != null)
        {
            bgNames = GContext.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(itemdata.RedirectID).BgNameList;
        }

        if (bgNames != null)
        {
            // Entries 1 and 2 of the list supply the logo and the number art.
            service.SetImageSprite(logo, bgNames[1], BasePanel.PanelName);
            service.SetImageSprite(num, bgNames[2], BasePanel.PanelName);
        }
        gameObject.gameObject.SetActive(true);
        boxGo[Quality].Play("box_open");
        // Sampling right after Play applies the first frame of box_open at once.
        boxGo[Quality].Sample();
    }

    int Quality = 0;


    /// <summary>
    /// Times the chest opening: taps are ignored for CannotClickTimer, then the skip listener is
    /// added, and the cards start once 3.5 seconds have passed in total.
    /// </summary>
    IEnumerator ShowItem()
    {
        yield return new WaitForSeconds(CannotClickTimer);
        btn_click.onClick.AddListener(DoubleClickSkip);
        yield return new WaitForSeconds(3.5f - CannotClickTimer);
        var curIndex = 0;
        foreach (var p in itemDataCards)
        {
            var data = _tables.TbItem[p.id];
            var fishData = _tables.TbFishCard.GetOrDefault(data.RedirectID);
            var currData = _tables.TbFishData[fishData.FishID];
            if (currData == null)
            {
                continue;
            }

            var num = Mathf.RoundToInt(p.count);
            // Cards go to slot 0, 1, 0, 1 and so on, 0.7 seconds apart, so each new card reuses
            // the slot used two cards earlier.
            gameObjects[curIndex].gameObject.SetActive(true);
            gameObjects[curIndex].Play("card_show");
            var fishCardAttribute = fishCardAttributes[curIndex];
            fishCardAttribute.curShowNum = p.curCount + num;
            fishCardAttribute.data = currData;
            fishCardAttribute.Init();
            fishCardAttribute.SetNum(num);
            curIndex++;
            if (curIndex >= fishCardAttributes.Length)
            {
                curIndex = 0;
            }

            yield return new WaitForSeconds(0.7f);
        }

        // After the last card the coroutine ends in the same grid view that a tap would have
        // opened.
        yield return new WaitForSeconds(0.2f);
        OnClickSkip();
    }

    #endregion

    #region 展示跳过二次弹窗

    #region 展示多行信息

    /// <summary>
    /// Row instances made by InitAsync and destroyed by OnClose.
    /// </summary>
    private List<GameObject> rows = new List<GameObject>();

    #endregion

    /// <summary>
    /// Lists the given items in rows of childCount inside the scroll panel, filling one card per
    /// wait of RewardPopSpeed until jump is set. The double-tap state is reset first.
    /// </summary>
    public IEnumerator InitAsync(List<ItemData> dropItems)
    {
        clickCount = 0;
        jump = false;
        IsShow = true;
        btn_close.gameObject.SetActive(false);

        //展示多行信息
        for (int i = 0; i < dropItems.Count; i += childCount)
        {
            // 实例化预制件
            GameObject instance = Instantiate(go_row, tran_rewardParent);
            instance.SetActive(true);
            rows.Add(instance.gameObject);

            // Items left from this row onwards. With 7 items and three per row, rows start at 0, 3
            // and 6, and the last row shows only its first child.
            var count = dropItems.Count - i;
            for (int j = 0; j < childCount; j++)
            {
                instance.transform.GetChild(j).gameObject.SetActive(j < count);
                // Card children start hidden so that they appear one at a time below.
                instance.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
            }

            //强制拉到底
            yield return Awaiters.NextFrame;
            ps.DONormalizedPos(Vector2.zero, RewardPopSpeed);

            for (int j = 0; j < childCount; j++)
            {
                if (j < count)
                {
                    var item = dropItems[i + j];
                    var itemdata = _tables.TbItem[item.id];
                    instance.transform.GetChild(j).gameObject.SetActive(true);

                    var itemObj = instance.transform.GetChild(j).GetChild(0).GetComponent<FishCardUI>();
                    var fishData = _tables.TbFishCard.GetOrDefault(itemdata.RedirectID);
                    var currData = _tables.TbFishData[fishData.FishID];
                    // Without fish data the slot stays visible but its card stays hidden.
                    if (currData != null)
                    {
                        var num = Mathf.RoundToInt(item.count);
                        itemObj.gameObject.SetActive(true);
                        itemObj.data = currData;
                        itemObj.curShowNum = item.curCount + num;
                        itemObj.Init();
                        itemObj.SetNum(num);
                        itemObj.transfer.gameObject.SetActive(false);

                        if (item.exchangeItemData != null)
                        {
                            var exchangeItemData = item.exchangeItemData;
                            if (exchangeItemData.exchangeCount > 0)
                            {
                                itemObj.transfer.SetData(exchangeItemData.exchangeId, $"x{exchangeItemData.exchangeCount}");
                                itemObj.transfer.gameObject.SetActive(true);
                            }
                        }
                    }

                    // Once jump is set, the remaining cards fill without waiting, though each row
                    // still waits one frame.
                    if (!jump)
                    {
                        yield return new WaitForSeconds(RewardPopSpeed);
                    }
                }
            }
        }

        // 强制拉到底
        yield return Awaiters.NextFrame;
        ps.DONormalizedPos(Vector2.zero, RewardPopSpeed, false);
        // The receive button returns only after all rows are filled, and this is how OnClickClose
        // becomes reachable in this view.
        btn_close.gameObject.SetActive(true);
    }

    /// <summary>
    /// True from InitAsync until OnClose; taps are counted only while it holds.
    /// </summary>
    public bool IsShow;
    private int childCount; //已多行信息展示的方式，
    private int clickCount = 0;
    private bool jump = false; //跳过
    private void OnClick()
    {
        if (IsShow)
        {
            clickCount++;
            // Only the second tap sets jump, and later taps change nothing until InitAsync resets
            // the count.
            if (clickCount == 2)
            {
                jump = true;
            }
        }
    }

    /// <summary>
    /// Reached through OnClickClose once the queue is empty. Destroys the row instances, stops tap
    /// counting and publishes a ShowData with RewardType.Destroy.
    /// </summary>
    private void OnClose()
    {
        //销毁多行信息展示容器
        rows.ForEach((x) => { Destroy(x.gameObject); });
        rows.Clear();
        IsShow = false;

        GContext.Publish(new ShowData(RewardType.Destroy, 0, ""));
    }

    #endregion
}
