/*
 * One purchasable token pack in the shop. SetData stores the ShopToken, looks up its IAP entry,
 * and fills the amount, rebate, price and background. OnBuy sends the purchase through
 * PlayerShopData with the computed amount. RefreshUI and OnBuy compute the amount the same way.
 * RefreshUI also sets isShow, which decides whether the first-purchase gift is added when buying.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using GameCore;
using cfg;
using Random = UnityEngine.Random;
using asap;
using asap.core;
using game;
using DG.Tweening;
using UniRx;
using DG.Tweening.Plugins.Core.PathCore;

public class ShopGift : MonoBehaviour
{
    public Button btn_buy1;
    public Image bg;
    public TMP_Text text_num;
    public TMP_Text text_rebate;
    public TMP_Text text_price;

    private ShopToken shopToken;
    private IAPItemList iAPItemList;

    string[] icons =
    {
        "icon_shop_bait_",
        "icon_shop_money_",
        "icon_shop_bait_"
    };

    private void Awake()
    {
        btn_buy1 = transform.Find("position/btn_purchase/btn_green").GetComponent<Button>();
        bg = transform.Find("position/bg").GetComponent<Image>();
        text_num = transform.Find("position/text_num").GetComponent<TMP_Text>();
        text_rebate = transform.Find("position/text_cost").GetComponent<TMP_Text>();
        text_price = transform.Find("position/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
    }

    void Start()
    {

        btn_buy1.onClick.AddListener(OnBuy);
       
    }

    public void SetData(ShopToken shopToken, int type,int index)
    {
        this.shopToken = shopToken;
        this.iAPItemList = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(shopToken.IAPID);
        RefreshUI();
        // Rebate text appears only when ValueMore is above 0.01, and is passed as a percentage:
        // ValueMore 0.25 becomes 25.
        text_rebate.text = shopToken.ValueMore > 0.01 ? LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", shopToken.ValueMore*100) : "";
        var evt = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(evt);
        // The price is read from the event's price field after Publish returns.
        text_price.text = evt.price;
        // The type picks the background sprite; for example, type 0 uses bg_shop_gift1.
        GContext.container.Resolve<IUIService>().SetImageSprite(bg,$"bg_shop_gift{type+1}", BasePanel.PanelName);
    }

    public void RefreshUI()
    {
        float count = shopToken.Number;
        var coef = 0f;
        // TokenID 1001 is scaled by the VIP ShopEnergy value, and 1002 by ShopCash after
        // GetExtraCoinMag; other tokens keep Number. Because coef is the multiplier minus 1,
        // Number 100 with ShopEnergy 1.2 shows 120.
        if (shopToken.TokenID == 1001)
        {
            coef += GContext.container.Resolve<PlayerData>().curVipData.ShopEnergy - 1f;
        }
        else if (shopToken.TokenID == 1002)
        {
            count = GContext.container.Resolve<PlayerItemData>().GetExtraCoinMag(count);
            coef += GContext.container.Resolve<PlayerData>().curVipData.ShopCash - 1f;
        }

        count = count * (1 + coef);
        text_num.text = ConvertTools.GetNumberString((int)count);
        // isShow is true only when this IAP has no recorded gift purchases and the token has a
        // positive FirstPurchaseGift. The displayed amount never includes the gift.
        isShow = GContext.container.Resolve<PlayerShopData>().GiftBuyCount(shopToken.IAPID) == 0 && shopToken.FirstPurchaseGift > 0;
    }
    bool isShow;

    private async void OnBuy()
    {
         float count = shopToken.Number;
         var coef = 0f;
         if (shopToken.TokenID == 1001)
         {
             coef += GContext.container.Resolve<PlayerData>().curVipData.ShopEnergy - 1f;
         }
         else if (shopToken.TokenID == 1002)
         {
             count = GContext.container.Resolve<PlayerItemData>().GetExtraCoinMag(count);
             coef += GContext.container.Resolve<PlayerData>().curVipData.ShopCash - 1f;
         }

         count = count * (1 + coef);
        // The gift is added after the VIP scaling, so it is not multiplied. This relies on
        // RefreshUI having set isShow through SetData.
        if (isShow)
        {
            count += shopToken.FirstPurchaseGift;
        }
        var items = new List<ItemData>() { new ItemData() { count = count, id = shopToken.TokenID } };
        // The button is disabled while the purchase is awaited and re-enabled whether or not it
        // succeeds.
        btn_buy1.enabled = false;
        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(shopToken.TokenID, new ShopBuyTypeData() { type = ShopBuyType.ShopToken, ID = shopToken.ID }, iAPItemList, items))
        {
            GContext.Publish(new ShowData());
            OnBuySuccess();
        }
        btn_buy1.enabled = true;
    }

    private void OnBuySuccess()
    {
        // Recording the purchase and clearing isShow stops the gift from being added to later buys
        // of this item.
        GContext.container.Resolve<PlayerShopData>().AddShopGiftBuyCount(shopToken.IAPID, 1);
        isShow = false;
    }
}
