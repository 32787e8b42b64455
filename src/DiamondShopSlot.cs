/*
 * One diamond shop entry: it shows a ShopToken's amount, bonus percent, first-purchase tag and
 * store price, and buys it through PlayerShopData.OnBuy. SetData must run first, since Init
 * resolves every child view and the coupon data by path. SetUpBlackFriday, called by the coupon
 * banner, then switches between the normal amount and a coupon view showing old and boosted
 * counts. RefreshUI recomputes the displayed count and the first-purchase flag after setup and
 * after each purchase.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using asap.core;

public class DiamondShopSlot : MonoBehaviour
{
    public Button btn_buy1;
    Button btn_showItem;
    public Image bg;
    public TMP_Text text_num;
    public GameObject tag_first;
    public TMP_Text text_first_num;
    public TMP_Text txt_cost;
    public TMP_Text text_price ;
    
    ShopToken shopToken;
    IAPItemList iAPItemList;

    BlackFridayCouponData _couponData;

    /// <summary>
    /// Child paths are fixed; if an object in the prefab is renamed, Find returns null and the
    /// component lookup throws.
    /// </summary>
    private void Init()
    {
        btn_buy1 = transform.Find("position/btn_purchase/btn_green").GetComponent<Button>();
        btn_showItem = transform.Find("position/reward").GetComponent<Button>();
        bg = transform.Find("position/bg").GetComponent<Image>();
        text_num = transform.Find("position/text_num").GetComponent<TMP_Text>();
        txt_cost = transform.Find("position/text_cost").GetComponent<TMP_Text>();
        tag_first = transform.Find("position/tag_first").gameObject;
        text_first_num = transform.Find("position/tag_first/text_num").GetComponent<TMP_Text>();
        text_price = transform.Find("position/btn_purchase/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        btn_buy1.onClick.AddListener(OnBuy);
        btn_showItem.onClick.AddListener(OnShowItemInfo);
        _couponData = GContext.container.Resolve<PlayerShopData>().CouponData;
        _blackFridayGo = transform.Find("position/friday").gameObject;
        _textDiscount = transform.Find("position/friday/text_cost").GetComponent<TMP_Text>();
        _textDiamondCount = transform.Find("position/friday/text_num1").GetComponent<TMP_Text>();
        _textDiamondCountOld = transform.Find("position/friday/text_num2").GetComponent<TMP_Text>();
        _bgDiscountTag = transform.Find("position/friday/bg").GetComponent<Image>();
    }

    public void SetData(ShopToken shopToken)
    {
        Init();
        this.shopToken = shopToken;
        iAPItemList = GContext.container.Resolve<cfg.Tables>().TbIAPItemList.GetOrDefault(shopToken.IAPID);
        RefreshUI();
        // ValueMore is a fraction shown as a percent; for example, 0.2 shows 20. The text is
        // hidden when ValueMore is zero or less.
        txt_cost.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", shopToken.ValueMore * 100f);
        txt_cost.gameObject.SetActive(shopToken.ValueMore > 0);
        text_first_num.text = "+" + shopToken.FirstPurchaseGift;

        SKUDetailDataEvent skuDetail = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(skuDetail);
        text_price.text = skuDetail.price;
    }

    public void RefreshUI()
    {
        var num = shopToken.Number;
        if (_couponData != null && _couponData.IsActive)
        {
            _textDiscount.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", _couponData.Multiplier);
            if (ColorUtility.TryParseHtmlString(GContext.container.Resolve<cfg.Tables>().TbEventCoupon[_couponData.RedirectId].FontColorPercent, out var color))
            {
                _textDiscount.color = color;
            }

            _textDiamondCountOld.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_23", num);
            // The coupon bonus is a percentage of the base amount. For example, Number 100 with
            // Multiplier 30 shows 100 as the old count and 130 as the new one.
            num += shopToken.Number * _couponData.Multiplier / 100;
            _textDiamondCount.text = num.ToString();
            GContext.container.Resolve<IUIService>().SetImageSprite(_bgDiscountTag, GContext.container.Resolve<cfg.Tables>().TbEventCoupon[_couponData.RedirectId].LabelShop2, "");
        }
        text_num.text = num.ToString();
        var shopData = GContext.container.Resolve<PlayerShopData>();
        // The first-purchase tag requires no recorded buys under either the IAP id or the token
        // id, plus a positive gift.
        _isFirstPurchase = shopData.GiftBuyCount(shopToken.IAPID) == 0&&shopData.GiftBuyCount(shopToken.ID) == 0 && shopToken.FirstPurchaseGift > 0;
        tag_first.SetActive(_isFirstPurchase);
    }

    bool _isFirstPurchase;
    private async void OnBuy()
    {
        // The granted amount adds the first-purchase gift and the coupon bonus to the base. For
        // example, with gift 20 and Multiplier 30, 100 + 20 + 30 = 150.
        var shopNum = shopToken.Number;
        if(_isFirstPurchase)
        {
            shopNum += shopToken.FirstPurchaseGift;
        }

        if (_couponData != null && _couponData.IsActive)
        {
            shopNum += shopToken.Number * _couponData.Multiplier / 100;
        }

        double num = GContext.container.Resolve<PlayerItemData>().GetItemCount(shopToken.TokenID);
        var list = new System.Collections.Generic.List<ItemData>{new ItemData{count = shopNum, id=shopToken.TokenID,curCount=(int)num}};
        // Disabling the button stops a second purchase from starting while OnBuy is awaited.
        btn_buy1.enabled = false;
        ShopBuyTypeData data = new ShopBuyTypeData() { type = ShopBuyType.ShopToken, ID = shopToken.ID};
        await GContext.container.Resolve<PlayerShopData>().OnBuy(shopToken.TokenID, data, iAPItemList, list, game.RewardType.NormalOne);
        OnBuySuccess();
        // Tells the banner, through the aggregator it passed in SetUpBlackFriday, to re-check
        // whether the coupon is still active. SetUpBlackFriday must therefore have run before a
        // purchase.
        _eventAggregator.Publish(new BlackFridayCouponBanner.EventTerminateBlackFriday());
        btn_buy1.enabled = true;
    }

    private void OnBuySuccess()
    {
        RefreshUI();
    }

    private void OnShowItemInfo()
    {
        // Shows the tips for a fixed item id, anchored at the reward button.
        GContext.container.Resolve<PlayerItemData>().ShowItemTips(1005, btn_showItem.transform);
    }

    void OnDestroy()
    {
        btn_buy1.onClick.RemoveAllListeners();
        btn_showItem.onClick.RemoveAllListeners();
    }

    private GameObject _blackFridayGo;
    private TMP_Text _textDiscount;
    private TMP_Text _textDiamondCount;
    private TMP_Text _textDiamondCountOld;
    private IEventAggregator _eventAggregator;
    private Image _bgDiscountTag;

    public void SetUpBlackFriday(bool isOpen, IEventAggregator ea)
    {
        _eventAggregator = ea;
        if (isOpen)
        {
            text_num.gameObject.SetActive(false);
            txt_cost.gameObject.SetActive(false);
            _blackFridayGo.SetActive(true);
        }
        else
        {
            text_num.gameObject.SetActive(true);
            // Restores the bonus-percent visibility rule from SetData, so SetData must have set
            // shopToken before this call.
            txt_cost.gameObject.SetActive(shopToken.ValueMore > 0);
            _blackFridayGo.SetActive(false);

        }
        RefreshUI();
    }
}
