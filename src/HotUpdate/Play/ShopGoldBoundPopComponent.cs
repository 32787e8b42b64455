/*
 * Binds the buttons, images and texts of a panel with a ContentPanel and a separate BotContianer
 * list area to public fields, each found once by path under the inherited mTransform in the
 * constructor. The bottom area's LimitItemGroup is read as a ToggleGroupEX, and its Viewport and
 * Content are cached too, so content is the object beneath that group's viewport. No field is
 * looked up again after construction, so objects replaced later are not picked up.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopGoldBoundPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button shopBuyBtn;
        /// <summary>
        /// mask is read as a plain Image here, not a button; only closeBtn and shopBuyBtn are
        /// S3Button in this class.
        /// </summary>
        [HideInInspector] public Image mask;
        [HideInInspector] public Image botContianer;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image timeIcon;
        [HideInInspector] public Image discount;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image time;
        [HideInInspector] public Text tipsTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text goldBoundTxt1;
        [HideInInspector] public Text discountTxt;
        [HideInInspector] public Text discountDes;
        [HideInInspector] public Text goldBoundTxt;
        [HideInInspector] public Text goldBoundCount1;
        [HideInInspector] public Text expValue;
        [HideInInspector] public Text goldBoundCount;
        [HideInInspector] public Text rMBTxt;
        [HideInInspector] public GameObject content;
        [HideInInspector] public ToggleGroupEX limitItemGroup;

        public ShopGoldBoundPopComponent(Transform transform) : base(transform)
        {
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<S3Button>();
            // BotContianer is spelled as the child is named; the path strings must match the
            // hierarchy names exactly for Find to succeed.
            mask = mTransform.Find("Mask").GetComponent<Image>();
            botContianer = mTransform.Find("BotContianer").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<Image>();
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<Image>();
            // viewport is fetched as an Image while content under it is kept as a GameObject; both
            // paths run through LimitItemGroup, so moving the viewport out of that group breaks
            // two lookups.
            viewport = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<Image>();
            timeIcon = mTransform.Find("ContentPanel/Time/TimeIcon").GetComponent<Image>();
            discount = mTransform.Find("ContentPanel/Discount").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            time = mTransform.Find("ContentPanel/Time").GetComponent<Image>();
            tipsTxt = mTransform.Find("ContentPanel/TipsTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("ContentPanel/Time/TimeTxt").GetComponent<Text>();
            goldBoundTxt1 = mTransform.Find("ContentPanel/GoldBoundTxt1").GetComponent<Text>();
            discountTxt = mTransform.Find("ContentPanel/Discount/DiscountTxt").GetComponent<Text>();
            discountDes = mTransform.Find("ContentPanel/Discount/DiscountDes").GetComponent<Text>();
            goldBoundTxt = mTransform.Find("ContentPanel/GoldBoundTxt").GetComponent<Text>();
            goldBoundCount1 = mTransform.Find("ContentPanel/GoldBoundCount1").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<Text>();
            goldBoundCount = mTransform.Find("ContentPanel/GoldBoundCount").GetComponent<Text>();
            rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<Text>();
            content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
            limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
