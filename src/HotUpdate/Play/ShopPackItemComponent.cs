/*
 * Binds one shop pack entry view to its widgets. The constructor looks up each child by a
 * slash-separated path under mTransform and caches the Image, Text, S3Button or GameObject it
 * finds there in a public field, so callers can set text, sprites and visibility without searching
 * the hierarchy again. The constructor is the only place these fields are filled. Nothing in this
 * class reads or changes them afterward, so all display logic belongs to the code that uses the
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopPackItemComponent : ComponentBase
    {
        /// <summary>
        /// Ten fields live under CostBtnGroup/CostBtn: costBtn, hD, exp, expIcon, costIcon, bg,
        /// costNum, freeTxt, expValue and cost. Because they sit inside the button, deactivating
        /// costBtnGroup hides them all together.
        /// </summary>
        [HideInInspector] public HotUpdate.UIExtern.S3Button costBtn;
        [HideInInspector] public UnityEngine.UI.Image hD;
        [HideInInspector] public UnityEngine.UI.Image expIcon;
        [HideInInspector] public UnityEngine.UI.Image exp;
        [HideInInspector] public UnityEngine.UI.Image costIcon;
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image sellOut;
        [HideInInspector] public UnityEngine.UI.Image backIcon;
        [HideInInspector] public UnityEngine.UI.Image limit;
        [HideInInspector] public UnityEngine.UI.Image discounts;
        [HideInInspector] public UnityEngine.UI.Image time;
        [HideInInspector] public UnityEngine.UI.Text timeTxt;
        [HideInInspector] public UnityEngine.UI.Text limitTxt;
        [HideInInspector] public UnityEngine.UI.Text costNum;
        [HideInInspector] public UnityEngine.UI.Text freeTxt;
        [HideInInspector] public UnityEngine.UI.Text discountsTxt; 
        [HideInInspector] public UnityEngine.UI.Text expValue; 
        [HideInInspector] public UnityEngine.UI.Text name; 
        [HideInInspector] public UnityEngine.UI.Text sellOutTxt; 
        [HideInInspector] public UnityEngine.GameObject costBtnGroup;
        [HideInInspector] public UnityEngine.GameObject cost;
        [HideInInspector] public UnityEngine.GameObject packGroup;
        public ShopPackItemComponent(Transform transform) : base(transform)
        {
            // Transform.Find returns null for a missing path, and calling GetComponent or
            // gameObject on that null throws, so the constructor fails at the first path the
            // prefab lacks. If a child exists but lacks the requested component, its field is left
            // null and no exception is thrown.
            costBtn = mTransform.Find("CostBtnGroup/CostBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            hD = mTransform.Find("CostBtnGroup/CostBtn/HD").GetComponent<UnityEngine.UI.Image>();
            expIcon = mTransform.Find("CostBtnGroup/CostBtn/Exp/ExpIcon").GetComponent<UnityEngine.UI.Image>();
            // exp holds the Image on the Exp node itself, while expIcon and expValue are its
            // children, reached by the longer paths around it.
            exp = mTransform.Find("CostBtnGroup/CostBtn/Exp").GetComponent<UnityEngine.UI.Image>();
            costIcon = mTransform.Find("CostBtnGroup/CostBtn/Cost/CostIcon").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("CostBtnGroup/CostBtn/Bg").GetComponent<UnityEngine.UI.Image>();
            // sellOut, limit, discounts and time are direct children of the item root, outside
            // CostBtnGroup, so their visibility does not follow costBtnGroup.
            sellOut = mTransform.Find("SellOut").GetComponent<UnityEngine.UI.Image>();
            backIcon = mTransform.Find("BackIcon").GetComponent<UnityEngine.UI.Image>();
            limit = mTransform.Find("Limit").GetComponent<UnityEngine.UI.Image>();
            discounts = mTransform.Find("Discounts").GetComponent<UnityEngine.UI.Image>();
            time = mTransform.Find("Time").GetComponent<UnityEngine.UI.Image>();
            timeTxt = mTransform.Find("Time/TimeTxt").GetComponent<UnityEngine.UI.Text>();
            limitTxt = mTransform.Find("Limit/LimitTxt").GetComponent<UnityEngine.UI.Text>();
            costNum = mTransform.Find("CostBtnGroup/CostBtn/Cost/CostNum").GetComponent<UnityEngine.UI.Text>();
            freeTxt = mTransform.Find("CostBtnGroup/CostBtn/FreeTxt").GetComponent<UnityEngine.UI.Text>();
            discountsTxt = mTransform.Find("Discounts/DiscountsTxt").GetComponent<UnityEngine.UI.Text>();
            expValue = mTransform.Find("CostBtnGroup/CostBtn/Exp/ExpValue").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
            sellOutTxt = mTransform.Find("SellOut/SellOutTxt").GetComponent<UnityEngine.UI.Text>();
            // costBtnGroup, cost and packGroup are stored as GameObjects rather than components,
            // so only the nodes need to exist. PackGroup has no component fetched from it here.
            costBtnGroup = mTransform.Find("CostBtnGroup").gameObject;
            cost = mTransform.Find("CostBtnGroup/CostBtn/Cost").gameObject;
            packGroup = mTransform.Find("PackGroup").gameObject;
        }
    }
}
