/*
 * Looks up and caches the widgets of a result panel made of a top title bar, a scrolling list, a
 * bottom row with Left, Mid and Right button columns, and a separate automatic-mode bottom bar.
 * All of it happens once, in the constructor, by walking fixed child paths under the inherited
 * mTransform. After that the fields are plain references that other code reads and wires. The
 * class holds no logic of its own, so the prefab's node names and the path strings here must be
 * kept in step.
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
	public class CallCardResultShowComponent : ComponentBase
	{
		/// <summary>
		/// S3Button is requested on Mask, Cost1 and Cost2 as well as on the call, auto, quit and
		/// upgrade buttons, so each of those nodes must carry that component.
		/// </summary>
		[HideInInspector] public S3Button mask;
		[HideInInspector] public S3Button upgradeBtn;
		[HideInInspector] public S3Button autoBtn;
		[HideInInspector] public S3Button callBtn2;
		[HideInInspector] public S3Button cost2;
		[HideInInspector] public S3Button quitBtn;
		[HideInInspector] public S3Button cost1;
		[HideInInspector] public S3Button callBtn1;
		[HideInInspector] public Image listDi;
		[HideInInspector] public Image needCall;
		[HideInInspector] public Image autoTips;
		[HideInInspector] public Image autoIcon;
		[HideInInspector] public Image dI;
		[HideInInspector] public Image container;
		[HideInInspector] public Image coin;
		[HideInInspector] public Image icon;
		[HideInInspector] public Image cost1Icon;
		[HideInInspector] public Image cost2Icon;
		[HideInInspector] public Image ima;
		[HideInInspector] public Image viewport;
		/// <summary>
		/// A different node from autoIcon, although both nodes are named AutoIcon. This one sits
		/// under AutoTips in the automatic-mode bar, and autoIcon sits under AutoBtn in the Right
		/// column.
		/// </summary>
		[HideInInspector] public Image AutoTipsAutoIconI;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text autoTipsTxt;
		[HideInInspector] public Text upgradeBtnTxt;
		[HideInInspector] public Text autoTxt;
		[HideInInspector] public Text callBtn2Txt;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text coinTxt;
		[HideInInspector] public Text callBtn1Txt;
		[HideInInspector] public Text backTxt;
		[HideInInspector] public Text cost1Count;
		[HideInInspector] public Text cost2Count;
		[HideInInspector] public Text quitTxt;
		/// <summary>
		/// Group nodes are held as GameObject rather than as a component, so no particular
		/// component is required on them.
		/// </summary>
		[HideInInspector] public GameObject effectPoint;
		[HideInInspector] public GameObject right;
		[HideInInspector] public GameObject left;
		[HideInInspector] public GameObject botContainer;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject topContainer;
		[HideInInspector] public GameObject mid;
		[HideInInspector] public GameObject effectParent;
		[HideInInspector] public GameObject autoBotContainer;
		[HideInInspector] public GameObject listPack;
		[HideInInspector] public GameObject buttons;

		/// <summary>
		/// Relies on mTransform from ComponentBase, whose constructor runs before this body. Each
		/// path is relative to mTransform and matched by exact name. If any segment is missing,
		/// Find returns null and the chained GetComponent or gameObject access throws, so a renamed
		/// or moved prefab node stops construction at the first bad path. A node that exists but
		/// lacks the requested component leaves that field null instead.
		/// </summary>
		public CallCardResultShowComponent(Transform transform): base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			upgradeBtn = mTransform.Find("BotContainer/UpgradeBtn").GetComponent<S3Button>();
			autoBtn = mTransform.Find("BotContainer/Buttons/Right/AutoBtn").GetComponent<S3Button>();
			callBtn2 = mTransform.Find("BotContainer/Buttons/Mid/CallBtn2").GetComponent<S3Button>();
			cost2 = mTransform.Find("BotContainer/Buttons/Mid/Cost2").GetComponent<S3Button>();
			quitBtn = mTransform.Find("AutoBotContainer/QuitBtn").GetComponent<S3Button>();
			cost1 = mTransform.Find("BotContainer/Buttons/Left/Cost1").GetComponent<S3Button>();
			callBtn1 = mTransform.Find("BotContainer/Buttons/Left/CallBtn1").GetComponent<S3Button>();
			// listDi, viewport, listPack and content are successive levels of one chain,
			// Container/ListDi/ListPack/Viewport/Content.
			listDi = mTransform.Find("Container/ListDi").GetComponent<Image>();
			needCall = mTransform.Find("AutoBotContainer/NeedCall").GetComponent<Image>();
			autoTips = mTransform.Find("AutoBotContainer/AutoTips").GetComponent<Image>();
			autoIcon = mTransform.Find("BotContainer/Buttons/Right/AutoBtn/AutoIcon").GetComponent<Image>();
			dI = mTransform.Find("TopContainer/DI").GetComponent<Image>();
			container = mTransform.Find("Container").GetComponent<Image>();
			coin = mTransform.Find("Coin").GetComponent<Image>();
			icon = mTransform.Find("Coin/Icon").GetComponent<Image>();
			cost1Icon = mTransform.Find("BotContainer/Buttons/Left/Cost1/Cost1Icon").GetComponent<Image>();
			cost2Icon = mTransform.Find("BotContainer/Buttons/Mid/Cost2/Cost2Icon").GetComponent<Image>();
			ima = mTransform.Find("Ima").GetComponent<Image>();
			viewport = mTransform.Find("Container/ListDi/ListPack/Viewport").GetComponent<Image>();
			AutoTipsAutoIconI = mTransform.Find("AutoBotContainer/AutoTips/AutoIcon").GetComponent<Image>();
			desTxt = mTransform.Find("AutoBotContainer/NeedCall/DesTxt").GetComponent<Text>();
			autoTipsTxt = mTransform.Find("AutoBotContainer/AutoTips/AutoTipsTxt").GetComponent<Text>();
			upgradeBtnTxt = mTransform.Find("BotContainer/UpgradeBtn/UpgradeBtnTxt").GetComponent<Text>();
			autoTxt = mTransform.Find("BotContainer/Buttons/Right/AutoBtn/AutoTxt").GetComponent<Text>();
			callBtn2Txt = mTransform.Find("BotContainer/Buttons/Mid/CallBtn2/CallBtn2Txt").GetComponent<Text>();
			title_Txt = mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
			coinTxt = mTransform.Find("Coin/CoinTxt").GetComponent<Text>();
			callBtn1Txt = mTransform.Find("BotContainer/Buttons/Left/CallBtn1/CallBtn1Txt").GetComponent<Text>();
			backTxt = mTransform.Find("BotContainer/BackTxt").GetComponent<Text>();
			cost1Count = mTransform.Find("BotContainer/Buttons/Left/Cost1/Cost1Count").GetComponent<Text>();
			cost2Count = mTransform.Find("BotContainer/Buttons/Mid/Cost2/Cost2Count").GetComponent<Text>();
			quitTxt = mTransform.Find("AutoBotContainer/QuitBtn/QuitTxt").GetComponent<Text>();
			// EffectPoint is a direct child of the root, while effectParent lies inside
			// UpgradeBtn, so the two are separate anchor nodes.
			effectPoint = mTransform.Find("EffectPoint").gameObject;
			right = mTransform.Find("BotContainer/Buttons/Right").gameObject;
			left = mTransform.Find("BotContainer/Buttons/Left").gameObject;
			botContainer = mTransform.Find("BotContainer").gameObject;
			content = mTransform.Find("Container/ListDi/ListPack/Viewport/Content").gameObject;
			topContainer = mTransform.Find("TopContainer").gameObject;
			mid = mTransform.Find("BotContainer/Buttons/Mid").gameObject;
			effectParent = mTransform.Find("BotContainer/UpgradeBtn/EffectParent").gameObject;
			autoBotContainer = mTransform.Find("AutoBotContainer").gameObject;
			listPack = mTransform.Find("Container/ListDi/ListPack").gameObject;
			buttons = mTransform.Find("BotContainer/Buttons").gameObject;
		}
	}
}
