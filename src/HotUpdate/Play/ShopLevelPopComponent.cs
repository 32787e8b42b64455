/*
 * Binds the buttons, images, texts and groups of a panel with a ContentPanel and a BotContianer
 * list area to public fields, resolving each once by path under the inherited mTransform in the
 * constructor. The bottom area's LimitItemGroup is read as a ToggleGroupEX, with its Viewport as
 * an Image and its Content as a GameObject. Only closeBtn and shopBuyBtn are S3Button; mask is an
 * Image.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopLevelPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button shopBuyBtn;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image botContianer;
        [HideInInspector] public Image limit;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Image discount;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text currencyTxt;
        [HideInInspector] public Text rMBTxt;
        [HideInInspector] public Text discountTxt;
        [HideInInspector] public Text expValue;
        [HideInInspector] public Text limitTxt;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public GameObject currency;
        [HideInInspector] public GameObject packGroup;
        [HideInInspector] public GameObject content;
        [HideInInspector] public ToggleGroupEX limitItemGroup;

        public ShopLevelPopComponent(Transform transform) : base(transform)
        {
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<S3Button>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            botContianer = mTransform.Find("BotContianer").GetComponent<Image>();
            limit = mTransform.Find("ContentPanel/Limit").GetComponent<Image>();
            // currencyIcon, currencyTxt and the currency GameObject all live under
            // ShopBuyBtn/Currency, next to rMBTxt on the same button, so the button carries both
            // texts at once.
            currencyIcon = mTransform.Find("ContentPanel/ShopBuyBtn/Currency/CurrencyIcon").GetComponent<Image>();
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<Image>();
            discount = mTransform.Find("ContentPanel/Discount").GetComponent<Image>();
            viewport = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<Image>();
            currencyTxt = mTransform.Find("ContentPanel/ShopBuyBtn/Currency/CurrencyTxt").GetComponent<Text>();
            rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<Text>();
            discountTxt = mTransform.Find("ContentPanel/Discount/DiscountTxt").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<Text>();
            limitTxt = mTransform.Find("ContentPanel/Limit/LimitTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
            // currency is cached as a GameObject rather than a component, so only its path has to
            // exist.
            currency = mTransform.Find("ContentPanel/ShopBuyBtn/Currency").gameObject;
            packGroup = mTransform.Find("ContentPanel/PackGroup").gameObject;
            // content is the GameObject under the toggle group's viewport; it and viewport both
            // depend on LimitItemGroup staying at BotContianer/LimitItemGroup.
            content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
            limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
