/*
 * Binds the widgets of an equipment call screen. These are a background holding the equipment
 * image, a level progress bar with a search button, a currency display, an upgrade button, and a
 * row of three columns. The Left column holds a free button and an advert badge, and the Mid and
 * Right columns each hold a call button with its cost. All lookups happen once in the constructor,
 * by fixed paths under the inherited mTransform, and there is no other behaviour, so the fields
 * only work while the prefab keeps the layout these paths describe.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;


namespace HotUpdate.Play
{
	public class CallEquipComponent : ComponentBase
	{
		/// <summary>
		/// The column placement differs from the result panels: CallBtn1 and Cost1 are under Mid,
		/// CallBtn2 and Cost2 are under Right, and the Left column holds FreeBtn and Advert.
		/// </summary>
		[HideInInspector] public S3Button freeBtn;
		[HideInInspector] public S3Button upgradeBtn;
		[HideInInspector] public S3Button currency;
		[HideInInspector] public S3Button callBtn2;
		[HideInInspector] public S3Button cost2;
		[HideInInspector] public S3Button callBtn1;
		[HideInInspector] public S3Button cost1;
		[HideInInspector] public S3Button searchBtn;
		[HideInInspector] public Image cost2Icon;
		[HideInInspector] public Image cost1Icon;
		[HideInInspector] public Image advertIcon;
		[HideInInspector] public Image advert;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image progressBar;
		[HideInInspector] public Image currencyIcon;
		[HideInInspector] public Image equipIma;
		[HideInInspector] public Image lightIma;
		[HideInInspector] public Image lv;
		[HideInInspector] public Image bgIma;
		[HideInInspector] public Text upgradeBtnTxt;
		[HideInInspector] public Text txt;
		[HideInInspector] public Text conditionTxt;
		[HideInInspector] public Text progressTxt;
		[HideInInspector] public Text cost2Num;
		[HideInInspector] public Text cost1Num;
		[HideInInspector] public Text callBtn1Txt;
		[HideInInspector] public Text callBtn2Txt;
		[HideInInspector] public Text currencyNum;
		[HideInInspector] public Text lvTxt;
		[HideInInspector] public Text advertTxt;
		[HideInInspector] public GameObject left;
		[HideInInspector] public GameObject buttons;
		[HideInInspector] public GameObject mid;
		[HideInInspector] public GameObject right;
		[HideInInspector] public GameObject effectParent;

		/// <summary>
		/// Depends on mTransform from ComponentBase, whose constructor runs before this body. A
		/// missing path makes Find return null and the chained call throw, ending construction. A
		/// node that is present but lacks the requested component leaves that field null.
		/// </summary>
		public CallEquipComponent(Transform transform): base(transform)
		{
			freeBtn = mTransform.Find("Buttons/Left/FreeBtn").GetComponent<S3Button>();
			upgradeBtn = mTransform.Find("UpgradeBtn").GetComponent<S3Button>();
			currency = mTransform.Find("Currency").GetComponent<S3Button>();
			callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<S3Button>();
			cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<S3Button>();
			callBtn1 = mTransform.Find("Buttons/Mid/CallBtn1").GetComponent<S3Button>();
			cost1 = mTransform.Find("Buttons/Mid/Cost1").GetComponent<S3Button>();
			// SearchBtn, LightIma and Lv, with Lv's LvTxt, are all children of ProgressBar, which
			// is itself taken as an Image.
			searchBtn = mTransform.Find("ProgressBar/SearchBtn").GetComponent<S3Button>();
			cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<Image>();
			cost1Icon = mTransform.Find("Buttons/Mid/Cost1/Cost1Icon").GetComponent<Image>();
			advertIcon = mTransform.Find("Buttons/Left/Advert/AdvertIcon").GetComponent<Image>();
			// Advert is read as an Image, and its icon and text are separate children; FreeBtn's
			// label is simply named Txt.
			advert = mTransform.Find("Buttons/Left/Advert").GetComponent<Image>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			progressBar = mTransform.Find("ProgressBar").GetComponent<Image>();
			currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
			equipIma = mTransform.Find("Bg/EquipIma").GetComponent<Image>();
			lightIma = mTransform.Find("ProgressBar/LightIma").GetComponent<Image>();
			lv = mTransform.Find("ProgressBar/Lv").GetComponent<Image>();
			bgIma = mTransform.Find("Currency/BgIma").GetComponent<Image>();
			upgradeBtnTxt = mTransform.Find("UpgradeBtn/UpgradeBtnTxt").GetComponent<Text>();
			txt = mTransform.Find("Buttons/Left/FreeBtn/Txt").GetComponent<Text>();
			conditionTxt = mTransform.Find("UpgradeBtn/ConditionTxt").GetComponent<Text>();
			progressTxt = mTransform.Find("ProgressBar/ProgressTxt").GetComponent<Text>();
			cost2Num = mTransform.Find("Buttons/Right/Cost2/Cost2Num").GetComponent<Text>();
			cost1Num = mTransform.Find("Buttons/Mid/Cost1/Cost1Num").GetComponent<Text>();
			callBtn1Txt = mTransform.Find("Buttons/Mid/CallBtn1/CallBtn1Txt").GetComponent<Text>();
			callBtn2Txt = mTransform.Find("Buttons/Right/CallBtn2/CallBtn2Txt").GetComponent<Text>();
			currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
			lvTxt = mTransform.Find("ProgressBar/Lv/LvTxt").GetComponent<Text>();
			advertTxt = mTransform.Find("Buttons/Left/Advert/AdvertTxt").GetComponent<Text>();
			// The group nodes are fetched last as GameObjects. Their children were already
			// resolved above through full paths, so none of the earlier lookups depend on these
			// fields.
			left = mTransform.Find("Buttons/Left").gameObject;
			buttons = mTransform.Find("Buttons").gameObject;
			mid = mTransform.Find("Buttons/Mid").gameObject;
			right = mTransform.Find("Buttons/Right").gameObject;
			effectParent = mTransform.Find("UpgradeBtn/EffectParent").gameObject;
		}
	}
}
