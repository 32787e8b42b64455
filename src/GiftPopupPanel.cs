/*
 * Base behaviour for gift-pack popups. Awake caches the shared widgets, resolves Tables and
 * captures curRedirectID once. Start wires the buy button. Derived panels are expected to fill
 * itemDatas, pack and iAPItemList and to override the virtual hooks. OnBuy takes one of two paths:
 * with no IAP item it grants itemDatas directly and calls OnSuccess, and otherwise it goes through
 * PlayerShopData.OnBuy and calls OnBuySuccess only on a true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.U2D;
using cfg;
using game;
using GameCore;
using asap.core;

public class GiftPopupPanel : MonoBehaviour
{
    protected GiftRewardAttached giftRewardAttached3;
    protected GiftRewardAttached giftRewardAttached4;

    protected List<ItemData> itemDatas = new List<ItemData>();
    protected Tables _tables;
    protected Button btn_close;
    protected Button btn_buy;
    protected TMP_Text text_buy;
    protected TMP_Text text_time;
    protected GameObject tag_more;
    protected TMP_Text text_best;
    protected TMP_Text Remaining;

    protected Pack pack;
    protected IAPItemList iAPItemList;
    protected int curRedirectID;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. Rerunning Awake here
    /// fills the cached references there too.
    /// </summary>
    private void Reset()
    {
        Awake();
    }

    protected virtual void Awake()
    {
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_buy = transform.Find("root/btn_buy/btn_green").GetComponent<Button>();
        text_buy = transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();
        giftRewardAttached3 = transform.Find("root/reward_3").GetComponent<GiftRewardAttached>();
        giftRewardAttached4 = transform.Find("root/reward_4").GetComponent<GiftRewardAttached>();
        tag_more = transform.Find("root/tag_more").gameObject;
        text_best = transform.Find("root/tag_more/text_best").GetComponent<TMP_Text>();
        Remaining = transform.Find("root/text_remaining").GetComponent<TMP_Text>();

        _tables = GContext.container.Resolve<Tables>();
        // This value is read once at Awake and is not updated if the service's value changes
        // later.
        curRedirectID = GContext.container.Resolve<IFaceUIService>().curRedirectID;
    }

    protected virtual void Start()
    {
        btn_buy.onClick.AddListener(OnBuy);
    }

    /// <summary>
    /// The button is disabled for the whole async operation, so repeated taps cannot start a second
    /// grant or purchase. It is re-enabled after either path finishes, including a purchase that
    /// returns false.
    /// </summary>
    private async void OnBuy()
    {
        btn_buy.enabled = false;
        if (iAPItemList == null)
        {
            // The grant is bracketed by two ShowData publishes, one with the items before AddItem
            // and an empty one after it.
            GContext.Publish(new ShowData(itemDatas, RewardType.Normal));
            GContext.container.Resolve<PlayerItemData>().AddItem(itemDatas);
            GContext.Publish(new ShowData());

            OnSuccess();
        }
        else
        {
            var shopBuyType = GetShopBuyTypeData();

            // The pack's DropID is passed alongside the item list, so pack must be set whenever
            // iAPItemList is set.
            if (await GContext.container.Resolve<PlayerShopData>().OnBuy(pack.DropID, shopBuyType, iAPItemList, itemDatas, RewardType.NormalOne))
            {
                OnBuySuccess();
            }
        }
        btn_buy.enabled = true;
    }

    /// <summary>
    /// The default purchase type is ShopPackDailyBuy with no ID set. Overrides supply other types
    /// and IDs.
    /// </summary>
    protected virtual ShopBuyTypeData GetShopBuyTypeData()
    {
        var shopBuyType = new ShopBuyTypeData();
        shopBuyType.type = ShopBuyType.ShopPackDailyBuy;
        return shopBuyType;
    }

    protected virtual void OnSuccess()
    {
    }

    protected virtual void OnBuySuccess()
    {
    }

    /// <summary>
    /// Chooses between the two reward layouts by item count. Three or fewer items use reward_3, so
    /// 2 items fill reward_3 and hide reward_4. Four or more use reward_4, so 5 items show only
    /// reward_4. A null or empty list leaves both layouts untouched.
    /// </summary>
    protected virtual void SetShowData()
    {
        if (itemDatas != null && itemDatas.Count > 0)
        {
            giftRewardAttached3.gameObject.SetActive(itemDatas.Count <= 3);
            giftRewardAttached4.gameObject.SetActive(itemDatas.Count > 3);

            if (itemDatas.Count <= 3)
            {
                giftRewardAttached3.SetData(itemDatas);
            }
            else
            {
                giftRewardAttached4.SetData(itemDatas);
            }
        }

        // The remaining-count text is always formatted with 1 and 1, whatever the data holds.
        Remaining.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_1", 1, 1);
    }
}
