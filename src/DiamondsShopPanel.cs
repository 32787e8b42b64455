/*
 * Builds the diamond shop screen. It fills the serialized diamond slots from shop-token rows of
 * type 3. When the player's shop data marks the top section open, it also shows a looping carousel
 * of daily packs, with a row of indicator images whose "Select" child marks the chosen pack. Awake
 * finds child objects by path and resolves the table set. Start reads the open flag, sizes the
 * scroll view, and then runs InitGift to build pack data and indicators, followed by SetScroll to
 * select the first pack and initialise the carousel. The same InitGift and SetScroll pair runs
 * again, followed by the parent animation, whenever a RewardPanelClose event arrives.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using asap.playfab;
using cfg;
using game;
using System.Linq;

public class DiamondsShopPanel : MonoBehaviour
{
    private Tables _tables;

    private Animation anim;

    [Space(10)] public PanelScroll panelScroll;

    public GameObject giftItem;

    public RectTransform giftContent;

    [Space(10)] public RectTransform shopScrollView;

    public GameObject shopItem;

    public Transform shopItemParent;

    protected CompositeDisposable disposables = new CompositeDisposable();

    private float itemWidth;

    private PackData curPackData;

    private List<PackData> packItemDatas = new List<PackData>();
    
    [Space(10)] public GameObject imageItem;

    public Transform imageItemParent;

    private List<GameObject> packItemSelects = new List<GameObject>();

    private GameObject curSelect;
    
    private Image RedPoint;

    private Image RedPointFade;

    private Image RedPointSelect;

    private PackItem curPackItem;

    private bool isTopOpen;

    [SerializeField] private DiamondShopSlot[] _diamondShopSlots;

    private void Awake()
    {
        //文件引用

        anim = transform.GetComponentInParent<Animation>();

        panelScroll = transform.Find("bg_gift/bg_gift").GetComponent<PanelScroll>();

        giftItem = transform.Find("bg_gift/bg_gift/Viewport/Content/item").gameObject;

        giftContent = transform.Find("bg_gift/bg_gift/Viewport/Content").GetComponent<RectTransform>();

        shopItem = transform.Find("ScrollView/Viewport/Content/Item").gameObject;

        shopItemParent = transform.Find("ScrollView/Viewport/Content").GetComponent<Transform>();

        shopScrollView = transform.Find("ScrollView").GetComponent<RectTransform>();

        imageItem = transform.Find("bg_gift/Sliding/ImageItem").gameObject;

        imageItemParent = transform.Find("bg_gift/Sliding").GetComponent<Transform>();

        _tables = GContext.container.Resolve<Tables>();
        // The using block is empty, so the game event is created and disposed straight away with
        // no content added.
        using (GEvent.GameEvent("enter_shop"))
        {
        }

        // Slot i gets row i in DataList order. With 5 matching rows and 4 slots, slots 0 to 3 are
        // filled, and the error is logged and the method returns at i = 4. With fewer rows than
        // slots, the remaining slots never receive data.
        ShopToken[] shopTokens = _tables.TbShopToken.DataList.Where(x => x.Type == 3).ToArray();
        for (int i = 0; i < shopTokens.Length; i++)
        {
            if (i == _diamondShopSlots.Length)
            {
                Debug.LogError("[DiamondsShopPanl::Awake]diamond Shop Slot Not Enough");
                return;
            }
            _diamondShopSlots[i].SetData(shopTokens[i]);
        }
    }

    protected void Start()
    {
        isTopOpen = GContext.container.Resolve<PlayerShopData>().IsShopTopOpen;
        panelScroll.transform.parent.gameObject.SetActive(isTopOpen);
        // The sizeDelta height is -1156 when the pack section shows and -506 when it is hidden, a
        // difference of 650 units.
        shopScrollView.sizeDelta = isTopOpen ? new Vector2(0, -1156) : new Vector2(0, -506);
        // The template item's width is read once here and passed to panelScroll.Init as the item
        // width.
        itemWidth = giftItem.GetComponent<RectTransform>().rect.width;
        // imageItem is only a template: it stays hidden, and InitGift clones it and activates the
        // clones as indicators.
        imageItem.SetActive(false);
        InitGift();
        SetScroll();
        // The subscription is held in disposables and ends in OnDestroy.
        GContext.OnEvent<RewardPanelClose>().Subscribe(RewardPanelClose).AddTo(disposables);
    }

    /// <summary>
    /// Rebuilding through GetPackData reads each pack's buy count again before the carousel is set
    /// up anew.
    /// </summary>
    private void RewardPanelClose(RewardPanelClose rewardPanelClose)
    {
        InitGift();
        SetScroll();
        anim.Play();
    }
    
    /// <summary>
    /// Rebuilds packItemDatas from the price level's DailyPackList and drops ids that GetPackData
    /// cannot resolve. Indicators are reused by position: with 3 existing clones and 5 resolved
    /// packs, packs 0 to 2 take the existing clones and packs 3 and 4 get new ones. Clones beyond
    /// the current pack count are left as they are.
    /// </summary>
    private void InitGift()
    {
        GContext.container.Resolve<PlayerShopData>().InitShopPackData();
        packItemDatas.Clear();
        var priceLevel = GContext.container.Resolve<PlayerData>().priceLevel;
        var packs = priceLevel.DailyPackList;
        for (int i = 0; i < packs.Count; i++)
        {
            var data = GetPackData(packs[i]);
            if (data != null)
                packItemDatas.Add(data);
        }

        for (int i = 0; i < packItemDatas.Count; i++)
        {
            var data = packItemDatas[i];
            if (i < packItemSelects.Count)
            {
                data.select = packItemSelects[i].transform.Find("Select").gameObject;
                continue;
            }

            var go = Instantiate(imageItem, imageItemParent);
            go.SetActive(true);
            packItemSelects.Add(go);
            data.select = go.transform.Find("Select").gameObject;
        }
        for (int i = 0; i < packItemDatas.Count; i++)
        {
            var data = packItemDatas[i];
            // Every indicator's Select child starts hidden; SetScroll then lights the first one
            // through SetPackData.
            data.select.SetActive(false);
        }
        // This indexes packSelects[0], so it is skipped until at least one indicator exists, from
        // this call or an earlier one.
        if (packItemSelects.Count == 0) return;
        // These three fields all come from the first indicator only: its Select image, its own
        // Image and its RedPoint child.
        RedPointSelect = packItemSelects[0].transform.Find("Select").GetComponent<Image>();
        RedPoint = packItemSelects[0].transform.GetComponent<Image>();
        RedPointFade = packItemSelects[0].transform.Find("RedPoint").GetComponent<Image>();
    }

    /// <summary>
    /// Returns null when the pack manager row or the pack row is missing, and the caller skips that
    /// id. Only the first entry of PackID is looked up. OnCenter points back to SetPackData so the
    /// carousel can change the selection.
    /// </summary>
    PackData GetPackData(int id)
    {
        var packM = GContext.container.Resolve<PlayerShopData>().TbPackManagerGetOrDefault(id);
        if (packM == null) return null;
        var pack = _tables.TbPack.GetOrDefault(packM.PackID[0]);
        if (pack == null) return null;
        return new PackData()
        {
            packM = packM,
            pack = pack,
            num = GContext.container.Resolve<PlayerShopData>().GetShopPackBuyCount(packM.ID),
            OnCenter = SetPackData
        };
    }
    
    /// <summary>
    /// Selects the first pack before building the carousel. On a rebuild the carousel starts at the
    /// last chosen item's index, otherwise at 0. With no pack there is nothing to build.
    /// </summary>
    private void SetScroll()
    {
        if (!isTopOpen || packItemDatas.Count == 0) return;
        SetPackData(packItemDatas[0]);
        panelScroll.loop = true;
        panelScroll.Init<PackItem, PackData>(itemWidth,
            giftItem,
            OnSelectGiftItem,
            packItemDatas,
            true,
            curPackItem == null ? 0 : curPackItem.index,
            2);
        // With a single pack the carousel is built but its scrolling component is disabled.
        panelScroll.enabled = packItemDatas.Count > 1;
    }

    /// <summary>
    /// Remembers the item so a later SetScroll starts at its index. For an item at local x 720, the
    /// content slides to anchored x -720 over 0.2 seconds, and the selection changes only when the
    /// tween completes.
    /// </summary>
    private void OnSelectGiftItem(PackItem item)
    {
        curPackItem = item;
        var data = item.data;
        giftContent.DOAnchorPosX(-item.transform.localPosition.x, 0.2f)
            .OnComplete(() => { SetPackData(data); });
    }

    /// <summary>
    /// Turns off the previous pack's indicator before lighting the new one. A null argument leaves
    /// no indicator lit.
    /// </summary>
    private void SetPackData(PackData data)
    {
        curPackData?.select.SetActive(false);
        curPackData = data;
        if (curPackData != null)
        {
            curPackData.select.SetActive(true);
        }
    }

    protected void OnDestroy()
    {
        disposables?.Dispose();
        // Setting the field to null after disposing lets the null-conditional call skip any later
        // dispose.
        disposables = null;
    }
}
