/*
 * Energy trigger-pack popup built on GiftPopupPanel. It loads packs of type 1 ordered from newest
 * time to oldest, starting on the first one or on the redirect target. The pack shown is chosen by
 * how often the pack named by lastID was bought. SetData fills the title, price, rebate tag and
 * countdown. A purchase or an expiry removes the pack and re-runs Init, and an empty list
 * publishes a close event through OnClickClose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GiftPopupPanel_Energy:GiftPopupPanel
{
    protected TriggerPackManager packManager;
    protected TriggerPackBuyData curTriggerPackState=null;
    private List<TriggerPackBuyData> triggerPackDic;
    private int index;
    private int allCount;
    private TMP_Text txt_packName;
    
    protected virtual int Type => 1;
    
    protected override void Awake()
    {
        base.Awake();
        txt_packName=transform.Find("root/text_title").GetComponent<TMP_Text>();
    }

    protected override void Start()
    {
        triggerPackDic=ContainerExtensions.Resolve<TriggerPackData>(GContext.container).GetTriggerPackList(Type);
        if (triggerPackDic.Count <= 0)
        {
            OnClickClose();
            return;
        }
        // Descending time order puts the most recent pack at index 0, the default.
        triggerPackDic.Sort((a,b)=>b.time.CompareTo(a.time));
        index=0;
        if (curRedirectID > 0)
        {
            for (int i = 0; i < triggerPackDic.Count; i++)
            {
                if (triggerPackDic[i].ID == curRedirectID)
                {
                    index = i;
                    break;
                }
            }
        }
        base.Start();
        btn_close.onClick.AddListener(OnClickClose);
        SetTriggerPackTimer();
    }

    void Init()
    {
        allCount = triggerPackDic.Count;
        if (allCount <= 0)
        {
            OnClickClose();
            return;
        }
        if (index >= allCount)
        {
            index = 0;
        }
        SetData();
    }

    /// <summary>
    /// Uses the purchase count of lastID as a 1-based position clamped to 1 through the list
    /// length. Example: 0 purchases pick the first pack, and 5 purchases with 3 packs pick the
    /// third.
    /// </summary>
    protected virtual void SetPack()
    {
        int vipLevel=curTriggerPackState.vipLevel;
        int packIndex=ContainerExtensions.Resolve<PlayerShopData>(GContext.container).
            GetShopPackBuyCount(curTriggerPackState.lastID);

        List<int> vipPackList = packManager.VIPPackList[vipLevel];
        if (packIndex > vipPackList.Count)
        {
           packIndex = vipPackList.Count;
        }else if (packIndex <= 0)
        {
            packIndex = 1;
        }
        pack = _tables.TbPack.GetOrDefault(vipPackList[packIndex - 1]);
    }
    
    public void SetData()
    {
        curTriggerPackState = triggerPackDic[index];
        int triggerPackID = curTriggerPackState.ID;
        packManager = _tables.TbTriggerPackManager.GetOrDefault(triggerPackID);
        SetPack();
        
        iAPItemList = _tables.TbIAPItemList.GetOrDefault(pack.IAPID);

        this.itemDatas = ContainerExtensions.Resolve<PlayerItemData>(GContext.container).GetItemDataByDropIdAndType(this.pack.DropID,-1);
        
        SetShowData();
        
        SKUDetailDataEvent e = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(e);
        text_buy.text = e.price;
        // The tag shows for rebates above 1%, and the text rounds to a whole percent (0.256 shows
        // 26).
        tag_more.SetActive(pack.Rebate > 0.01);
        text_best.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", (pack.Rebate *100).ToString("F0"));
        TimeSpan timeSpan = ContainerExtensions.Resolve<TriggerPackData>(GContext.container).GetCurTriggerPackEndTime(curTriggerPackState);
        if (timeSpan.TotalSeconds < 0)
        {
            triggerPackDic.Remove(curTriggerPackState);
            Init();
        }
        text_time.text = ConvertTools.ConvertTime2(timeSpan.Days,timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        
        txt_packName.text = LocalizationMgr.GetText(pack.Title_l10n_key);
    }

    protected override ShopBuyTypeData GetShopBuyTypeData()
    {
        return new ShopBuyTypeData
        {
            type = ShopBuyType.TriggerPack,
            ID = packManager.ID
        };
    }

    /// <summary>
    /// Unlike OnBuySuccess, this path also raises the trigger-pack count for this manager before
    /// removing the pack.
    /// </summary>
    protected override void OnSuccess()
    {
        ContainerExtensions.Resolve<TriggerPackData>(GContext.container).AddTriggerPackCount(packManager.ID);
        triggerPackDic.Remove(curTriggerPackState);
        Init();
    }

    protected override void OnBuySuccess()
    {
        triggerPackDic.Remove(curTriggerPackState);
        Init();
    }

    /// <summary>
    /// Same per-second countdown loop as the base panel, driving this class's own list and index.
    /// </summary>
    public async void SetTriggerPackTimer()
    {
        Init();
        DateTime now = ZZTimeHelper.UtcNow().UtcNowOffset();
        DateTime tomorrow = now.AddDays(1).Date;
        while (this != null && now.Ticks < tomorrow.Ticks)
        {
            TimeSpan timeSpan = ContainerExtensions.Resolve<TriggerPackData>(GContext.container).GetCurTriggerPackEndTime(curTriggerPackState);
            if (timeSpan.TotalSeconds < 0)
            {
                triggerPackDic.Remove(curTriggerPackState);
                Init();
            }
            text_time.text = ConvertTools.ConvertTime2(timeSpan.Days,timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            await Task.Delay(1000);
            now.AddSeconds(1);
        }
        if (this != null && now.Ticks >= tomorrow.Ticks)
        {
            SetTriggerPackTimer();
        }
    }

    /// <summary>
    /// Closing is signalled by publishing an event with isClose set, not by destroying the UI here.
    /// </summary>
    protected virtual void OnClickClose()
    {
        GContext.Publish(new GiftPopupPanelEnergyEvent{isClose = true});
    }
}
/// <summary>
/// Published by the energy popup when it is to close.
/// </summary>
public class  GiftPopupPanelEnergyEvent
{
    public bool isClose;
}
