/*
 * Shows one pack of a chain offer: its rewards, price and buy button, with status 0 for bought, 1
 * for buyable now and 2 for locked. Awake caches the child views and hooks the button. SetData
 * fills them and publishes an SKU event to get the price. A click checks that the pack is the
 * current one, passes the purchase to PlayerShopData and reports success through the given
 * callback. SetReceived switches the view to bought without new data.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack of the 1A2 popup (GiftPopupPanel_11_sub). Status 0: bought, 1: the current pack that
/// can be bought, 2: locked until the packs before it are bought.
/// </summary>
public class GiftOneAddTwoItem : MonoBehaviour
{
    private List<RewardItemNew> rewards = new List<RewardItemNew>();
    private Button btn_buy;
    private TMP_Text text_buy;
    private GameObject done;
    private GameObject lockGo;

    private Action onBuySuccess;
    private int dropID;
    private IAPItemList iAPItemList;
    private int status;
    private int index;
    private List<ItemData> itemDatas;

    private void Awake()
    {
        Transform rewardRoot = transform.Find("reward");
        for (int i = 0; i < rewardRoot.childCount; i++)
        {
            rewards.Add(rewardRoot.GetChild(i).GetComponent<RewardItemNew>());
        }
        btn_buy = transform.Find("btn_buy/btn_green").GetComponent<Button>();
        text_buy = transform.Find("btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        done = transform.Find("done").gameObject;
        lockGo = transform.Find("btn_buy/btn_green/Ani_Container/p_text/lock").gameObject;
        btn_buy.onClick.AddListener(OnClickBuy);
    }

    public void SetData(Action onBuySuccess, int dropID, int iapID, int status, int index, List<ItemData> itemDatas)
    {
        this.onBuySuccess = onBuySuccess;
        this.dropID = dropID;
        this.status = status;
        this.index = index;
        this.itemDatas = itemDatas;
        iAPItemList = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(iapID);

        for (int i = 0; i < rewards.Count; i++)
        {
            // Reward slots beyond the item count are hidden; for example, 2 items with 3 slots
            // leave the third slot off.
            rewards[i].gameObject.SetActive(i < itemDatas.Count);
            if (i < itemDatas.Count)
            {
                rewards[i].SetData(itemDatas[i], true, false, false);
                rewards[i].SetReceived(status == 0);
            }
        }

        var skuDetailDataEvent = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(skuDetailDataEvent);
        // The label takes whatever price the event carries once Publish returns.
        text_buy.text = skuDetailDataEvent.price;

        done.SetActive(status == 0);
        btn_buy.gameObject.SetActive(status != 0);
        // A locked pack still shows its button, with a lock icon, so a click reaches the check in
        // OnClickBuy.
        lockGo.SetActive(status == 2);
    }

    /// <summary>
    /// 购买成功后显示已领取
    /// </summary>
    public void SetReceived()
    {
        status = 0;
        done.SetActive(true);
        btn_buy.gameObject.SetActive(false);
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].SetReceived(true);
        }
    }

    private async void OnClickBuy()
    {
        FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
        // Only the current pack can be bought; later packs stay locked.
        if (status != 1 || fishingEventData.GetPack1A2Index() != index)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_30"));
            return;
        }

        // The button is disabled during the purchase so repeated taps do not start a second buy,
        // and it is re-enabled after OnBuy returns.
        btn_buy.enabled = false;
        var shopBuyType = new ShopBuyTypeData();
        shopBuyType.type = ShopBuyType.EventPack;
        shopBuyType.ID = fishingEventData.Pack1A2Data.lastID;
        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(dropID, shopBuyType, iAPItemList, itemDatas, RewardType.Normal))
        {
            onBuySuccess?.Invoke();
        }
        btn_buy.enabled = true;
    }
}
