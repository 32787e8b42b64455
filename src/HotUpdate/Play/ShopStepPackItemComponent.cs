/*
 * Binds a stepped pack entry made of a cost button group laid out like the one in
 * ShopPackItemComponent, a clickable PackGroup, Limit, Discounts and Step badges, and a StepToggle
 * area. StepToggle holds a slider image, an arrow and a ToggleLayout containing a Toggle node. The
 * constructor looks up every node by path from mTransform, stores it in a public field, and throws
 * if a path is missing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopStepPackItemComponent : ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button costBtn;
        /// <summary>
        /// In ShopPackItemComponent PackGroup is kept as a GameObject, but here it must carry an
        /// S3Button, and its child Mask is fetched as an Image.
        /// </summary>
        [HideInInspector] public HotUpdate.UIExtern.S3Button packGroup;
        [HideInInspector] public UnityEngine.UI.Image backIcon;
        [HideInInspector] public UnityEngine.UI.Image limit;
        [HideInInspector] public UnityEngine.UI.Image expIcon;
        [HideInInspector] public UnityEngine.UI.Image exp;
        [HideInInspector] public UnityEngine.UI.Image costIcon;
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image quality;
        [HideInInspector] public UnityEngine.UI.Image mask;
        [HideInInspector] public UnityEngine.UI.Image discounts;
        [HideInInspector] public UnityEngine.UI.Image sliderIma;
        [HideInInspector] public UnityEngine.UI.Image arrow;
        [HideInInspector] public UnityEngine.UI.Image step;
        [HideInInspector] public UnityEngine.UI.Image stepToggle;
        [HideInInspector] public UnityEngine.UI.Text limitTxt;
        [HideInInspector] public UnityEngine.UI.Text freeTxt;
        [HideInInspector] public UnityEngine.UI.Text expValue;
        [HideInInspector] public UnityEngine.UI.Text stepTxt;
        [HideInInspector] public UnityEngine.UI.Text name;
        [HideInInspector] public UnityEngine.UI.Text qualityTxt;
        [HideInInspector] public UnityEngine.UI.Text discountsTxt;
        [HideInInspector] public UnityEngine.UI.Text txt;
        [HideInInspector] public UnityEngine.UI.Text costNum;
        [HideInInspector] public UnityEngine.GameObject toggleLayout;
        [HideInInspector] public UnityEngine.GameObject cost;
        [HideInInspector] public UnityEngine.GameObject costBtnGroup;
        [HideInInspector] public UnityEngine.GameObject toggle;
        public ShopStepPackItemComponent(Transform transform) : base(transform)
        {
            // costBtn and its descendants (exp, expIcon, costIcon, bg, freeTxt, expValue, costNum
            // and cost) follow the same CostBtnGroup/CostBtn layout as ShopPackItemComponent,
            // minus HD.
            costBtn = mTransform.Find("CostBtnGroup/CostBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            packGroup = mTransform.Find("PackGroup").GetComponent<HotUpdate.UIExtern.S3Button>();
            backIcon = mTransform.Find("BackIcon").GetComponent<UnityEngine.UI.Image>();
            limit = mTransform.Find("Limit").GetComponent<UnityEngine.UI.Image>();
            expIcon = mTransform.Find("CostBtnGroup/CostBtn/Exp/ExpIcon").GetComponent<UnityEngine.UI.Image>();
            exp = mTransform.Find("CostBtnGroup/CostBtn/Exp").GetComponent<UnityEngine.UI.Image>();
            costIcon = mTransform.Find("CostBtnGroup/CostBtn/Cost/CostIcon").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("CostBtnGroup/CostBtn/Bg").GetComponent<UnityEngine.UI.Image>();
            // quality, qualityTxt and txt reach into StepToggle/ToggleLayout/Toggle. If several
            // children share the name Toggle, Find returns the first match, so these fields bind
            // to that one node only.
            quality = mTransform.Find("StepToggle/ToggleLayout/Toggle/Quality").GetComponent<UnityEngine.UI.Image>();
            mask = mTransform.Find("PackGroup/Mask").GetComponent<UnityEngine.UI.Image>();
            discounts = mTransform.Find("Discounts").GetComponent<UnityEngine.UI.Image>();
            sliderIma = mTransform.Find("StepToggle/SliderIma").GetComponent<UnityEngine.UI.Image>();
            arrow = mTransform.Find("StepToggle/Arrow").GetComponent<UnityEngine.UI.Image>();
            // step and stepTxt form a separate Step badge at the item root, apart from StepToggle.
            step = mTransform.Find("Step").GetComponent<UnityEngine.UI.Image>();
            // stepToggle is the Image on the StepToggle root, the common ancestor of sliderIma,
            // arrow, toggleLayout, toggle, quality, qualityTxt and txt, so deactivating that node
            // hides them all.
            stepToggle = mTransform.Find("StepToggle").GetComponent<UnityEngine.UI.Image>();
            limitTxt = mTransform.Find("Limit/LimitTxt").GetComponent<UnityEngine.UI.Text>();
            freeTxt = mTransform.Find("CostBtnGroup/CostBtn/FreeTxt").GetComponent<UnityEngine.UI.Text>();
            expValue = mTransform.Find("CostBtnGroup/CostBtn/Exp/ExpValue").GetComponent<UnityEngine.UI.Text>();
            stepTxt = mTransform.Find("Step/StepTxt").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
            qualityTxt = mTransform.Find("StepToggle/ToggleLayout/Toggle/Quality/QualityTxt").GetComponent<UnityEngine.UI.Text>();
            discountsTxt = mTransform.Find("Discounts/DiscountsTxt").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("StepToggle/ToggleLayout/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            costNum = mTransform.Find("CostBtnGroup/CostBtn/Cost/CostNum").GetComponent<UnityEngine.UI.Text>();
            // toggleLayout, cost, costBtnGroup and toggle are stored as GameObjects, so only the
            // nodes themselves must exist, not any component on them.
            toggleLayout = mTransform.Find("StepToggle/ToggleLayout").gameObject;
            cost = mTransform.Find("CostBtnGroup/CostBtn/Cost").gameObject;
            costBtnGroup = mTransform.Find("CostBtnGroup").gameObject;
            toggle = mTransform.Find("StepToggle/ToggleLayout/Toggle").gameObject;
        }
    }
}
