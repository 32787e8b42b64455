/*
 * Shows one ad ticket bundle for sale. Awake finds the UI parts and wires the buy and item-info
 * buttons. SetData stores the ShopToken, shows its Number, looks up its IAP entry and fills in the
 * price. OnBuy grants Number of TokenID through PlayerShopData.OnBuy. SetData must run before
 * OnBuy, because OnBuy reads shopToken and iAPItemList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using game;
using GameCore;
using TMPro;
using UnityEngine.UI;

using cfg;

public class AdvertShopSlot : MonoBehaviour
{
    Button btn_buy;
    Image bg;
    TMP_Text text_num;
    TMP_Text text_price;

    Button btn_showItem;

    ShopToken shopToken;

    IAPItemList iAPItemList;

    private void Awake()
    {
        btn_buy = transform.Find("position/btn_purchase/btn_green").GetComponent<Button>();
        btn_showItem = transform.Find("position/reward").GetComponent<Button>();
        bg = transform.Find("position/bg").GetComponent<Image>();
        text_num = transform.Find("position/text_num").GetComponent<TMP_Text>();
        text_price = transform.Find("position/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        btn_buy.onClick.AddListener(OnBuy);
        btn_showItem.onClick.AddListener(OnShowItemInfo);

    }

    public void SetData(ShopToken shopToken )
    {
        this.shopToken = shopToken;
        
        text_num.text = shopToken.Number.ToString();

        iAPItemList = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(shopToken.IAPID);

        // The price is read back from the event right after Publish, so a handler must fill it in
        // before Publish returns.
        SKUDetailDataEvent skuDetail = new SKUDetailDataEvent( iAPItemList );
        GContext.Publish(skuDetail);
        text_price.text = skuDetail.price;
    }

    async void OnBuy()
    {
        // The reward is a single entry: Number copies of TokenID.
        List<ItemData> reward = new List<ItemData>() { new ItemData() { count = shopToken.Number, id = shopToken.TokenID } };

        // The buy button stays disabled while the purchase is awaited, which blocks repeated taps
        // until OnBuy finishes.
        btn_buy.enabled = false;

        ShopBuyTypeData ShopBuyType = new ShopBuyTypeData();
        ShopBuyType.type = GameCore.ShopBuyType.ShopToken;
        ShopBuyType.ID = shopToken.ID;

        await GContext.container.Resolve<PlayerShopData>().OnBuy(shopToken.TokenID, ShopBuyType, iAPItemList, reward, RewardType.NormalOne);

        btn_buy.enabled = true;
    }

    void OnShowItemInfo()
    {
        // Shows the tips for item 1006, anchored at the reward button.
        GContext.container.Resolve<PlayerItemData>().ShowItemTips(1006,btn_showItem.transform);
    }
}
