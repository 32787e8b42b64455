/*
 * Binds the widgets of a pack-purchase popup by resolving fixed child paths in the constructor and
 * exposing them as public fields. The popup has a ContentPanel, a root-level Mask, and a
 * BotContianer that holds a scrollable LimitItemGroup. In the ContentPanel, a goods entry with
 * icon, count and name sits beside a currency entry, an exp readout, discount and limit badges,
 * and a buy button with a price label. Nothing is shared or ordered beyond the single lookup pass.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopAwakenPopComponent : ComponentBase
    {
        /// <summary>
        /// Here both buttons sit under ContentPanel, and mask is bound as a plain Image rather than
        /// an S3Button.
        /// </summary>
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button shopBuyBtn;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image title;
        /// <summary>
        /// botContianer is spelled the same way as the hierarchy object BotContianer, so the Find
        /// path only matches if that spelling is kept in both places.
        /// </summary>
        [HideInInspector] public Image botContianer;
        [HideInInspector] public Image limitBg;
        [HideInInspector] public Image discount;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Image lightIma;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image andIma;
        [HideInInspector] public Image itemIcon;
        [HideInInspector] public Image viewport;
        /// <summary>
        /// GoodsItemLightImaI binds GoodsItem/LightIma, which is a different object from lightIma
        /// under CurrencyItem.
        /// </summary>
        [HideInInspector] public Image GoodsItemLightImaI;
        [HideInInspector] public Text itemCount;
        [HideInInspector] public Text goodsName;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text expValue;
        [HideInInspector] public Text packName;
        [HideInInspector] public Text discountTxt;
        [HideInInspector] public Text limitTxt;
        [HideInInspector] public Text rMBTxt;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public GameObject goodsItem;
        [HideInInspector] public GameObject currencyItem;
        [HideInInspector] public GameObject item;
        [HideInInspector] public GameObject content;
        /// <summary>
        /// limitItemGroup is the ToggleGroupEX on BotContianer/LimitItemGroup. Its Viewport and
        /// Viewport/Content children are bound separately as viewport and content.
        /// </summary>
        [HideInInspector] public ToggleGroupEX limitItemGroup;

        /// <summary>
        /// Each Find result is dereferenced immediately, so a missing child throws
        /// NullReferenceException and construction stops partway. Earlier fields stay assigned, but
        /// the object is never returned.
        /// </summary>
        public ShopAwakenPopComponent(Transform transform) : base(transform)
        {
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<S3Button>();
            // mask and botContianer are found directly under the root, while every other lookup
            // goes through ContentPanel.
            mask = mTransform.Find("Mask").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            title = mTransform.Find("ContentPanel/Title").GetComponent<Image>();
            botContianer = mTransform.Find("BotContianer").GetComponent<Image>();
            limitBg = mTransform.Find("ContentPanel/LimitBg").GetComponent<Image>();
            discount = mTransform.Find("ContentPanel/Discount").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<Image>();
            lightIma = mTransform.Find("ContentPanel/CurrencyItem/LightIma").GetComponent<Image>();
            currencyIcon = mTransform.Find("ContentPanel/CurrencyItem/CurrencyIcon").GetComponent<Image>();
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<Image>();
            andIma = mTransform.Find("ContentPanel/AndIma").GetComponent<Image>();
            // itemIcon and itemCount are children of GoodsItem/Item, which is also kept whole as
            // the item GameObject.
            itemIcon = mTransform.Find("ContentPanel/GoodsItem/Item/ItemIcon").GetComponent<Image>();
            viewport = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<Image>();
            GoodsItemLightImaI = mTransform.Find("ContentPanel/GoodsItem/LightIma").GetComponent<Image>();
            itemCount = mTransform.Find("ContentPanel/GoodsItem/Item/ItemCount").GetComponent<Text>();
            goodsName = mTransform.Find("ContentPanel/GoodsItem/GoodsName").GetComponent<Text>();
            currencyCount = mTransform.Find("ContentPanel/CurrencyItem/CurrencyCount").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<Text>();
            packName = mTransform.Find("ContentPanel/PackName").GetComponent<Text>();
            discountTxt = mTransform.Find("ContentPanel/Discount/DiscountTxt").GetComponent<Text>();
            limitTxt = mTransform.Find("ContentPanel/LimitBg/LimitTxt").GetComponent<Text>();
            // rMBTxt is the label nested inside ShopBuyBtn, so it moves and hides with the button.
            rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("ContentPanel/Title/TitleTxt").GetComponent<Text>();
            goodsItem = mTransform.Find("ContentPanel/GoodsItem").gameObject;
            currencyItem = mTransform.Find("ContentPanel/CurrencyItem").gameObject;
            item = mTransform.Find("ContentPanel/GoodsItem/Item").gameObject;
            // content is the GameObject under the LimitItemGroup viewport, three levels below
            // BotContianer.
            content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
            limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<ToggleGroupEX>();
        } 
    }
}
