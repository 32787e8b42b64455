/*
 * Finds the week card panel's widgets by fixed child paths: the top bar with its title and the
 * currency and voucher displays, and the scroll view that holds the card rows. WeekCardView builds
 * this once in OnInited and reads the fields after that. A missing child makes the matching lookup
 * in the constructor throw a null reference.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class WeekCardComponent : ComponentBase
    {
        [HideInInspector] public S3Button currency;
        [HideInInspector] public S3Button voucher;
        [HideInInspector] public Image line;
        [HideInInspector] public Image topBg;
        [HideInInspector] public Image ima;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image voucherIcon;
        /// <summary>
        /// All three of these fields resolve to the same 'TopContainer/Line' image.
        /// </summary>
        [HideInInspector] public Image TopContainerLineI;
        [HideInInspector] public Image TopContainerLineI1;
        [HideInInspector] public Image TopContainerLineI2;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text voucherCount;
        [HideInInspector] public Text title;
        [HideInInspector] public GameObject container;
        /// <summary>
        /// Holds the LoopScrollCellList that WeekCardView fills with cards.
        /// </summary>
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject topContainer;
        
        public WeekCardComponent(Transform transform) : base(transform) {
            currency = mTransform.Find("TopContainer/Currency").GetComponent<S3Button>();
            voucher = mTransform.Find("TopContainer/Voucher").GetComponent<S3Button>();
            line = mTransform.Find("Line").GetComponent<Image>();
            topBg = mTransform.Find("TopContainer/TopBg").GetComponent<Image>();
            ima = mTransform.Find("TopContainer/TopBg/Ima").GetComponent<Image>();
            currencyIcon = mTransform.Find("TopContainer/CurrencyIcon").GetComponent<Image>();
            // The voucher icon and count sit under the Voucher button, so hiding that button hides
            // them as well.
            voucherIcon = mTransform.Find("TopContainer/Voucher/VoucherIcon").GetComponent<Image>();
            TopContainerLineI = mTransform.Find("TopContainer/Line").GetComponent<Image>();
            TopContainerLineI1 = mTransform.Find("TopContainer/Line").GetComponent<Image>();
            TopContainerLineI2 = mTransform.Find("TopContainer/Line").GetComponent<Image>();
            currencyCount = mTransform.Find("TopContainer/CurrencyCount").GetComponent<Text>();
            voucherCount = mTransform.Find("TopContainer/Voucher/VoucherCount").GetComponent<Text>();
            title = mTransform.Find("TopContainer/Title").GetComponent<Text>();
            container = mTransform.Find("Container").gameObject;
            scrollView = mTransform.Find("Container/ScrollView").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
        }
    }
}
