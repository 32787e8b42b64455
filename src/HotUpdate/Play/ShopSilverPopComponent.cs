/*
 * Binds a popup's widgets, which are split between two top-level branches. ContentPanel carries
 * the close and buy buttons, the Exp, Time and Discount badges and the paired silver and count
 * texts. BotContianer carries a LimitItemGroup whose Viewport/Content node is kept as a
 * GameObject, and Mask is a third top-level sibling. The constructor resolves every path once from
 * mTransform and stores each result in a public field, and nothing else in the class reads or
 * writes those fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopSilverPopComponent : ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button shopBuyBtn;
        /// <summary>
        /// mask is taken as a plain Image here, whereas ShopSweepPopComponent fetches its Mask as
        /// an S3Button, so this popup exposes no button for it.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image mask;
        [HideInInspector] public UnityEngine.UI.Image contentPanel;
        [HideInInspector] public UnityEngine.UI.Image botContianer;
        [HideInInspector] public UnityEngine.UI.Image di;
        [HideInInspector] public UnityEngine.UI.Image expIcon;
        [HideInInspector] public UnityEngine.UI.Image time;
        [HideInInspector] public UnityEngine.UI.Image timeIcon;
        [HideInInspector] public UnityEngine.UI.Image viewport;
        [HideInInspector] public UnityEngine.UI.Image discount;
        [HideInInspector] public UnityEngine.UI.Image exp;
        [HideInInspector] public UnityEngine.UI.Text rMBTxt;
        [HideInInspector] public UnityEngine.UI.Text expValue;
        [HideInInspector] public UnityEngine.UI.Text timeTxt;
        [HideInInspector] public UnityEngine.UI.Text discountTxt;
        [HideInInspector] public UnityEngine.UI.Text tipsTxt;
        [HideInInspector] public UnityEngine.UI.Text silverTxt;
        /// <summary>
        /// silverTxt1 and countTxt1 are separate sibling Text nodes next to silverTxt and countTxt
        /// under ContentPanel, not children of them.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text silverTxt1;
        [HideInInspector] public UnityEngine.UI.Text countTxt;
        [HideInInspector] public UnityEngine.UI.Text countTxt1;
        [HideInInspector] public UnityEngine.UI.Text discountDes;
        [HideInInspector] public UnityEngine.GameObject content;
        [HideInInspector] public HotUpdate.UIExtern.ToggleGroupEX limitItemGroup;
        public ShopSilverPopComponent(Transform transform) : base(transform)
        {
            // closeBtn and shopBuyBtn must carry S3Button, or GetComponent leaves the field null.
            // A missing path throws before that point.
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            mask = mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
            botContianer = mTransform.Find("BotContianer").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("ContentPanel/Di").GetComponent<UnityEngine.UI.Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<UnityEngine.UI.Image>();
            time = mTransform.Find("ContentPanel/Time").GetComponent<UnityEngine.UI.Image>();
            timeIcon = mTransform.Find("ContentPanel/Time/TimeIcon").GetComponent<UnityEngine.UI.Image>();
            // viewport is the Image on LimitItemGroup/Viewport, the parent of the content node
            // bound below.
            viewport = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
            discount = mTransform.Find("ContentPanel/Discount").GetComponent<UnityEngine.UI.Image>();
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<UnityEngine.UI.Image>();
            rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<UnityEngine.UI.Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<UnityEngine.UI.Text>();
            timeTxt = mTransform.Find("ContentPanel/Time/TimeTxt").GetComponent<UnityEngine.UI.Text>();
            discountTxt = mTransform.Find("ContentPanel/Discount/DiscountTxt").GetComponent<UnityEngine.UI.Text>();
            tipsTxt = mTransform.Find("ContentPanel/TipsTxt").GetComponent<UnityEngine.UI.Text>();
            silverTxt = mTransform.Find("ContentPanel/SilverTxt").GetComponent<UnityEngine.UI.Text>();
            silverTxt1 = mTransform.Find("ContentPanel/SilverTxt1").GetComponent<UnityEngine.UI.Text>();
            countTxt = mTransform.Find("ContentPanel/CountTxt").GetComponent<UnityEngine.UI.Text>();
            countTxt1 = mTransform.Find("ContentPanel/CountTxt1").GetComponent<UnityEngine.UI.Text>();
            discountDes = mTransform.Find("ContentPanel/Discount/DiscountDes").GetComponent<UnityEngine.UI.Text>();
            // content is taken as a GameObject rather than a component, so no Image or other
            // component on that node is required.
            content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
            // limitItemGroup is read from the LimitItemGroup node itself, the ancestor of viewport
            // and content. GetComponent leaves it null if that node has no ToggleGroupEX.
            limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }
    }
}
