/*
 * Caches the widgets of a panel so other code can set texts, icons and handlers without searching
 * the hierarchy again. The panel has a progress bar, a currency display, a pet image, an upgrade
 * button, and two call buttons, each paired with a cost button. The constructor resolves every
 * field by a path under mTransform, inherited from ComponentBase, and nothing here reads or
 * changes the widgets afterward. Only the Left and Right button groups exist in this layout, and
 * CallBtn1 sits under Left.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;
using DG.Tweening;
namespace HotUpdate.Play
{
    public class CallNecklaceComponent : ComponentBase
    {
        /// <summary>
        /// Both cost entries are S3Buttons rather than plain images, so the cost badge itself can
        /// take clicks. Its icon and number are separate children, resolved below.
        /// </summary>
        [HideInInspector] public S3Button searchBtn;
        [HideInInspector] public S3Button cost2;
        [HideInInspector] public S3Button callBtn1;
        [HideInInspector] public S3Button cost1;
        [HideInInspector] public S3Button upgradeBtn;
        [HideInInspector] public S3Button callBtn2;
        [HideInInspector] public S3Button currency;
        /// <summary>
        /// progressBar is the Image on the ProgressBar node itself. searchBtn, lv, lvTxt, lightIma
        /// and progressTxt all sit beneath it, so deactivating that node hides them too.
        /// </summary>
        [HideInInspector] public Image progressBar;
        [HideInInspector] public Image cost2Icon;
        [HideInInspector] public Image petIma;
        [HideInInspector] public Image cost1Icon;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image bgIma;
        [HideInInspector] public Image lv;
        [HideInInspector] public Image lightIma;
        [HideInInspector] public Image bg;
        [HideInInspector] public Text upgradeBtnTxt;
        [HideInInspector] public Text currencyNum;
        [HideInInspector] public Text lvTxt;
        [HideInInspector] public Text cost1Num;
        [HideInInspector] public Text callBtn1Txt;
        [HideInInspector] public Text callBtn2Txt;
        [HideInInspector] public Text progressTxt;
        [HideInInspector] public Text cost2Num;
        [HideInInspector] public GameObject left;
        [HideInInspector] public GameObject buttons;
        [HideInInspector] public GameObject right;
        [HideInInspector] public GameObject effectParent;
        /// <summary>
        /// Each Find takes a slash-separated path relative to mTransform. A missing child makes
        /// Find return null, and the GetComponent or gameObject access after it throws. A child
        /// that exists but lacks the requested component leaves its field null instead.
        /// </summary>
        public CallNecklaceComponent(Transform transform) : base(transform)
        {
            searchBtn = mTransform.Find("ProgressBar/SearchBtn").GetComponent<S3Button>();
            cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<S3Button>();
            callBtn1 = mTransform.Find("Buttons/Left/CallBtn1").GetComponent<S3Button>();
            cost1 = mTransform.Find("Buttons/Left/Cost1").GetComponent<S3Button>();
            upgradeBtn = mTransform.Find("UpgradeBtn").GetComponent<S3Button>();
            callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<S3Button>();
            currency = mTransform.Find("Currency").GetComponent<S3Button>();
            progressBar = mTransform.Find("ProgressBar").GetComponent<Image>();
            cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<Image>();
            petIma = mTransform.Find("PetIma").GetComponent<Image>();
            cost1Icon = mTransform.Find("Buttons/Left/Cost1/Cost1Icon").GetComponent<Image>();
            currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
            bgIma = mTransform.Find("Currency/BgIma").GetComponent<Image>();
            lv = mTransform.Find("ProgressBar/Lv").GetComponent<Image>();
            lightIma = mTransform.Find("ProgressBar/LightIma").GetComponent<Image>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            upgradeBtnTxt = mTransform.Find("UpgradeBtn/UpgradeBtnTxt").GetComponent<Text>();
            currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
            lvTxt = mTransform.Find("ProgressBar/Lv/LvTxt").GetComponent<Text>();
            cost1Num = mTransform.Find("Buttons/Left/Cost1/Cost1Num").GetComponent<Text>();
            callBtn1Txt = mTransform.Find("Buttons/Left/CallBtn1/CallBtn1Txt").GetComponent<Text>();
            callBtn2Txt = mTransform.Find("Buttons/Right/CallBtn2/CallBtn2Txt").GetComponent<Text>();
            progressTxt = mTransform.Find("ProgressBar/ProgressTxt").GetComponent<Text>();
            cost2Num = mTransform.Find("Buttons/Right/Cost2/Cost2Num").GetComponent<Text>();
            left = mTransform.Find("Buttons/Left").gameObject;
            buttons = mTransform.Find("Buttons").gameObject;
            right = mTransform.Find("Buttons/Right").gameObject;
            // effectParent is a child of UpgradeBtn, so anything parented to it moves and hides
            // with the upgrade button.
            effectParent = mTransform.Find("UpgradeBtn/EffectParent").gameObject;
        }
    }
}
