/*
 * Runs a two-step event pack popup driven by the index from FishingEventData.GetPack1A1Index. At 0
 * the first pack is buyable and the second is locked. At 1 the first pack shows as done and the
 * second can be claimed. At 2 or more the popup closes. The first pack is paid through IAP, while
 * the second is granted locally for free. Awake collects reward slots from child order. Start
 * attaches the end-time countdown and fills both packs. A successful first purchase re-runs
 * SetData so the same panel moves to the next state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCore;
using asap.core;
using cfg;
using game;
using DG.Tweening;
using System;

public class GiftPopupPanel_10_sub : MonoBehaviour
{
    private List<RewardItemNew> items1 = new List<RewardItemNew>();
    private List<RewardItemNew> items2 = new List<RewardItemNew>();

    private Button btn_close;
    private TMP_Text text_time;

    private Tables _tables;


    private Transform rewardRoot1;
    private List<ItemData> itemData1;
    private Pack pack1;
    private IAPItemList iAPItemList1;
    private Button btn_buy1;
    private TMP_Text text_buy1;
    private GameObject done1;
    private GameObject lockGo2;

    private Transform rewardRoot2;
    private List<ItemData> itemData2;
    private Pack pack2;
    private Button btn_buy2;

    private FishingEventData fishingEventData;

    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();

        // Every child of the reward root must carry a RewardItemNew component, and the number of
        // slots equals the child count.
        rewardRoot1 = transform.Find("gift1/Item/reward");
        int childCount = rewardRoot1.childCount;
        for (int i = 0; i < childCount; i++)
        {
            items1.Add(rewardRoot1.GetChild(i).GetComponent<RewardItemNew>());
        }
        btn_buy1 = transform.Find("gift1/Item/btn_buy/btn_green").GetComponent<Button>();
        text_buy1 = transform.Find("gift1/Item/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();


        rewardRoot2 = transform.Find("gift2/Item/reward");
        childCount = rewardRoot2.childCount;
        for (int i = 0; i < childCount; i++)
        {
            items2.Add(rewardRoot2.GetChild(i).GetComponent<RewardItemNew>());
        }
        btn_buy2 = transform.Find("gift2/Item/btn_buy/btn_green").GetComponent<Button>();
        done1 = transform.Find("gift1/Item/done").gameObject;
        lockGo2 = transform.Find("gift2/Item/btn_buy/btn_green/Ani_Container/p_text/lock").gameObject;
    }

    protected void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);

        SetEndTime();
        SetData();
        btn_buy1.onClick.AddListener(OnBuy1);
        btn_buy2.onClick.AddListener(OnBuy2);
    }

    private void SetData()
    {
        var pack1A1Index = fishingEventData.GetPack1A1Index();
        // OnBuy2 sets the index to 2 once both packs are taken, so on reaching 2 the panel closes
        // instead of rendering.
        if (pack1A1Index >= 2)
        {
            OnClickClose();
            return;
        }

        var currentManager = fishingEventData.Get1A1EventPackManager();
        // With no manager, SetData returns early and leaves every widget as authored.
        if (currentManager == null)
        {
            return;
        }
        // vipLevel from Pack1A1Data selects the pack list. Entry 0 is the paid pack and entry 1 is
        // the free pack.
        List<int> packList = currentManager.VIPPackList[fishingEventData.Pack1A1Data.vipLevel];
        // At index 0 the buy button and the second pack's lock are shown and the done mark is
        // hidden. At index 1 the opposite holds.
        done1.SetActive(pack1A1Index != 0);
        btn_buy1.gameObject.SetActive(pack1A1Index == 0);
        lockGo2.SetActive(pack1A1Index == 0);

        pack1 = _tables.TbPack.GetOrDefault(packList[0]);
        iAPItemList1 = _tables.TbIAPItemList.GetOrDefault(pack1.IAPID);
        itemData1 = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(pack1.DropID);
        int itemCount = itemData1.Count;
        // Slots beyond the drop's item count are hidden. For example, 5 slots with 3 items hide
        // slots 3 and 4.
        for (int i = 0; i < items1.Count; i++)
        {
            items1[i].gameObject.SetActive(i < itemCount);
            if (i < itemCount)
            {
                items1[i].SetData(itemData1[i],true,false,false);
                // At index 1 the first pack's items are marked as received.
                items1[i].SetReceived(pack1A1Index != 0);
            }
        }

        // The price label shows whatever the event's price field holds after Publish returns.
        var skuDetailDataEvent = new SKUDetailDataEvent(iAPItemList1);
        GContext.Publish(skuDetailDataEvent);
        text_buy1.text = skuDetailDataEvent.price;

        pack2 = _tables.TbPack.GetOrDefault(packList[1]);
        itemData2 = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(pack2.DropID);
        itemCount = itemData2.Count;
        for (int i = 0; i < items2.Count; i++)
        {
            items2[i].gameObject.SetActive(i < itemCount);
            if (i < itemCount)
            {
                items2[i].SetData(itemData2[i],true,false,false);
            }
        }
    }

    /// <summary>
    /// The purchase is recorded as an EventPack tagged with Pack1A1Data.lastID. After success,
    /// SetData re-reads the index and redraws, or closes the panel if the index has reached 2.
    /// </summary>
    private async void OnBuy1()
    {
        btn_buy1.enabled = false;
        var shopBuyType = new ShopBuyTypeData();
        shopBuyType.type = ShopBuyType.EventPack;
        shopBuyType.ID = fishingEventData.Pack1A1Data.lastID;
        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(pack1.DropID, shopBuyType, iAPItemList1, itemData1, RewardType.NormalOne))
        {
            SetData();
        }
        btn_buy1.enabled = true;
    }

    /// <summary>
    /// The free pack is refused with a toast while the first pack is unbought (index 0). Otherwise
    /// its items are granted locally, the index is set to 2 and the popup closes.
    /// </summary>
    private void OnBuy2()
    {
        var pack1A1Index = fishingEventData.GetPack1A1Index();
        if (pack1A1Index == 0)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_30"));
            return;
        }

        GContext.Publish(new ShowData(itemData2, RewardType.Normal));
        GContext.container.Resolve<PlayerItemData>().AddItem(itemData2);
        GContext.Publish(new ShowData());

        GContext.container.Resolve<FishingEventData>().SetPack1A1Index(2);
        GameCore.UIManager.Instance.DestroyUI(UITypes.GiftPopupPanel_10);
    }

    /// <summary>
    /// The timer length is the gap between the event end time and now. For example, an end 90
    /// seconds away gives a 90-second timer. On completion the popup closes.
    /// </summary>
    private void SetEndTime()
    {
        var endTime = fishingEventData.GetEvent1A1EndTime();
        var timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();

        double time = timeSpan.TotalSeconds;

        this.AttachTimer((float)time,
            () =>
            {
                OnClickClose();
            },
            (float elapsed) =>
            {
                // Each update recomputes the remaining span from the clock rather than from the
                // elapsed value. With 90 seconds left, the text is built from 0 days, 0 hours, 1
                // minute and 30 seconds.
                var remaining = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                text_time.text = ConvertTools.ConvertTime2(remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);
            }, ignoreTimeScale: false, unscaleTimeIfPaused: true);
    }

    private void OnClickClose()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.GiftPopupPanel_10);
    }
}
