/*
 * Binds a popup's hierarchy to typed fields. The constructor looks up fixed paths under mTransform
 * once and stores each node's Image, Text, S3Button or GameObject, so other code can fill and wire
 * these parts without repeating the lookups. Every path is relative to mTransform, and most sit
 * under ContentPanel. The pack contents under ContentPanel/PackGroup split into a GoodsItem branch
 * and a CurrencyItem branch. No lookup depends on another, so their order carries no meaning. If a
 * node is renamed or moved, Transform.Find returns null and the chained call throws a
 * NullReferenceException; if a node lacks the requested component, the field is left null.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play 
{ 
    public class ShopNewbiePopComponent:ComponentBase
    {
        /// <summary>
        /// The fields are public so callers can read and assign the looked-up parts directly, and
        /// HideInInspector keeps them out of the Unity Inspector. They hold nothing until the
        /// constructor runs.
        /// </summary>
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button shopBuyBtn;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image goodsIcon;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image goodsItem;
        [HideInInspector] public Image title;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image currencyItem;
        [HideInInspector] public Image PackGroupGoodsItemI;
        [HideInInspector] public Text currencyName;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text tipsTxt;
        [HideInInspector] public Text goodsName1;
        [HideInInspector] public Text goodsName2;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text goodsCount;
        [HideInInspector] public Text expValue;
        [HideInInspector] public Text rMBTxt;
        [HideInInspector] public GameObject packGroup;
        [HideInInspector] public GameObject itemLayout;
        [HideInInspector] public GameObject item;

        public ShopNewbiePopComponent(Transform transform):base(transform)
        {
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<S3Button>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<Image>();
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<Image>();
            goodsIcon = mTransform.Find("ContentPanel/PackGroup/GoodsItem/GoodsIcon").GetComponent<Image>();
            currencyIcon = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/CurrencyIcon").GetComponent<Image>();
            goodsItem = mTransform.Find("ContentPanel/PackGroup/GoodsItem").GetComponent<Image>();
            title = mTransform.Find("ContentPanel/Title").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            currencyItem = mTransform.Find("ContentPanel/PackGroup/CurrencyItem").GetComponent<Image>();
            // Resolves the same ContentPanel/PackGroup/GoodsItem node as goodsItem, so both fields
            // hold the same Image instance.
            PackGroupGoodsItemI = mTransform.Find("ContentPanel/PackGroup/GoodsItem").GetComponent<Image>();
            currencyName = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/CurrencyName").GetComponent<Text>();
            currencyCount = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/CurrencyCount").GetComponent<Text>();
            tipsTxt = mTransform.Find("ContentPanel/TipsTxt").GetComponent<Text>();
            goodsName1 = mTransform.Find("ContentPanel/PackGroup/GoodsItem/GoodsName1").GetComponent<Text>();
            goodsName2 = mTransform.Find("ContentPanel/PackGroup/GoodsItem/GoodsName2").GetComponent<Text>();
            titleTxt = mTransform.Find("ContentPanel/Title/TitleTxt").GetComponent<Text>();
            goodsCount = mTransform.Find("ContentPanel/PackGroup/GoodsItem/GoodsCount").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<Text>();
            rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<Text>();
            // packGroup, itemLayout and item keep the GameObject rather than a component, so each
            // needs only its node to exist, not any particular component on it.
            packGroup = mTransform.Find("ContentPanel/PackGroup").gameObject;
            itemLayout = mTransform.Find("ContentPanel/PackGroup/GoodsItem/ItemLayout").gameObject;
            item = mTransform.Find("ContentPanel/PackGroup/GoodsItem/ItemLayout/Item").gameObject;
        }
    }
}
