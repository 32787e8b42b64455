/*
 * Caches the widgets of a call panel with three button groups. Left holds a free button and an
 * advert badge, Mid holds the first call button with its cost, and Right holds the second call
 * button with its cost. It also binds a progress bar, currency display, pet image, background and
 * upgrade button with an effect parent, using the same field names as the two-group panel. All
 * references are resolved once in the constructor by paths under mTransform and are not updated
 * afterward.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class CallPetComponent : ComponentBase
    {
        [HideInInspector] public S3Button callBtn2;
        [HideInInspector] public S3Button callBtn1;
        [HideInInspector] public S3Button currency;
        /// <summary>
        /// freeBtn and its label txt live under Buttons/Left, next to the Advert image.
        /// </summary>
        [HideInInspector] public S3Button freeBtn;
        [HideInInspector] public S3Button cost2;
        [HideInInspector] public S3Button upgradeBtn;
        [HideInInspector] public S3Button searchBtn;
        [HideInInspector] public S3Button cost1;
        /// <summary>
        /// advert is the Image on Buttons/Left/Advert and is the parent of advertIcon and
        /// advertTxt, so hiding it hides both.
        /// </summary>
        [HideInInspector] public Image advertIcon;
        [HideInInspector] public Image advert;
        [HideInInspector] public Image cost2Icon;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image lightIma;
        [HideInInspector] public Image progressBar;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image bgIma;
        [HideInInspector] public Image petIma;
        [HideInInspector] public Image lv;
        [HideInInspector] public Image cost1Icon;
        [HideInInspector] public Text cost2Num;
        [HideInInspector] public Text callBtn2Txt;
        [HideInInspector] public Text callBtn1Txt;
        [HideInInspector] public Text advertTxt;
        [HideInInspector] public Text txt;
        [HideInInspector] public Text upgradeBtnTxt;
        [HideInInspector] public Text lvTxt;
        [HideInInspector] public Text progressTxt;
        [HideInInspector] public Text currencyNum;
        [HideInInspector] public Text cost1Num;
        [HideInInspector] public GameObject mid;
        [HideInInspector] public GameObject right;
        [HideInInspector] public GameObject left;
        [HideInInspector] public GameObject buttons;
        [HideInInspector] public GameObject effectParent;
        /// <summary>
        /// No field depends on another; every lookup starts from mTransform. A missing path throws
        /// at its line, so construction never finishes and no partly bound component reaches the
        /// caller.
        /// </summary>
        public CallPetComponent(Transform transform) : base(transform)
        {
            callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<S3Button>();
            // In this layout CallBtn1 and Cost1 live under Buttons/Mid, while Left holds the free
            // and advert controls. Paths copied from the two-group panel with
            // Buttons/Left/CallBtn1 would not resolve here.
            callBtn1 = mTransform.Find("Buttons/Mid/CallBtn1").GetComponent<S3Button>();
            currency = mTransform.Find("Currency").GetComponent<S3Button>();
            freeBtn = mTransform.Find("Buttons/Left/FreeBtn").GetComponent<S3Button>();
            cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<S3Button>();
            upgradeBtn = mTransform.Find("UpgradeBtn").GetComponent<S3Button>();
            searchBtn = mTransform.Find("ProgressBar/SearchBtn").GetComponent<S3Button>();
            cost1 = mTransform.Find("Buttons/Mid/Cost1").GetComponent<S3Button>();
            advertIcon = mTransform.Find("Buttons/Left/Advert/AdvertIcon").GetComponent<Image>();
            advert = mTransform.Find("Buttons/Left/Advert").GetComponent<Image>();
            cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<Image>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            lightIma = mTransform.Find("ProgressBar/LightIma").GetComponent<Image>();
            progressBar = mTransform.Find("ProgressBar").GetComponent<Image>();
            currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
            bgIma = mTransform.Find("Currency/BgIma").GetComponent<Image>();
            petIma = mTransform.Find("PetIma").GetComponent<Image>();
            lv = mTransform.Find("ProgressBar/Lv").GetComponent<Image>();
            cost1Icon = mTransform.Find("Buttons/Mid/Cost1/Cost1Icon").GetComponent<Image>();
            cost2Num = mTransform.Find("Buttons/Right/Cost2/Cost2Num").GetComponent<Text>();
            callBtn2Txt = mTransform.Find("Buttons/Right/CallBtn2/CallBtn2Txt").GetComponent<Text>();
            callBtn1Txt = mTransform.Find("Buttons/Mid/CallBtn1/CallBtn1Txt").GetComponent<Text>();
            advertTxt = mTransform.Find("Buttons/Left/Advert/AdvertTxt").GetComponent<Text>();
            // txt resolves to Buttons/Left/FreeBtn/Txt, the label of the free button, not a
            // general text field.
            txt = mTransform.Find("Buttons/Left/FreeBtn/Txt").GetComponent<Text>();
            upgradeBtnTxt = mTransform.Find("UpgradeBtn/UpgradeBtnTxt").GetComponent<Text>();
            lvTxt = mTransform.Find("ProgressBar/Lv/LvTxt").GetComponent<Text>();
            progressTxt = mTransform.Find("ProgressBar/ProgressTxt").GetComponent<Text>();
            currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
            cost1Num = mTransform.Find("Buttons/Mid/Cost1/Cost1Num").GetComponent<Text>();
            mid = mTransform.Find("Buttons/Mid").gameObject;
            right = mTransform.Find("Buttons/Right").gameObject;
            left = mTransform.Find("Buttons/Left").gameObject;
            buttons = mTransform.Find("Buttons").gameObject;
            // effectParent is a child of UpgradeBtn, so effects placed under it follow that
            // button's position and active state.
            effectParent = mTransform.Find("UpgradeBtn/EffectParent").gameObject;
        }
    }
}
