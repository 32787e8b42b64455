/*
 * Resolves the UI hierarchy under the given Transform into typed public fields for a panel with
 * three button groups (Left, Mid, Right) under Buttons, plus a progress bar, a currency display
 * and a GoRuneBtn node. The constructor passes the Transform to ComponentBase and then runs one
 * Transform.Find per field against mTransform, reading either a component or the node's
 * GameObject. Nothing is looked up after construction, so the fields reflect the hierarchy as it
 * was at that moment. Any path that no longer matches the prefab makes the constructor throw on
 * the null result of Find.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Several field names repeat those in CallRingComponent, but the paths behind them differ, so
    /// code written for one panel cannot assume the other's layout.
    /// </summary>
    public class CallRuneComponent: ComponentBase
    {
	    [HideInInspector] public S3Button cost2;
	    [HideInInspector] public S3Button freeBtn;
	    [HideInInspector] public S3Button callBtn1;
	    [HideInInspector] public S3Button callBtn2;
	    [HideInInspector] public S3Button searchBtn;
	    [HideInInspector] public S3Button goRuneBtn;
	    [HideInInspector] public S3Button cost1;
	    [HideInInspector] public S3Button currency;
	    [HideInInspector] public Image di;
	    [HideInInspector] public Image bgIma;
	    [HideInInspector] public Image advertIcon;
	    [HideInInspector] public Image advert;
	    [HideInInspector] public Image nextIcon;
	    [HideInInspector] public Image currencyIcon;
	    [HideInInspector] public Image cost1Icon;
	    [HideInInspector] public Image lightIma;
	    [HideInInspector] public Image progressBar;
	    [HideInInspector] public Image cost2Icon;
	    [HideInInspector] public Image icon;
	    [HideInInspector] public Image preIcon;
	    [HideInInspector] public Image bg;
	    [HideInInspector] public Image CurrencyBgImaI;
	    [HideInInspector] public Text cost2Num;
	    [HideInInspector] public Text callBtn1Txt;
	    [HideInInspector] public Text cost1Num;
	    [HideInInspector] public Text callBtn2Txt;
	    [HideInInspector] public Text advertTxt;
	    [HideInInspector] public Text desTxt;
	    [HideInInspector] public Text barTxt;
	    [HideInInspector] public Text txt;
	    [HideInInspector] public Text currencyNum;
	    [HideInInspector] public Text FreeBtnTxtT;
	    [HideInInspector] public GameObject left;
	    [HideInInspector] public GameObject right;
	    [HideInInspector] public GameObject mid;
	    [HideInInspector] public GameObject buttons;
	    /// <summary>
	    /// Paths are relative to mTransform. Find treats each slash as one step down the hierarchy,
	    /// so every intermediate node, such as Buttons/Mid for callBtn1, must exist.
	    /// </summary>
	    public CallRuneComponent(Transform transform) : base(transform)
	    {
		    cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<S3Button>();
		    // freeBtn occupies the Left group, which pushes callBtn1 and cost1 into Mid, unlike
		    // CallRingComponent where CallBtn1 and Cost1 are under Left.
		    freeBtn = mTransform.Find("Buttons/Left/FreeBtn").GetComponent<S3Button>();
		    callBtn1 = mTransform.Find("Buttons/Mid/CallBtn1").GetComponent<S3Button>();
		    callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<S3Button>();
		    searchBtn = mTransform.Find("ProgressBar/SearchBtn").GetComponent<S3Button>();
		    goRuneBtn = mTransform.Find("GoRuneBtn").GetComponent<S3Button>();
		    cost1 = mTransform.Find("Buttons/Mid/Cost1").GetComponent<S3Button>();
		    currency = mTransform.Find("Currency").GetComponent<S3Button>();
		    di = mTransform.Find("GoRuneBtn/di").GetComponent<Image>();
		    bgIma = mTransform.Find("BgIma").GetComponent<Image>();
		    // advert and advertIcon share the Left group with freeBtn.
		    advertIcon = mTransform.Find("Buttons/Left/Advert/AdvertIcon").GetComponent<Image>();
		    advert = mTransform.Find("Buttons/Left/Advert").GetComponent<Image>();
		    nextIcon = mTransform.Find("ProgressBar/NextIcon").GetComponent<Image>();
		    currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
		    cost1Icon = mTransform.Find("Buttons/Mid/Cost1/Cost1Icon").GetComponent<Image>();
		    lightIma = mTransform.Find("ProgressBar/LightIma").GetComponent<Image>();
		    progressBar = mTransform.Find("ProgressBar").GetComponent<Image>();
		    cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<Image>();
		    icon = mTransform.Find("GoRuneBtn/Icon").GetComponent<Image>();
		    preIcon = mTransform.Find("ProgressBar/PreIcon").GetComponent<Image>();
		    bg = mTransform.Find("Bg").GetComponent<Image>();
		    // Two nodes are named BgIma: bgIma is the one directly under the root, and
		    // CurrencyBgImaI is the one under Currency. The suffixed name keeps the two fields
		    // apart.
		    CurrencyBgImaI = mTransform.Find("Currency/BgIma").GetComponent<Image>();
		    cost2Num = mTransform.Find("Buttons/Right/Cost2/Cost2Num").GetComponent<Text>();
		    callBtn1Txt = mTransform.Find("Buttons/Mid/CallBtn1/CallBtn1Txt").GetComponent<Text>();
		    cost1Num = mTransform.Find("Buttons/Mid/Cost1/Cost1Num").GetComponent<Text>();
		    callBtn2Txt = mTransform.Find("Buttons/Right/CallBtn2/CallBtn2Txt").GetComponent<Text>();
		    advertTxt = mTransform.Find("Buttons/Left/Advert/AdvertTxt").GetComponent<Text>();
		    desTxt = mTransform.Find("ProgressBar/DesTxt").GetComponent<Text>();
		    barTxt = mTransform.Find("ProgressBar/BarTxt").GetComponent<Text>();
		    // txt and di both live under GoRuneBtn, alongside icon.
		    txt = mTransform.Find("GoRuneBtn/txt").GetComponent<Text>();
		    currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
		    // The path ends in a child called Txt, not FreeBtnTxt, unlike the other button labels.
		    FreeBtnTxtT = mTransform.Find("Buttons/Left/FreeBtn/Txt").GetComponent<Text>();
		    // left, right and mid are GameObject handles on the three children of Buttons, and
		    // buttons is their common parent.
		    left = mTransform.Find("Buttons/Left").gameObject;
		    right = mTransform.Find("Buttons/Right").gameObject;
		    mid = mTransform.Find("Buttons/Mid").gameObject;
		    buttons = mTransform.Find("Buttons").gameObject;
        }
    }
}
