/*
 * Caches the parts of a popup in typed fields, looked up once in the constructor by fixed
 * hierarchy paths under mTransform. The Mask node is read as an S3Button alongside CloseBtn and
 * CostBtn, so that node must carry that component or the mask field stays null. A missing path
 * makes Transform.Find return null and the chained call throw, so the hierarchy names must match
 * these strings exactly.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play 
{ 
    public class ShopNvShenPopComponent:ComponentBase
    {
        /// <summary>
        /// These fields are public for direct use by callers but hidden from the Unity Inspector,
        /// and each stays null until the constructor assigns it.
        /// </summary>
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button costBtn;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image title;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text text1;
        [HideInInspector] public Text text2;
        [HideInInspector] public Text costBtnTxt;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text expValue;
        [HideInInspector] public GameObject currencyItem;

        public ShopNvShenPopComponent(Transform transform):base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            costBtn = mTransform.Find("ContentPanel/CostBtn").GetComponent<S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            title = mTransform.Find("ContentPanel/Title").GetComponent<Image>();
            icon = mTransform.Find("ContentPanel/Icon").GetComponent<Image>();
            currencyIcon = mTransform.Find("ContentPanel/CurrencyItem/CurrencyIcon").GetComponent<Image>();
            exp = mTransform.Find("ContentPanel/Exp").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/Exp/ExpIcon").GetComponent<Image>();
            titleTxt = mTransform.Find("ContentPanel/Title/TitleTxt").GetComponent<Text>();
            text1 = mTransform.Find("ContentPanel/Text1").GetComponent<Text>();
            text2 = mTransform.Find("ContentPanel/Text2").GetComponent<Text>();
            costBtnTxt = mTransform.Find("ContentPanel/CostBtn/CostBtnTxt").GetComponent<Text>();
            currencyCount = mTransform.Find("ContentPanel/CurrencyItem/CurrencyCount").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/Exp/ExpValue").GetComponent<Text>();
            // currencyItem keeps the GameObject itself, while its CurrencyIcon and CurrencyCount
            // children are read as components, so this line needs only the node to exist.
            currencyItem = mTransform.Find("ContentPanel/CurrencyItem").gameObject;
        }
    }
}
