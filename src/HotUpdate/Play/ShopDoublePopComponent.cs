/*
 * Resolves a fixed set of child objects under the transform given to the constructor and keeps
 * them in public fields, so other code can reach this panel's buttons, images, texts and groups
 * without searching the hierarchy again. Every lookup runs once, in the constructor, against the
 * inherited mTransform, which is available there because the base constructor runs first. The
 * class holds no other state and has no methods.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopDoublePopComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button costBtn;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image andIma;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image extraPrize;
        [HideInInspector] public Image extraPrizeIcon;
        [HideInInspector] public Image lightIma;
        [HideInInspector] public Image itemIcon;
        /// <summary>
        /// GoodsItemLightImaI and lightIma both point at a child named LightIma and differ only by
        /// parent (GoodsItem versus CurrencyItem), so the full path in the constructor is what
        /// keeps them apart.
        /// </summary>
        [HideInInspector] public Image GoodsItemLightImaI;
        [HideInInspector] public Text goodsName;
        [HideInInspector] public Text nameTxt;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text itemCount;
        [HideInInspector] public Text extraPrizeTxt;
        [HideInInspector] public Text costBtnTxt;
        [HideInInspector] public Text text5;
        [HideInInspector] public Text text4;
        [HideInInspector] public Text text3;
        [HideInInspector] public Text text2;
        [HideInInspector] public Text text1;
        [HideInInspector] public GameObject goodsItem;
        [HideInInspector] public GameObject itemLayout;
        [HideInInspector] public GameObject item;
        [HideInInspector] public GameObject currencyItem;
        [HideInInspector] public GameObject packGroup;

        public ShopDoublePopComponent(Transform transform) : base(transform)
        {
            // Transform.Find returns null for a path that does not match, and calling GetComponent
            // on that null throws, so renaming or moving any child makes construction fail here
            // rather than later.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            costBtn = mTransform.Find("ContentPanel/CostBtn").GetComponent<S3Button>();
            // If an object on a path exists but lacks the requested component, GetComponent yields
            // null and the field stays null without throwing, unlike a missing path.
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            andIma = mTransform.Find("ContentPanel/PackGroup/AndIma").GetComponent<Image>();
            currencyIcon = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/CurrencyIcon").GetComponent<Image>();
            extraPrize = mTransform.Find("ContentPanel/ExtraPrize").GetComponent<Image>();
            extraPrizeIcon = mTransform.Find("ContentPanel/ExtraPrize/ExtraPrizeIcon").GetComponent<Image>();
            lightIma = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/LightIma").GetComponent<Image>();
            itemIcon = mTransform.Find("ContentPanel/Item/ItemIcon").GetComponent<Image>();
            GoodsItemLightImaI = mTransform.Find("ContentPanel/PackGroup/GoodsItem/LightIma").GetComponent<Image>();
            goodsName = mTransform.Find("ContentPanel/PackGroup/GoodsItem/GoodsName").GetComponent<Text>();
            nameTxt = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/NameTxt").GetComponent<Text>();
            currencyCount = mTransform.Find("ContentPanel/PackGroup/CurrencyItem/CurrencyCount").GetComponent<Text>();
            itemCount = mTransform.Find("ContentPanel/Item/ItemCount").GetComponent<Text>();
            extraPrizeTxt = mTransform.Find("ContentPanel/ExtraPrize/ExtraPrizeTxt").GetComponent<Text>();
            costBtnTxt = mTransform.Find("ContentPanel/CostBtn/CostBtnTxt").GetComponent<Text>();
            text5 = mTransform.Find("ContentPanel/Text5").GetComponent<Text>();
            text4 = mTransform.Find("ContentPanel/Text4").GetComponent<Text>();
            text3 = mTransform.Find("ContentPanel/Text3").GetComponent<Text>();
            text2 = mTransform.Find("ContentPanel/Text2").GetComponent<Text>();
            text1 = mTransform.Find("ContentPanel/Text1").GetComponent<Text>();
            // The GameObject fields take .gameObject of the found transform rather than a
            // component, so they only require the path to exist, not any particular component on
            // it.
            goodsItem = mTransform.Find("ContentPanel/PackGroup/GoodsItem").gameObject;
            itemLayout = mTransform.Find("ContentPanel/PackGroup/GoodsItem/ItemLayout").gameObject;
            item = mTransform.Find("ContentPanel/Item").gameObject;
            currencyItem = mTransform.Find("ContentPanel/PackGroup/CurrencyItem").gameObject;
            packGroup = mTransform.Find("ContentPanel/PackGroup").gameObject;
        }
    }
}
