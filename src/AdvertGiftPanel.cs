/*
 * Shows a row of VIP advert gift items, one of which is current. Awake resolves the tables and
 * shop data. Init binds each AdvertGiftItem to the TbAdConfig row at the same position and wires
 * its watch and free buttons to OnBuySuccess. StartTimer counts down to the next midnight, calls
 * SetState to mark the done, current and locked items, and restarts itself through ReStart when
 * the countdown ends. SetState stores the current item and its config in advertGiftItem and
 * curAdConfig. The button callbacks and OnBuySuccess read those two fields, so SetState must run
 * before any claim.
 */
using System;
using UnityEngine;
using TMPro;
using asap.core;
using game;
using GameCore;
using UniRx;
using cfg;

public class AdvertGiftPanel : MonoBehaviour
{
    cfg.Tables _tables;
    PlayerShopData shopData;

    TMP_Text text_time;

    AdvertGiftItem[] advertGiftItems;
    Timer timer;

    IDisposable ads;
    AdConfig curAdConfig;
    AdvertGiftItem advertGiftItem;
    AdvertPopupType _curOpenAdType;



    private void Awake()
    {
        _tables = GContext.container.Resolve<cfg.Tables>();
        shopData = GContext.container.Resolve<PlayerShopData>();

        text_time = transform.Find("title2/bg_time/text_info").GetComponent<TMP_Text>();
        advertGiftItems = transform.GetComponentsInChildren<AdvertGiftItem>();

    }

    // Start is called before the first frame update
    protected void Start()
    {
        Init();
        StartTimer();
    }

    void Init()
    {

        // Row i of TbAdConfig configures item i, so the table needs at least as many rows as there
        // are AdvertGiftItem children.
        var list = _tables.TbAdConfig.DataList;
        int vip = (int)GContext.container.Resolve<PlayerData>().vip;

        for (int i = 0; i < advertGiftItems.Length; i++)
        {
            var itemConfig = list[i];
            var itemConfig2 = _tables.TbDrop.GetOrDefault(itemConfig.Reward);
            var item = _tables.TbItemDropPackage.GetOrDefault(itemConfig.Reward);

            advertGiftItems[i].adConfig = itemConfig;
            // For example, a player at vip 3 with VipFree 2 gets true, which later shows the free
            // button instead of the watch button.
            advertGiftItems[i].vipFree = vip >= itemConfig.VipFree;

            // The callback reads curAdConfig when it runs, not itemConfig, so it rewards whichever
            // item SetState last made current.
            advertGiftItems[i].btn_watch.SetData(new Action(() =>
            {
                shopData.AddAdvertCount(curAdConfig.Reward);
                OnBuySuccess();

            }), AdvertPopupType.Shop);

            advertGiftItems[i].btn_free.onClick.AddListener(OnBuySuccess);

            // The display reads ItemDisplay[0], and ItemDisplay[1] only when the package has a
            // second display entry.
            if (item.ItemDisplay.Count > 0)
            {
                //获取数量
                var itemCount = GContext.container.Resolve<PlayerItemData>().ShowItemDropPackage(item);

                // itemCount is read in parallel with ItemDisplay, so entry 0 or 1 gives the amount
                // for the display entry with the same index.
                advertGiftItems[i].rewardItem1.SetData(item.ItemDisplay[0], itemCount[0], true);
                if (item.ItemDisplay.Count > 1)
                    advertGiftItems[i].rewardItem2.SetData(item.ItemDisplay[1], itemCount[1], true);
            }
        }

    }
    async void ReStart()
    {
        // After the countdown ends, this waits half a second and then builds a new countdown for
        // the following day.
        await Awaiters.Seconds(0.5f);
        StartTimer();
    }

    void SetState()
    {
        // This runs on every StartTimer and after every claim, and it resets the shop's advert
        // count before the items are re-marked.
        shopData.ClearAdvertCount();

        // For example, index 1 with three items marks item 0 done, item 1 current and item 2
        // locked. If index is at or past the item count, no item is current and curAdConfig keeps
        // its previous value.
        int index = shopData.VIPAdPackData.index;
        for (int i = 0; i < advertGiftItems.Length; i++)
        {
            advertGiftItems[i].current.SetActive(i == index);
            advertGiftItems[i].done.SetActive(i < index);
            advertGiftItems[i].unlock.SetActive(i > index);
            advertGiftItems[i].unlock2.SetActive(i > index);

            if (i == index)
            {
                advertGiftItem = advertGiftItems[i];
                advertGiftItem.btn_free.gameObject.SetActive(advertGiftItem.vipFree);
                advertGiftItem.btn_watch.gameObject.SetActive(!advertGiftItem.vipFree);
                curAdConfig = advertGiftItems[i].adConfig;
            }
        }
    }

    void StartTimer()
    {
        // Cancelling the previous timer first keeps only one countdown attached.
        if(timer!=null)
        {
            timer.Cancel();
            timer = null;
        }
        
        // now.Date plus one day is the next midnight on the offset clock. For example, at 22:30 ts
        // is 1.5 hours.
        DateTime now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        DateTime time = now.Date;

        DateTime newTime = time.AddDays(1);

        TimeSpan ts = newTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());

        SetState();


        // On each update the remaining time is recomputed from the clock rather than from elapsed,
        // and it is shown inside the localized refresh label.
        timer = this.AttachTimer((float)ts.TotalSeconds, ReStart, elapsed =>
        {
            TimeSpan ts = newTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());

            text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_refresh", "<size=40>" + ConvertTools.ConvertTime2(ts) + "</size>");
        },false, true);
    }

    /// <summary>
    /// The watch button is disabled and any earlier subscription is dropped. The panel then
    /// subscribes to AdsResult before it shows the rewarded ad, so that the result is caught.
    /// </summary>
    void OnClickGet()
    {
        advertGiftItem.btn_watch.enabled =false;

        AdsDispose();

        ads = GContext.OnEvent<AdsResult>().Subscribe(SetResult);
        _curOpenAdType = AdvertPopupType.Shop;
        GContext.container.Resolve<IAdsService>().ShowRewarded(_curOpenAdType);
    }

    void SetResult(AdsResult adsResult)
    {
        // The panel unsubscribes before it handles the result, so only one result is handled per
        // request. It grants the reward only when Result is 0 and the type is Shop.
        AdsDispose();

        advertGiftItem.btn_watch.enabled = true;
        if (adsResult.Result==0 && adsResult.Type == AdvertPopupType.Shop)
        {
            shopData.AddAdvertCount(curAdConfig.Reward);
            OnBuySuccess();
        }
    }

    /// <summary>
    /// _curOpenAdType is reset only when a subscription existed.
    /// </summary>
    void AdsDispose()
    {
        if (ads != null)
        {
            _curOpenAdType = AdvertPopupType.None;
            ads.Dispose();
            ads = null;
        }
    }

    void OnBuySuccess()
    {
        // Order matters here: the reward comes from the current curAdConfig, and SetVIPPackNext
        // runs before SetState so that the highlight moves to the next item.
        GContext.container.Resolve<PlayerItemData>().AddItemByDrop(curAdConfig.Reward,true, RewardType.Normal, false);
        shopData.SetVIPPackNext();

        GContext.Publish(new ShowData());

        SetState();
        shopData.SetAdvRedPoint();
    }

    protected void OnDestroy()
    {
        // Cancelling the timer stops its update callback from writing to text_time after the panel
        // is gone.
        if (timer != null)
        {
            timer.Cancel();
        }
    }
}
