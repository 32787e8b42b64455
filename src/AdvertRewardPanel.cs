/*
 * Shows the daily gift pack from the player's DailyGiftPackList that is open at the current time
 * of day. Start takes the first pack in the list, and SetTimer may then switch to the pack whose
 * daily window contains now. SetRewardItems shows that pack's drop, and SetBuy picks the free
 * button, the advert button or the cooldown from num, the claim count. When the window ends,
 * ReStart resets the shop pack data and rebuilds the panel for the next window. Each claim goes
 * through OnBuySuccess.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using asap.core;
using game;
using cfg;
using GameCore;

public  class AdvertRewardPanel : MonoBehaviour
{
    cfg.Tables _tables;
    cfg.ShopPackManager packM;

    cfg.Pack pack;

    /// <summary>
    /// num counts claims of the current pack: 0 offers the free claim, 1 offers the advert claim or
    /// a second free claim, and more than 1 shows the cooldown.
    /// </summary>
    int num;

    RewardItemNew[] rewardItems;
    GameObject cd;
    TMP_Text text_time;
    Button btn_buy;
    AdvertButton btn_advert;
    PlayerShopData shopData;
    Timer timer;
    List<GameCore.ItemData> itemDataGift;

    cfg.Daily daily;

    void Awake()
    {
        shopData = GContext.container.Resolve<PlayerShopData>();
        _tables = GContext.container.Resolve<cfg.Tables>();

        rewardItems = transform.Find("reward_panel").GetComponentsInChildren<RewardItemNew>();

        cd = transform.Find("reward_panel/cd").gameObject;
        text_time = transform.Find("reward_panel/cd/text_time").GetComponent<TMP_Text>();
        btn_buy = transform.Find("reward_panel/btn_free/btn_green").GetComponent<Button>();
        btn_advert = transform.Find("reward_panel/AdvertBtn").GetComponent<AdvertButton>();
    }

    void Start()
    {
        btn_buy.onClick.AddListener(OnBuySuccess);
        // Before the shared success path runs, the advert claim records an advert count against
        // packM.ID.
        btn_advert.SetData(() =>
        {
            shopData.AddAdvertCount(packM.ID);
            OnBuySuccess();
        } , AdvertPopupType.Chest);

        int packID = GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftPackList[0];
        packM = shopData.TbPackManagerGetOrDefault(packID);
        pack = _tables.TbPack.GetOrDefault(packM.PackID[0]);
        num = shopData.GetShopPackBuyCount(packM.ID);

        // SetTimer runs first because it may replace packM and pack. SetRewardItems needs
        // pack.DropID, and SetBuy needs num.
        SetTimer();
        SetRewardItems();
        SetBuy();

    }

    void OnBuySuccess()
    {
        // The local num is raised here, and the shop's daily counts for the display key and for
        // the pack are then raised as well.
        num++;

        shopData.AddShopPackDailyBuyCount("DailyGiftDisplay");
        shopData.AddShopPackDailyBuyCount(packM.ID,1,true);

        GContext.Publish(new ShowData(itemDataGift));
        // The items shown are itemDataGift, the list built by the last SetRewardItems, so that
        // call must run before any claim.
        GContext.container.Resolve<PlayerItemData>().AddItem(itemDataGift, false);
        GContext.Publish(new ShowData());
        SetBuy();
        shopData.SetAdvRedPoint();

        using GEvent ge = GEvent.GameEvent("item_change", false);
        ge.AddContent("item_id", GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftDisplay)
            .AddContent("state_info", "get")
            .AddContent("get_times", shopData.GetShopPackBuyCount("DailyGiftDisplay"))
            .AddContent("change_num", 1);
    }

    void SetTimer()
    {
        DateTime now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());

        daily = packM.TimeDefinition as  cfg.Daily;

        var PackList = GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftPackList;

        // The scan stops at the first missing manager or at the first pack whose window contains
        // now. If no window matches, packM stays as it was, but daily holds the last pack checked.
        for (int i = 0; i < PackList.Count; i++)
        {
            int packID = PackList[i];
            var iSManager = shopData.TbPackManagerGetOrDefault(packID);
            if(iSManager == null)
            {
                break;
            }
                
            daily = iSManager.TimeDefinition as cfg.Daily;

            // The start time is inclusive and the end time is exclusive. For example, StartTime 0
            // and EndTime 43200 match 10:00 but not 12:00.
            if (TimeSpan.FromSeconds(daily.StartTime) <= now.TimeOfDay && TimeSpan.FromSeconds(daily.EndTime) > now.TimeOfDay)
            {
                packM = iSManager;
                pack = _tables.TbPack.GetOrDefault(packM.PackID[0]);
                num = shopData.GetShopPackBuyCount(iSManager.ID);
                break;
            }
        }



        // For example, EndTime 43200 at 11:30 gives 0:30:00.
        TimeSpan ts = TimeSpan.FromSeconds(daily.EndTime) - now.TimeOfDay;

        text_time.text = ConvertTools.ConvertTime2(0, ts.Hours, ts.Minutes, ts.Seconds);

        // A timer is attached only when none exists. ReStart clears it so that a new one can be
        // attached.
        if (timer == null)
        {
            timer = this.AttachTimer((float)ts.TotalSeconds, ReStart, elapsed =>
            {

                // The update lambda captures now and ts and reads the daily field, so each tick
                // recomputes the time left in the current window.
                now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
                ts = TimeSpan.FromSeconds(daily.EndTime) - now.TimeOfDay;
                text_time.text = ConvertTools.ConvertTime2(0, ts.Hours, ts.Minutes, ts.Seconds);
            }, false, true);
        }
    }

    void SetRewardItems()
    {
        itemDataGift = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(pack.DropID);

        // Slots beyond the number of drop items are hidden.
        for (int i = 0; i < rewardItems.Length; i++)
        {

            if (i < itemDataGift.Count)
            {
                rewardItems[i].gameObject.SetActive(true);
                rewardItems[i].SetData(itemDataGift[i], true,false,false);
            }
            else
            {
                rewardItems[i].gameObject.SetActive(false);
            }

        }
    }

    void SetBuy()
    {

        // The VIP threshold comes from the first TbAdConfig row. At or above it, both claims are
        // free and the advert button is hidden. Below it, the first claim is free and the second
        // needs an advert.
        if (_tables.TbAdConfig.DataList[0].VipFree <= GContext.container.Resolve<PlayerData>().vip)
        {
            btn_buy.gameObject.SetActive(num <= 1);
            btn_advert.gameObject.SetActive(false);
        }
        else
        {
            btn_buy.gameObject.SetActive(num == 0);
            btn_advert.gameObject.SetActive(num == 1);
        }

        // After two claims, both buttons are hidden and the cooldown is shown.
        cd.gameObject.SetActive(num > 1);
    }

    void ReStart()
    {
        // The finished timer is cleared so that SetTimer attaches a fresh one for the next window.
        timer.Cancel();
        timer = null;


        shopData.InitShopPackData();

        // num is set to 0 after InitShopPackData, so the new window starts with the free claim.
        num = 0;
        SetBuy();
        SetTimer();
        SetRewardItems();

    }
}
