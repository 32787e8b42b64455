/*
 * Drives one scrollable daily shop pack card whose visible state is derived from a PackData. Awake
 * caches child widgets by path, and OnInit builds the countdown, the reward icons and then the buy
 * or sold-out state, in that order. Buying goes through PlayerShopData.OnBuy and only bumps the
 * purchase count on success. When the daily window ends, the timer calls ReStart, which resets
 * shop data and the count and rebuilds the card. OffsetX reports the card to its owner through
 * OnCenter once it scrolls near the centre.
 */
using System.Collections.Generic;
using Castle.Core.Internal;
using Coffee.UIExtensions;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class PackItem : PanelItemBase<PackData>
{
    public Image              banner;
    public RewardItemNew[]    rewardItems;
    public TMPro.TMP_Text     text_limit;
    public TMPro.TMP_Text     text_time;
    public Button             btn_buy;
    public TMPro.TMP_Text     text_buy;
    private TMPro.TMP_Text    txt_name;
    private GameObject        go_soldOut;
    private Timer             timer;
    private IAPItemList       iAPItemList;
    private List<ItemData>    itemDataGift;
    private Daily             daily;
    /// <summary>
    /// Paths are fixed in the prefab, so renaming a child breaks these lookups with a null
    /// reference; rewardItems takes every RewardItemNew under reward_panel, in hierarchy order.
    /// </summary>
    private void Awake()
    {
        banner         = transform.Find("reward_panel/bg").GetComponent<Image>();
        rewardItems    = transform.Find("reward_panel").GetComponentsInChildren<RewardItemNew>();
        txt_name       = transform.Find("reward_panel/text_title").GetComponent<TMPro.TMP_Text>();
        text_limit     = transform.Find("reward_panel/text_left_time").GetComponent<TMPro.TMP_Text>();
        text_time      = transform.Find("reward_panel/text_time").GetComponent<TMPro.TMP_Text>();
        btn_buy        = transform.Find("reward_panel/btn_purchase/btn_green").GetComponent<Button>();
        text_buy       = transform.Find("reward_panel/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMPro.TMP_Text>();
        go_soldOut     = transform.Find("reward_panel/soldout").gameObject;
    }

    private void Start()
    {
        btn_buy.onClick.AddListener(OnClickBuy);
    }

    /// <summary>
    /// SetTimer runs first because it reads data.packM.TimeDefinition; all three steps assume data
    /// is already assigned.
    /// </summary>
    public override void OnInit()
    {
        
        SetTimer();
        
        SetRewardItems();
        
        SetBuy();
    }

    /// <summary>
    /// Fills slots in order from the drop's items and hides any slot beyond the item count, so 5
    /// slots with 3 items leaves slots 3 and 4 hidden.
    /// </summary>
    private void SetRewardItems()
    {
        itemDataGift = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(data.pack.DropID, -1);
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (i < itemDataGift.Count)
            {
                rewardItems[i].SetData(itemDataGift[i]);
            }
            else
            {
                rewardItems[i].gameObject.SetActive(false);
            }
        }
    }

    private void SetBuy()
    {
        if (data!=null)
        {
            txt_name.text = LocalizationMgr.GetText(data.pack.Title_l10n_key);
            btn_buy.enabled = true;
            //计算剩余数量
            int val = data.packM.MaxPurchaseNew - data.num;
            if (val <= 0)
            {
                val = 0;
            }
            text_limit.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_1", val, data.packM.MaxPurchaseNew);

            iAPItemList = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(data.pack.IAPID);
            // Sold out once the count reaches the cap; the whole purchase button group is hidden,
            // not just disabled.
            if (data.num >= data.packM.MaxPurchaseNew)
            {
                btn_buy.transform.parent.gameObject.SetActive(false);
                go_soldOut.SetActive(true);
            }
            else
            {
                btn_buy.transform.parent.gameObject.SetActive(true);
                go_soldOut.SetActive(false);
                // The price string is read from the event object right after publishing it.
                var sku = new SKUDetailDataEvent(iAPItemList);
                GContext.Publish(sku);
                text_buy.text = sku.price;
            }
        }
    }

    private async void OnClickBuy()
    {
        if(data == null) return;
        
        // Disabled for the whole await so repeated taps cannot start a second purchase; it is
        // re-enabled whether or not the buy succeeds.
        btn_buy.enabled = false;
        
        // The key is the manager ID and endDay is today's UTC day of month, tying the purchase to
        // the current daily window.
        var type = new ShopBuyTypeData()
        {
            type  = ShopBuyType.ShopPackDailyBuy,
            key   = data.packM.ID.ToString(),
            endDay = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()).Day,
        };
        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(data.pack.DropID, type, iAPItemList, itemDataGift, game.RewardType.NormalOne))
        {
            OnBuySuccess();
        }
        
        btn_buy.enabled = true;
    }

    /// <summary>
    /// Only increments the count; the limit text and sold-out state change when SetBuy next runs.
    /// </summary>
    void OnBuySuccess()
    {
        data.num++;
    }
    
    private void SetTimer()
    {
        var now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        daily      = data.packM.TimeDefinition as Daily;
        // daily.EndTime is seconds since midnight, so an EndTime of 86400 at 23:00 UTC gives a
        // one-hour span.
        System.TimeSpan ts = System.TimeSpan.FromSeconds(daily.EndTime) - now.TimeOfDay;
        text_time.text  = ConvertTools.ConvertTime2(0, ts.Hours, ts.Minutes, ts.Seconds);
        
        // The timer is created only when none exists, so calling OnInit again does not stack
        // timers; ReStart clears it before rebuilding.
        if (timer == null)
        {
            timer = this.AttachTimer((float)ts.TotalSeconds, ReStart, elapsed =>
            {
                now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
                ts         = System.TimeSpan.FromSeconds(daily.EndTime) - now.TimeOfDay;
                text_time.text = ConvertTools.ConvertTime2(0, ts.Hours, ts.Minutes, ts.Seconds);
                // The per-tick check restarts as soon as the remaining span reaches zero, in case
                // the tick passes the end before the timer's own completion fires.
                if (ts.TotalSeconds < 0.0001f)
                {
                    ReStart();
                }
            });
        }
    }

    /// <summary>
    /// Cancels and clears the timer first so SetTimer can attach a fresh one for the next window,
    /// then resets the count to zero before SetBuy redraws.
    /// </summary>
    private void ReStart()
    {
        timer.Cancel();
        timer = null;
        GContext.container.Resolve<PlayerShopData>().InitShopPackData();
        data.num = 0;
        SetBuy();
        SetTimer();
    }

    /// <summary>
    /// The card counts as centred while its offset is under half its width, e.g. width 400 and
    /// offset 150 invokes OnCenter.
    /// </summary>
    public override void OffsetX(float _offsetX, float width)
    {
        if (Mathf.Abs(_offsetX) < width / 2)
        {
            data.OnCenter.Invoke(data);
        }
    }
}
