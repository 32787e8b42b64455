/*
 * Binds the UI hierarchy under the given Transform to typed public fields. The constructor hands
 * the Transform to ComponentBase, then resolves fixed slash-separated child paths relative to
 * mTransform and stores the S3Button, Image, Text and GameObject it finds at each one. All lookups
 * run once, in the order written, inside the constructor. The prefab's node names and nesting must
 * therefore match these strings when the component is built, and later code reaches the widgets
 * through these fields without searching again.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds references only and has no behaviour of its own, so a renamed or moved node in the
    /// prefab has to be matched by editing the path string below.
    /// </summary>
    public class CallRingComponent: ComponentBase
    {
	    [HideInInspector] public S3Button searchBtn;
	    [HideInInspector] public S3Button cost2;
	    [HideInInspector] public S3Button callBtn1;
	    [HideInInspector] public S3Button cost1;
	    [HideInInspector] public S3Button upgradeBtn;
	    [HideInInspector] public S3Button callBtn2;
	    [HideInInspector] public S3Button currency;
	    [HideInInspector] public Image progressBar;
	    [HideInInspector] public Image cost2Icon;
	    [HideInInspector] public Image ima;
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
	    /// Transform.Find returns null for a path that does not exist, and the chained GetComponent
	    /// or .gameObject then throws, so construction stops and no half-filled component reaches
	    /// the caller. A node that exists but lacks the requested component leaves its field null
	    /// instead.
	    /// </summary>
	    public CallRingComponent(Transform transform) : base(transform)
	    {
		    searchBtn = mTransform.Find("ProgressBar/SearchBtn").GetComponent<S3Button>();
		    cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<S3Button>();
		    callBtn1 = mTransform.Find("Buttons/Left/CallBtn1").GetComponent<S3Button>();
		    cost1 = mTransform.Find("Buttons/Left/Cost1").GetComponent<S3Button>();
		    upgradeBtn = mTransform.Find("UpgradeBtn").GetComponent<S3Button>();
		    callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<S3Button>();
		    currency = mTransform.Find("Currency").GetComponent<S3Button>();
		    // The ProgressBar node is both an Image here and the parent of searchBtn, lv, lvTxt,
		    // lightIma and progressTxt, so hiding or moving it affects all of them.
		    progressBar = mTransform.Find("ProgressBar").GetComponent<Image>();
		    cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<Image>();
		    ima = mTransform.Find("Ima").GetComponent<Image>();
		    cost1Icon = mTransform.Find("Buttons/Left/Cost1/Cost1Icon").GetComponent<Image>();
		    currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
		    // This bgIma is the BgIma child of Currency, not a root-level image as in
		    // CallRuneComponent.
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
		    // These three are kept as GameObjects rather than components, so callers work on whole
		    // subtrees; left and right are children of buttons.
		    left = mTransform.Find("Buttons/Left").gameObject;
		    buttons = mTransform.Find("Buttons").gameObject;
		    right = mTransform.Find("Buttons/Right").gameObject;
		    // EffectParent sits under UpgradeBtn, so anything placed under it follows that
		    // button's transform.
		    effectParent = mTransform.Find("UpgradeBtn/EffectParent").gameObject;
        }
    }
}
