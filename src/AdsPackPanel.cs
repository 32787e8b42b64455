/*
 * Shows the first trigger pack of type 5 as a purchasable gift popup and keeps its remaining-time
 * label ticking. Start fills the panel through SetData, runs the base start logic and hooks the
 * close button. Only when SetData found a pack does it start SetTriggerPackTimer. The stored
 * TriggerPackBuyData and its TriggerPackManager row are read later by the timer,
 * GetShopBuyTypeData and OnSuccess. Every exit goes through OnClickClose, which destroys the
 * AdsPackPanel UI: an empty list, an expired time, a purchase or the close button.
 */
using System;
using System.Collections.Generic;
using cfg;
using GameCore;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AdsPackPanel : GiftPopupPanel
{
    protected TriggerPackManager packManager;
    protected TriggerPackBuyData curTriggerPackState;
    private List<List<int>> VIPPackList;
    private int allCount;//总个数
    private int buyCount;//购买个数
    private TMP_Text txt_packName;


    /// <summary>
    /// Pack category passed to GetTriggerPackList; 5 selects the list this panel shows.
    /// </summary>
    protected int Type = 5;
    protected override void Awake()
    {
        base.Awake();

        txt_packName = transform.Find("root/text_title").GetComponent<TMP_Text>();
    }

    protected override void Start()
    {
        // SetData runs first so the inherited pack, iAPItemList and itemDatas are already set when
        // base.Start runs.
        SetData();
        base.Start();
        btn_close.onClick.AddListener(OnClickClose);

        // curTriggerPackState stays null when SetData returned early on an empty list, so no timer
        // starts in that case.
        if (curTriggerPackState != null)
            SetTriggerPackTimer();
    }

    public void SetData()
    {
        var trigger = GContext.container.Resolve<TriggerPackData>();
        List<TriggerPackBuyData> triggerPackList = trigger.GetTriggerPackList(Type);
        if (triggerPackList.Count <= 0)
        {
            OnClickClose();
            return;
        }
        curTriggerPackState = triggerPackList[0];

        TimeSpan time = trigger.GetCurTriggerPackEndTime(curTriggerPackState);
        if (time.TotalSeconds < 0)
        {
            OnClickClose();
            return;
        }

        int packId = curTriggerPackState.ID;
        packManager = _tables.TbTriggerPackManager.GetOrDefault(packId);

        int vipLevel = curTriggerPackState.vipLevel;
        // The pack state's VIP level indexes the manager's per-level pack lists, and the first id
        // in that list picks the pack row.
        List<int> packList = packManager.VIPPackList[vipLevel];
        pack = _tables.TbPack.GetOrDefault(packList[0]);
        iAPItemList = _tables.TbIAPItemList.GetOrDefault(pack.IAPID);
        itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(pack.DropID);

        SetShowData();
        // The price is read from the event object right after Publish returns, so the buy button
        // shows whatever the event holds at that point.
        var dataSKU = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(dataSKU);
        text_buy.text = dataSKU.price;
        // Rebate is a fraction: 0.35 turns the extra tag on and formats as 35 in the best-value
        // text.
        tag_more.SetActive(pack.Rebate > 0.01);
        text_best.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", (pack.Rebate * 100).ToString("F0"));
        text_time.text = ConvertTools.ConvertTime2(time.Days, time.Hours, time.Minutes, time.Seconds);
    }

    protected override ShopBuyTypeData GetShopBuyTypeData()
    {
        return new ShopBuyTypeData() { type = ShopBuyType.TriggerPack, ID = packManager.ID };
    }

    protected override void OnSuccess()
    {
        GContext.container.Resolve<TriggerPackData>().AddTriggerPackCount(packManager.ID);

        OnClickClose();
    }

    protected override void OnBuySuccess()
    {
        OnClickClose();
    }

    public async void SetTriggerPackTimer()
    {
        DateTime now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        // The loop runs until the start of the day after now. It advances now by one second per
        // pass instead of rereading the clock. It stops early once the component is destroyed,
        // because Unity's this != null check is false then.
        var endTime = now.AddDays(1).Date;
        while (this != null && now.Ticks < endTime.Ticks)
        {
            TimeSpan time = GContext.container.Resolve<TriggerPackData>().GetCurTriggerPackEndTime(curTriggerPackState);

            if (time.TotalSeconds < 0)
            {
                OnClickClose();
                return;
            }
            text_time.text = ConvertTools.ConvertTime2(time.Days, time.Hours, time.Minutes, time.Seconds);
            await Task.Delay(1000);
            now = now.AddSeconds(1);
        }
    }

    protected void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.AdsPackPanel);
    }
}
