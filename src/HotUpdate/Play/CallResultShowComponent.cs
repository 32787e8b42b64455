/*
 * Binds the widgets of a result screen: a mask button, a top bar with a title, a scrolling list
 * inside Container/ListDi/ListPack, a currency display, an effect point, and two bottom areas.
 * BotContainer carries two call buttons with costs, an auto button, an upgrade button and a back
 * label. AutoBotContainer carries a quit button, auto tips and a need-call notice. Every reference
 * is resolved once in the constructor by a path under mTransform, and this class sets no
 * visibility itself.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;
namespace HotUpdate.Play
{
    public class CallResultShowComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        /// <summary>
        /// autoBtn belongs to BotContainer/Buttons/Right and quitBtn to AutoBotContainer, so the
        /// two buttons sit in different bottom areas.
        /// </summary>
        [HideInInspector] public S3Button autoBtn;
        [HideInInspector] public S3Button callBtn2;
        [HideInInspector] public S3Button cost2;
        [HideInInspector] public S3Button callBtn1;
        [HideInInspector] public S3Button upgradeBtn;
        [HideInInspector] public S3Button cost1;
        [HideInInspector] public S3Button currency;
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public Image autoIcon;
        /// <summary>
        /// dI is bound to TopContainer/DI, a sibling of Title_Txt under TopContainer.
        /// </summary>
        [HideInInspector] public Image dI;
        [HideInInspector] public Image cost2Icon;
        [HideInInspector] public Image cost1Icon;
        /// <summary>
        /// icon is the currency icon, found at Currency/Icon rather than Currency/CurrencyIcon; its
        /// label is currencyTxt.
        /// </summary>
        [HideInInspector] public Image icon;
        [HideInInspector] public Image autoTips;
        [HideInInspector] public Image container;
        [HideInInspector] public Image listDi;
        /// <summary>
        /// viewport is typed as an Image on ListPack/Viewport, not a GameObject; the Content under
        /// it is bound separately as a GameObject.
        /// </summary>
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image needCall;
        /// <summary>
        /// Two children are named AutoIcon: autoIcon is under AutoBtn in BotContainer, and
        /// AutoTipsAutoIconI is under AutoTips in AutoBotContainer. Keep their paths distinct when
        /// editing either.
        /// </summary>
        [HideInInspector] public Image AutoTipsAutoIconI;
        [HideInInspector] public Text backTxt;
        [HideInInspector] public Text autoTxt;
        [HideInInspector] public Text desTxt;
        [HideInInspector] public Text callBtn2Txt;
        /// <summary>
        /// Cost labels in this hierarchy are named Cost1Count and Cost2Count, not Cost1Num and
        /// Cost2Num.
        /// </summary>
        [HideInInspector] public Text cost2Count;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text quitTxt;
        [HideInInspector] public Text callBtn1Txt;
        [HideInInspector] public Text currencyTxt;
        [HideInInspector] public Text cost1Count;
        [HideInInspector] public Text autoTipsTxt;
        [HideInInspector] public Text upgradeBtnTxt;
        [HideInInspector] public GameObject autoBotContainer;
        [HideInInspector] public GameObject mid;
        [HideInInspector] public GameObject right;
        [HideInInspector] public GameObject left;
        [HideInInspector] public GameObject buttons;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject listPack;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject effectParent;
        [HideInInspector] public GameObject effectPoint;
        /// <summary>
        /// Any missing path makes Find return null, and the next GetComponent or gameObject access
        /// throws, so the hierarchy must contain every path listed here.
        /// </summary>
        public CallResultShowComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            autoBtn = mTransform.Find("BotContainer/Buttons/Right/AutoBtn").GetComponent<S3Button>();
            callBtn2 = mTransform.Find("BotContainer/Buttons/Mid/CallBtn2").GetComponent<S3Button>();
            cost2 = mTransform.Find("BotContainer/Buttons/Mid/Cost2").GetComponent<S3Button>();
            callBtn1 = mTransform.Find("BotContainer/Buttons/Left/CallBtn1").GetComponent<S3Button>();
            // The upgrade button is under BotContainer, so its path and the paths of its
            // UpgradeBtnTxt and EffectParent children all carry that prefix.
            upgradeBtn = mTransform.Find("BotContainer/UpgradeBtn").GetComponent<S3Button>();
            cost1 = mTransform.Find("BotContainer/Buttons/Left/Cost1").GetComponent<S3Button>();
            currency = mTransform.Find("Currency").GetComponent<S3Button>();
            quitBtn = mTransform.Find("AutoBotContainer/QuitBtn").GetComponent<S3Button>();
            autoIcon = mTransform.Find("BotContainer/Buttons/Right/AutoBtn/AutoIcon").GetComponent<Image>();
            dI = mTransform.Find("TopContainer/DI").GetComponent<Image>();
            cost2Icon = mTransform.Find("BotContainer/Buttons/Mid/Cost2/Cost2Icon").GetComponent<Image>();
            cost1Icon = mTransform.Find("BotContainer/Buttons/Left/Cost1/Cost1Icon").GetComponent<Image>();
            icon = mTransform.Find("Currency/Icon").GetComponent<Image>();
            autoTips = mTransform.Find("AutoBotContainer/AutoTips").GetComponent<Image>();
            container = mTransform.Find("Container").GetComponent<Image>();
            listDi = mTransform.Find("Container/ListDi").GetComponent<Image>();
            viewport = mTransform.Find("Container/ListDi/ListPack/Viewport").GetComponent<Image>();
            needCall = mTransform.Find("AutoBotContainer/NeedCall").GetComponent<Image>();
            AutoTipsAutoIconI = mTransform.Find("AutoBotContainer/AutoTips/AutoIcon").GetComponent<Image>();
            backTxt = mTransform.Find("BotContainer/BackTxt").GetComponent<Text>();
            autoTxt = mTransform.Find("BotContainer/Buttons/Right/AutoBtn/AutoTxt").GetComponent<Text>();
            desTxt = mTransform.Find("AutoBotContainer/NeedCall/DesTxt").GetComponent<Text>();
            callBtn2Txt = mTransform.Find("BotContainer/Buttons/Mid/CallBtn2/CallBtn2Txt").GetComponent<Text>();
            cost2Count = mTransform.Find("BotContainer/Buttons/Mid/Cost2/Cost2Count").GetComponent<Text>();
            title_Txt = mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
            quitTxt = mTransform.Find("AutoBotContainer/QuitBtn/QuitTxt").GetComponent<Text>();
            callBtn1Txt = mTransform.Find("BotContainer/Buttons/Left/CallBtn1/CallBtn1Txt").GetComponent<Text>();
            currencyTxt = mTransform.Find("Currency/CurrencyTxt").GetComponent<Text>();
            cost1Count = mTransform.Find("BotContainer/Buttons/Left/Cost1/Cost1Count").GetComponent<Text>();
            autoTipsTxt = mTransform.Find("AutoBotContainer/AutoTips/AutoTipsTxt").GetComponent<Text>();
            upgradeBtnTxt = mTransform.Find("BotContainer/UpgradeBtn/UpgradeBtnTxt").GetComponent<Text>();
            autoBotContainer = mTransform.Find("AutoBotContainer").gameObject;
            mid = mTransform.Find("BotContainer/Buttons/Mid").gameObject;
            right = mTransform.Find("BotContainer/Buttons/Right").gameObject;
            left = mTransform.Find("BotContainer/Buttons/Left").gameObject;
            buttons = mTransform.Find("BotContainer/Buttons").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            content = mTransform.Find("Container/ListDi/ListPack/Viewport/Content").gameObject;
            listPack = mTransform.Find("Container/ListDi/ListPack").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            effectParent = mTransform.Find("BotContainer/UpgradeBtn/EffectParent").gameObject;
            // effectPoint is a root-level child, separate from effectParent under the upgrade
            // button.
            effectPoint = mTransform.Find("EffectPoint").gameObject;
        }
    }
}
