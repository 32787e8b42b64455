/*
 * Caches the widgets of an equipment result panel built on the same skeleton as the card result
 * panel. It has a TopContainer title, a Container list reached through ListDi, ListPack and
 * Viewport down to Content, a BotContainer with Left, Mid and Right button columns, an
 * AutoBotContainer for automatic mode, a Mask and an EffectPoint. It binds a Currency button with
 * its icon and text where the card panel has Coin, and it binds no upgrade button. Lookups run
 * once in the constructor under mTransform, and the fields are then plain references for other
 * code.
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
	public class CallEquipResultShowComponent : ComponentBase
	{
		/// <summary>
		/// S3Button is also requested on Cost1, Cost2 and Currency, so those nodes must carry that
		/// component just like the call, auto and quit buttons.
		/// </summary>
		[HideInInspector] public S3Button mask;
		[HideInInspector] public S3Button quitBtn;
		[HideInInspector] public S3Button autoBtn;
		[HideInInspector] public S3Button callBtn2;
		[HideInInspector] public S3Button cost2;
		[HideInInspector] public S3Button cost1;
		[HideInInspector] public S3Button callBtn1;
		[HideInInspector] public S3Button currency;
		[HideInInspector] public Image container;
		[HideInInspector] public Image needCall;
		[HideInInspector] public Image autoTips;
		[HideInInspector] public Image autoIcon;
		[HideInInspector] public Image dI;
		[HideInInspector] public Image cost1Icon;
		[HideInInspector] public Image icon;
		[HideInInspector] public Image cost2Icon;
		[HideInInspector] public Image listDi;
		[HideInInspector] public Image viewport;
		/// <summary>
		/// Refers to AutoBotContainer/AutoTips/AutoIcon, a different node from autoIcon, which
		/// lives under AutoBtn in the Right column.
		/// </summary>
		[HideInInspector] public Image AutoTipsAutoIconI;
		[HideInInspector] public Text backTxt;
		[HideInInspector] public Text cost1Count;
		[HideInInspector] public Text quitTxt;
		[HideInInspector] public Text callBtn1Txt;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text currencyTxt;
		[HideInInspector] public Text cost2Count;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text callBtn2Txt;
		[HideInInspector] public Text autoTxt;
		[HideInInspector] public Text autoTipsTxt;
		[HideInInspector] public GameObject buttons;
		[HideInInspector] public GameObject topContainer;
		[HideInInspector] public GameObject right;
		[HideInInspector] public GameObject autoBotContainer;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject left;
		[HideInInspector] public GameObject botContainer;
		[HideInInspector] public GameObject mid;
		[HideInInspector] public GameObject listPack;
		[HideInInspector] public GameObject effectPoint;

		/// <summary>
		/// Relies on mTransform from ComponentBase, whose constructor runs first. Paths are
		/// relative and matched exactly. If any segment is missing, Find returns null and the
		/// following GetComponent or gameObject access throws, so construction fails at the first
		/// bad path in the order written here.
		/// </summary>
		public CallEquipResultShowComponent(Transform transform): base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			// QuitBtn belongs to the automatic-mode bar rather than to BotContainer, so it and the
			// call buttons live in separate subtrees.
			quitBtn = mTransform.Find("AutoBotContainer/QuitBtn").GetComponent<S3Button>();
			autoBtn = mTransform.Find("BotContainer/Buttons/Right/AutoBtn").GetComponent<S3Button>();
			callBtn2 = mTransform.Find("BotContainer/Buttons/Mid/CallBtn2").GetComponent<S3Button>();
			cost2 = mTransform.Find("BotContainer/Buttons/Mid/Cost2").GetComponent<S3Button>();
			cost1 = mTransform.Find("BotContainer/Buttons/Left/Cost1").GetComponent<S3Button>();
			callBtn1 = mTransform.Find("BotContainer/Buttons/Left/CallBtn1").GetComponent<S3Button>();
			// Currency is a direct child of the root, so it sits outside both bottom bars and the
			// list.
			currency = mTransform.Find("Currency").GetComponent<S3Button>();
			container = mTransform.Find("Container").GetComponent<Image>();
			needCall = mTransform.Find("AutoBotContainer/NeedCall").GetComponent<Image>();
			autoTips = mTransform.Find("AutoBotContainer/AutoTips").GetComponent<Image>();
			autoIcon = mTransform.Find("BotContainer/Buttons/Right/AutoBtn/AutoIcon").GetComponent<Image>();
			dI = mTransform.Find("TopContainer/DI").GetComponent<Image>();
			cost1Icon = mTransform.Find("BotContainer/Buttons/Left/Cost1/Cost1Icon").GetComponent<Image>();
			icon = mTransform.Find("Currency/Icon").GetComponent<Image>();
			cost2Icon = mTransform.Find("BotContainer/Buttons/Mid/Cost2/Cost2Icon").GetComponent<Image>();
			listDi = mTransform.Find("Container/ListDi").GetComponent<Image>();
			viewport = mTransform.Find("Container/ListDi/ListPack/Viewport").GetComponent<Image>();
			AutoTipsAutoIconI = mTransform.Find("AutoBotContainer/AutoTips/AutoIcon").GetComponent<Image>();
			backTxt = mTransform.Find("BotContainer/BackTxt").GetComponent<Text>();
			cost1Count = mTransform.Find("BotContainer/Buttons/Left/Cost1/Cost1Count").GetComponent<Text>();
			quitTxt = mTransform.Find("AutoBotContainer/QuitBtn/QuitTxt").GetComponent<Text>();
			callBtn1Txt = mTransform.Find("BotContainer/Buttons/Left/CallBtn1/CallBtn1Txt").GetComponent<Text>();
			desTxt = mTransform.Find("AutoBotContainer/NeedCall/DesTxt").GetComponent<Text>();
			currencyTxt = mTransform.Find("Currency/CurrencyTxt").GetComponent<Text>();
			cost2Count = mTransform.Find("BotContainer/Buttons/Mid/Cost2/Cost2Count").GetComponent<Text>();
			title_Txt = mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
			callBtn2Txt = mTransform.Find("BotContainer/Buttons/Mid/CallBtn2/CallBtn2Txt").GetComponent<Text>();
			autoTxt = mTransform.Find("BotContainer/Buttons/Right/AutoBtn/AutoTxt").GetComponent<Text>();
			autoTipsTxt = mTransform.Find("AutoBotContainer/AutoTips/AutoTipsTxt").GetComponent<Text>();
			// The GameObject handles come last; buttons, left, mid and right repeat parts of the
			// paths already used for the call and cost nodes above.
			buttons = mTransform.Find("BotContainer/Buttons").gameObject;
			topContainer = mTransform.Find("TopContainer").gameObject;
			right = mTransform.Find("BotContainer/Buttons/Right").gameObject;
			autoBotContainer = mTransform.Find("AutoBotContainer").gameObject;
			content = mTransform.Find("Container/ListDi/ListPack/Viewport/Content").gameObject;
			left = mTransform.Find("BotContainer/Buttons/Left").gameObject;
			botContainer = mTransform.Find("BotContainer").gameObject;
			mid = mTransform.Find("BotContainer/Buttons/Mid").gameObject;
			listPack = mTransform.Find("Container/ListDi/ListPack").gameObject;
			// EffectPoint is a direct child of the root, and with no UpgradeBtn here it is the
			// only effect anchor this class binds.
			effectPoint = mTransform.Find("EffectPoint").gameObject;
		}
	}
}
