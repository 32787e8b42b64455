/*
 * Gathers the widgets of a result screen into typed public fields. The screen has a root-level
 * mask, back button, currency display, top title bar and effect point, plus a Container holding a
 * progress bar, a three-group button row, an auto group and a ListDi list with a RunePack scroll
 * area. The constructor passes the Transform to ComponentBase and resolves each fixed path against
 * mTransform once, in the order written. If any path fails to resolve, construction throws.
 * Several fields point inside the single RuneItem node under RunePack, so they describe that one
 * node only, not any list entries created later.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Some names here match fields in the other panels, but the types differ: currency is an
    /// Image, and the same name is an S3Button elsewhere. Shared code therefore cannot treat these
    /// fields alike across panels.
    /// </summary>
    public class CallRuneResultShowComponent: ComponentBase
    {
	    [HideInInspector] public S3Button mask;
	    [HideInInspector] public S3Button cost2;
	    [HideInInspector] public S3Button backTxt;
	    [HideInInspector] public S3Button callBtn1;
	    [HideInInspector] public S3Button cost1;
	    [HideInInspector] public S3Button autoQuitBtn;
	    [HideInInspector] public S3Button callBtn2;
	    [HideInInspector] public S3Button autoBtn;
	    [HideInInspector] public Image listDi;
	    [HideInInspector] public Image cost2Icon;
	    [HideInInspector] public Image autoIcon;
	    [HideInInspector] public Image dI;
	    [HideInInspector] public Image nextIcon;
	    [HideInInspector] public Image autoTips;
	    [HideInInspector] public Image cost1Icon;
	    [HideInInspector] public Image currency;
	    [HideInInspector] public Image container;
	    [HideInInspector] public Image bg;
	    [HideInInspector] public Image currencyIcon;
	    [HideInInspector] public Image icon;
	    [HideInInspector] public Image preIcon;
	    [HideInInspector] public Image progressBar;
	    [HideInInspector] public Image lightIma;
	    [HideInInspector] public Image viewport;
	    [HideInInspector] public Image AutoTipsAutoIconI;
	    [HideInInspector] public Text quitTxt;
	    [HideInInspector] public Text desTxt;
	    [HideInInspector] public Text barTxt;
	    [HideInInspector] public Text firthTxt;
	    [HideInInspector] public Text autoTipsTxt;
	    [HideInInspector] public Text callBtn1Txt;
	    [HideInInspector] public Text callBtn2Txt;
	    [HideInInspector] public Text cost2Num;
	    [HideInInspector] public Text title_Txt;
	    [HideInInspector] public Text cost1Num;
	    [HideInInspector] public Text currencyNum;
	    [HideInInspector] public Text numTxt;
	    [HideInInspector] public GameObject topContainer;
	    [HideInInspector] public GameObject runePack;
	    [HideInInspector] public GameObject content;
	    [HideInInspector] public GameObject itemGrp;
	    [HideInInspector] public GameObject right;
	    [HideInInspector] public GameObject buttons;
	    [HideInInspector] public GameObject left;
	    [HideInInspector] public GameObject autoGroup;
	    [HideInInspector] public GameObject mid;
	    [HideInInspector] public GameObject runeItem;
	    [HideInInspector] public GameObject effectPoint;
	    /// <summary>
	    /// Most paths start at Container. Currency, TopContainer, Mask, BackTxt and EffectPoint sit
	    /// directly under mTransform.
	    /// </summary>
	    public CallRuneResultShowComponent(Transform transform) : base(transform)
	    {
		    // mask and backTxt are both root-level S3Button nodes. backTxt is read as a button
		    // despite its name.
		    mask = mTransform.Find("Mask").GetComponent<S3Button>();
		    // In this layout Left holds callBtn1 and cost1, Mid holds callBtn2 and cost2, and
		    // Right holds autoBtn.
		    cost2 = mTransform.Find("Container/Buttons/Mid/Cost2").GetComponent<S3Button>();
		    backTxt = mTransform.Find("BackTxt").GetComponent<S3Button>();
		    callBtn1 = mTransform.Find("Container/Buttons/Left/CallBtn1").GetComponent<S3Button>();
		    cost1 = mTransform.Find("Container/Buttons/Left/Cost1").GetComponent<S3Button>();
		    // autoQuitBtn, autoTips and their texts sit under AutoGroup, not under the Buttons
		    // row.
		    autoQuitBtn = mTransform.Find("Container/AutoGroup/AutoQuitBtn").GetComponent<S3Button>();
		    callBtn2 = mTransform.Find("Container/Buttons/Mid/CallBtn2").GetComponent<S3Button>();
		    autoBtn = mTransform.Find("Container/Buttons/Right/AutoBtn").GetComponent<S3Button>();
		    listDi = mTransform.Find("Container/ListDi").GetComponent<Image>();
		    cost2Icon = mTransform.Find("Container/Buttons/Mid/Cost2/Cost2Icon").GetComponent<Image>();
		    autoIcon = mTransform.Find("Container/Buttons/Right/AutoBtn/AutoIcon").GetComponent<Image>();
		    dI = mTransform.Find("TopContainer/DI").GetComponent<Image>();
		    nextIcon = mTransform.Find("Container/ProgressBar/NextIcon").GetComponent<Image>();
		    autoTips = mTransform.Find("Container/AutoGroup/AutoTips").GetComponent<Image>();
		    cost1Icon = mTransform.Find("Container/Buttons/Left/Cost1/Cost1Icon").GetComponent<Image>();
		    // Currency is read as an Image here. Its children CurrencyIcon and CurrencyNum are
		    // looked up by their own paths.
		    currency = mTransform.Find("Currency").GetComponent<Image>();
		    container = mTransform.Find("Container").GetComponent<Image>();
		    // bg, icon, numTxt and itemGrp all point into
		    // Container/ListDi/RunePack/RuneItem/ItemGrp. They are tied to that one RuneItem, so
		    // changing these fields changes only that node.
		    bg = mTransform.Find("Container/ListDi/RunePack/RuneItem/ItemGrp/Bg").GetComponent<Image>();
		    currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
		    icon = mTransform.Find("Container/ListDi/RunePack/RuneItem/ItemGrp/Icon").GetComponent<Image>();
		    preIcon = mTransform.Find("Container/ProgressBar/PreIcon").GetComponent<Image>();
		    progressBar = mTransform.Find("Container/ProgressBar").GetComponent<Image>();
		    lightIma = mTransform.Find("Container/ProgressBar/LightIma").GetComponent<Image>();
		    viewport = mTransform.Find("Container/ListDi/RunePack/Viewport").GetComponent<Image>();
		    // Two nodes are named AutoIcon: autoIcon is under AutoBtn, and AutoTipsAutoIconI is
		    // the one under AutoTips.
		    AutoTipsAutoIconI = mTransform.Find("Container/AutoGroup/AutoTips/AutoIcon").GetComponent<Image>();
		    quitTxt = mTransform.Find("Container/AutoGroup/AutoQuitBtn/QuitTxt").GetComponent<Text>();
		    desTxt = mTransform.Find("Container/ProgressBar/DesTxt").GetComponent<Text>();
		    barTxt = mTransform.Find("Container/ProgressBar/BarTxt").GetComponent<Text>();
		    firthTxt = mTransform.Find("Container/Buttons/Right/AutoBtn/FirthTxt").GetComponent<Text>();
		    autoTipsTxt = mTransform.Find("Container/AutoGroup/AutoTips/AutoTipsTxt").GetComponent<Text>();
		    callBtn1Txt = mTransform.Find("Container/Buttons/Left/CallBtn1/CallBtn1Txt").GetComponent<Text>();
		    callBtn2Txt = mTransform.Find("Container/Buttons/Mid/CallBtn2/CallBtn2Txt").GetComponent<Text>();
		    cost2Num = mTransform.Find("Container/Buttons/Mid/Cost2/Cost2Num").GetComponent<Text>();
		    // title_Txt and dI both belong to TopContainer.
		    title_Txt = mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
		    cost1Num = mTransform.Find("Container/Buttons/Left/Cost1/Cost1Num").GetComponent<Text>();
		    currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
		    numTxt = mTransform.Find("Container/ListDi/RunePack/RuneItem/ItemGrp/NumTxt").GetComponent<Text>();
		    topContainer = mTransform.Find("TopContainer").gameObject;
		    runePack = mTransform.Find("Container/ListDi/RunePack").gameObject;
		    // content is under Viewport, while RuneItem is a sibling of Viewport inside RunePack
		    // rather than a child of content.
		    content = mTransform.Find("Container/ListDi/RunePack/Viewport/Content").gameObject;
		    itemGrp = mTransform.Find("Container/ListDi/RunePack/RuneItem/ItemGrp").gameObject;
		    right = mTransform.Find("Container/Buttons/Right").gameObject;
		    buttons = mTransform.Find("Container/Buttons").gameObject;
		    left = mTransform.Find("Container/Buttons/Left").gameObject;
		    autoGroup = mTransform.Find("Container/AutoGroup").gameObject;
		    mid = mTransform.Find("Container/Buttons/Mid").gameObject;
		    runeItem = mTransform.Find("Container/ListDi/RunePack/RuneItem").gameObject;
		    // EffectPoint is a direct child of the root, so it does not move with Container.
		    effectPoint = mTransform.Find("EffectPoint").gameObject;
        }
    }
}
