/*
 * Binds the widgets of a purchase popup by resolving fixed child paths under the component's
 * transform once, in the constructor, and storing them in public fields for callers to read or
 * wire up. The Mask button sits directly under the root, while every other widget is found under
 * ContentPanel. There is no shared state beyond these references and no required call order once
 * construction has finished. The object names in the hierarchy must match these paths exactly, or
 * construction fails.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopAdvertPopComponent : ComponentBase
    {
        /// <summary>
        /// mask is found at the root, while closeBtn and costBtn are found under ContentPanel. All
        /// three are S3Button components rather than plain Images.
        /// </summary>
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button costBtn;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image expIcon;
        /// <summary>
        /// ima and icon bind ContentPanel/Bg/Ima and its Icon child. These are the same objects
        /// that the BgImaI and ImaIconI fields below resolve.
        /// </summary>
        [HideInInspector] public Image ima;
        [HideInInspector] public Image rightTitle;
        [HideInInspector] public Image leftTitle;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image titleIma;
        [HideInInspector] public Image currencyIcon;
        /// <summary>
        /// BgImaI, BgImaI1 and BgImaI2 repeat the ContentPanel/Bg/Ima lookup used for ima, and
        /// ImaIconI, ImaIconI1 and ImaIconI2 repeat the Icon lookup used for icon. Each group
        /// therefore holds one Image under several names, and a sprite set through any one of them
        /// shows through all of them.
        /// </summary>
        [HideInInspector] public Image BgImaI;
        [HideInInspector] public Image ImaIconI;
        [HideInInspector] public Image ImaIconI1;
        [HideInInspector] public Image BgImaI1;
        [HideInInspector] public Image BgImaI2;
        [HideInInspector] public Image ImaIconI2;
        /// <summary>
        /// text1 to text6 are children of ContentPanel/Text. They are declared from 6 down to 1 and
        /// assigned in the same order.
        /// </summary>
        [HideInInspector] public Text text6;
        [HideInInspector] public Text text5;
        [HideInInspector] public Text text4;
        [HideInInspector] public Text text3;
        [HideInInspector] public Text text2;
        [HideInInspector] public Text text1;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text rightTitleTxt;
        [HideInInspector] public Text costBtnTxt;
        [HideInInspector] public Text leftTitleTxt;
        [HideInInspector] public Text expValue;
        /// <summary>
        /// bg, currencyItem and text keep whole GameObjects rather than components. They are the
        /// parents of the Bg, CurrencyItem and Text widgets bound above.
        /// </summary>
        [HideInInspector] public GameObject bg;
        [HideInInspector] public GameObject currencyItem;
        [HideInInspector] public GameObject text;

        /// <summary>
        /// C# runs base(transform) before this body, so every lookup depends on ComponentBase
        /// having set mTransform. If a Find yields null, the chained GetComponent or .gameObject
        /// throws NullReferenceException, so a missing or renamed child aborts construction. A
        /// child that exists but lacks the requested component just leaves its field null.
        /// </summary>
        public ShopAdvertPopComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            costBtn = mTransform.Find("ContentPanel/CostBtn").GetComponent<S3Button>();
            // exp, expIcon and expValue bind the Exp group and its ExpIcon and ExpValue children.
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<Image>();
            ima = mTransform.Find("ContentPanel/Bg/Ima").GetComponent<Image>();
            rightTitle = mTransform.Find("ContentPanel/RightTitle").GetComponent<Image>();
            leftTitle = mTransform.Find("ContentPanel/LeftTitle").GetComponent<Image>();
            icon = mTransform.Find("ContentPanel/Bg/Ima/Icon").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            titleIma = mTransform.Find("ContentPanel/TitleIma").GetComponent<Image>();
            currencyIcon = mTransform.Find("ContentPanel/CurrencyItem/CurrencyIcon").GetComponent<Image>();
            // These six lookups repeat paths already resolved above, so they return the same Image
            // instances as ima and icon.
            BgImaI = mTransform.Find("ContentPanel/Bg/Ima").GetComponent<Image>();
            ImaIconI = mTransform.Find("ContentPanel/Bg/Ima/Icon").GetComponent<Image>();
            ImaIconI1 = mTransform.Find("ContentPanel/Bg/Ima/Icon").GetComponent<Image>();
            BgImaI1 = mTransform.Find("ContentPanel/Bg/Ima").GetComponent<Image>();
            BgImaI2 = mTransform.Find("ContentPanel/Bg/Ima").GetComponent<Image>();
            ImaIconI2 = mTransform.Find("ContentPanel/Bg/Ima/Icon").GetComponent<Image>();
            text6 = mTransform.Find("ContentPanel/Text/Text6").GetComponent<Text>();
            text5 = mTransform.Find("ContentPanel/Text/Text5").GetComponent<Text>();
            text4 = mTransform.Find("ContentPanel/Text/Text4").GetComponent<Text>();
            text3 = mTransform.Find("ContentPanel/Text/Text3").GetComponent<Text>();
            text2 = mTransform.Find("ContentPanel/Text/Text2").GetComponent<Text>();
            text1 = mTransform.Find("ContentPanel/Text/Text1").GetComponent<Text>();
            currencyCount = mTransform.Find("ContentPanel/CurrencyItem/CurrencyCount").GetComponent<Text>();
            titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
            rightTitleTxt = mTransform.Find("ContentPanel/RightTitle/RightTitleTxt").GetComponent<Text>();
            costBtnTxt = mTransform.Find("ContentPanel/CostBtn/CostBtnTxt").GetComponent<Text>();
            leftTitleTxt = mTransform.Find("ContentPanel/LeftTitle/LeftTitleTxt").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<Text>();
            // .gameObject returns the object itself rather than a component, so these lines only
            // need the path to exist.
            bg = mTransform.Find("ContentPanel/Bg").gameObject;
            currencyItem = mTransform.Find("ContentPanel/CurrencyItem").gameObject;
            text = mTransform.Find("ContentPanel/Text").gameObject;
        } 
    }
}
