/*
 * Binds a cultivation screen's prefab hierarchy to typed fields in one pass. The constructor
 * resolves every field by a slash path under mTransform and takes either an S3Button, Image or
 * Text component or, for a few containers, the GameObject itself. Other code then drives the
 * screen through these fields rather than searching the hierarchy again. Paths are relative to the
 * root passed in, so renaming or moving a prefab node, or removing the component a field expects,
 * breaks construction.
 */
using HotUpdate.UIExtern;
using System;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
	/// <summary>
	/// Holds references only and keeps no state of its own beyond the mTransform it inherits.
	/// </summary>
	public class CultivateComponent : ComponentBase
	{
		/// <summary>
		/// 修炼按钮
		/// </summary>
		[HideInInspector] public S3Button cultivateBtn;
		/// <summary>
		/// 立即完成按钮
		/// </summary>
		[HideInInspector] public S3Button completeBtn;
		/// <summary>
		/// 直接完成按钮
		/// </summary>
		[HideInInspector] public S3Button directCompleteBtn;
		/// <summary>
		/// 详细帮助按钮
		/// </summary>
		[HideInInspector] public S3Button help_Btn;
		/// <summary>
		/// 退出按钮
		/// </summary>
		[HideInInspector] public S3Button quiBtn;
		/// <summary>
		/// 直接消耗
		/// </summary>
		[HideInInspector] public S3Button directCost;
		/// <summary>
		/// 跳过按钮
		/// </summary>
		[HideInInspector] public S3Button skipBtn;
		/// <summary>
		/// 小红点
		/// </summary>
		[HideInInspector] public S3Button point;
		/// <summary>
		/// 搜索
		/// </summary>
		[HideInInspector] public S3Button searchBtn;
		/// <summary>
		/// 时间
		/// </summary>
		[HideInInspector] public S3Button time;
		/// <summary>
		/// 货币
		/// </summary>
		[HideInInspector] public S3Button currency;
		/// <summary>
		/// 技能icon
		/// </summary>
		[HideInInspector] public Image icon;
		/// <summary>
		/// 下一等级icon
		/// </summary>
		[HideInInspector] public Image next;
		/// <summary>
		/// 右箭头
		/// </summary>
		[HideInInspector] public Image arrow;
		/// <summary>
		/// 已经修炼到满级
		/// </summary>
		[HideInInspector] public Image fullIma;
		/// <summary>
		/// Root-level background node BigBg, outside BotContainer.
		/// </summary>
		[HideInInspector] public Image bigBg;
		/// <summary>
		/// Image at BotContainer/Tip_Des/Time/Ima; the other nodes named Ima are held by the fields
		/// ending in ImaI.
		/// </summary>
		[HideInInspector] public Image ima;
		/// <summary>
		/// 边框
		/// </summary>
		[HideInInspector] public Image kuang;
		/// <summary>
		/// 正在修炼
		/// </summary>
		[HideInInspector] public Image cultivatIng;
		/// <summary>
		/// 进度条
		/// </summary>
		[HideInInspector] public Image progressBar;
		/// <summary>
		/// Child of ProgressBar, so it moves and hides with the progress bar.
		/// </summary>
		[HideInInspector] public Image lightBar;
		/// <summary>
		/// 直接消耗的货币
		/// </summary>
		[HideInInspector] public Image directCostIma;
		/// <summary>
		/// Background of the bottom bar; QuiBtn sits under this node.
		/// </summary>
		[HideInInspector] public Image bot_Bg;
		/// <summary>
		/// Cost icon inside the Time row, next to costNum and countDown.
		/// </summary>
		[HideInInspector] public Image costIcon;
		/// <summary>
		/// Panel in Info whose label is currentTxt, held in the same Info node as next and arrow.
		/// </summary>
		[HideInInspector] public Image current;
		/// <summary>
		/// Badge over the skill icon that holds level_Txt.
		/// </summary>
		[HideInInspector] public Image level_Ima;
		/// <summary>
		/// Image inside the root-level Point node, alongside num_Txt and the Bg_Ima bars.
		/// </summary>
		[HideInInspector] public Image point_Ima;
		[HideInInspector] public Image top_Bg;
		/// <summary>
		/// Line under TopContainer; Tip_Des has its own Line, held by Tip_DesLineI.
		/// </summary>
		[HideInInspector] public Image line;
		/// <summary>
		/// Scroll area root; its Viewport and Viewport/Content are bound to viewport and content.
		/// </summary>
		[HideInInspector] public Image cultivatePack;
		[HideInInspector] public Image di;
		/// <summary>
		/// Image on the Tip_Des node itself, the parent of most bottom-panel widgets, so
		/// deactivating its GameObject hides all of them.
		/// </summary>
		[HideInInspector] public Image tip_Des;
		[HideInInspector] public Image bg;
		/// <summary>
		/// Viewport of CultivatePack; the lookup needs an Image component on that node.
		/// </summary>
		[HideInInspector] public Image viewport;
		/// <summary>
		/// Image on BotContainer, which must carry one even though it also serves as a container.
		/// </summary>
		[HideInInspector] public Image botContainer;
		/// <summary>
		/// Bar under Point/Bg_Ima beside progressFinish; neither is under the cultivation progress
		/// node.
		/// </summary>
		[HideInInspector] public Image progressBarlv;
		[HideInInspector] public Image progressFinish;
		[HideInInspector] public Image searchIcon;
		[HideInInspector] public Image currency_Ima;
		/// <summary>
		/// SkipBtn's child Ima; the full path separates it from the other Ima nodes held by
		/// ProgressBarImaI, QuiBtnImaI and ima.
		/// </summary>
		[HideInInspector] public Image SkipBtnImaI;
		[HideInInspector] public Image ProgressBarImaI;
		[HideInInspector] public Image QuiBtnImaI;
		[HideInInspector] public Image Tip_DesLineI;
		/// <summary>
		/// Bg under CultivateIcon, distinct from BotContainer/Bg held by bg.
		/// </summary>
		[HideInInspector] public Image CultivateIconBgI;
		[HideInInspector] public Text fullTxt;
		[HideInInspector] public Text completeTxt;
		[HideInInspector] public Text directCompleteTxt;
		/// <summary>
		/// Text in TopContainer, beside help_Btn, line and top_Bg.
		/// </summary>
		[HideInInspector] public Text group_Txt;
		/// <summary>
		/// Amount text inside the DirectCost button, paired with directCostIma.
		/// </summary>
		[HideInInspector] public Text directCostNum;
		[HideInInspector] public Text currentTxt;
		[HideInInspector] public Text skipTxt;
		[HideInInspector] public Text level_Txt;
		[HideInInspector] public Text currency_Num;
		[HideInInspector] public Text nextTxt;
		[HideInInspector] public Text searchTxt;
		[HideInInspector] public Text cultivatIngTxt;
		[HideInInspector] public Text tips;
		[HideInInspector] public Text cultivateTxt;
		[HideInInspector] public Text countDown;
		[HideInInspector] public Text num_Txt;
		[HideInInspector] public Text costNum;
		[HideInInspector] public Text timeTxt;
		[HideInInspector] public Text nameTxt;
		/// <summary>
		/// These last five fields keep the GameObject rather than a component, so their nodes need
		/// no particular component; content is the scroll content under CultivatePack/Viewport.
		/// </summary>
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject progress;
		[HideInInspector] public GameObject cultivateIcon;
		[HideInInspector] public GameObject info;
		[HideInInspector] public GameObject topContainer;

		/// <summary>
		/// Every lookup chains GetComponent onto Transform.Find, so a missing path gives null and
		/// the call throws NullReferenceException, stopping construction partway; a node lacking
		/// the requested component leaves that field equal to null instead.
		/// </summary>
		public CultivateComponent(Transform transform) : base(transform)
		{
			cultivateBtn = mTransform.Find("BotContainer/Tip_Des/CultivateBtn").GetComponent<S3Button>();
			completeBtn = mTransform.Find("BotContainer/Tip_Des/CultivatIng/CompleteBtn").GetComponent<S3Button>();
			directCompleteBtn = mTransform.Find("BotContainer/Tip_Des/CultivatIng/DirectCompleteBtn").GetComponent<S3Button>();
			help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
			quiBtn = mTransform.Find("BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
			directCost = mTransform.Find("BotContainer/Tip_Des/CultivatIng/DirectCost").GetComponent<S3Button>();
			skipBtn = mTransform.Find("BotContainer/Tip_Des/CultivatIng/SkipBtn").GetComponent<S3Button>();
			// Point, Time and Currency are read as S3Button, so those nodes must carry that
			// component.
			point = mTransform.Find("Point").GetComponent<S3Button>();
			searchBtn = mTransform.Find("SearchBtn").GetComponent<S3Button>();
			time = mTransform.Find("BotContainer/Tip_Des/Time").GetComponent<S3Button>();
			currency = mTransform.Find("Currency").GetComponent<S3Button>();
			icon = mTransform.Find("BotContainer/Tip_Des/Info/CultivateIcon/Icon").GetComponent<Image>();
			next = mTransform.Find("BotContainer/Tip_Des/Info/Next").GetComponent<Image>();
			arrow = mTransform.Find("BotContainer/Tip_Des/Info/Arrow").GetComponent<Image>();
			fullIma = mTransform.Find("BotContainer/Tip_Des/FullIma").GetComponent<Image>();
			bigBg = mTransform.Find("BigBg").GetComponent<Image>();
			ima = mTransform.Find("BotContainer/Tip_Des/Time/Ima").GetComponent<Image>();
			kuang = mTransform.Find("BotContainer/Tip_Des/Info/CultivateIcon/Kuang").GetComponent<Image>();
			// CultivatIng is taken as an Image here and is also the parent of completeBtn,
			// directCompleteBtn, directCost, skipBtn, progress and cultivatIngTxt.
			cultivatIng = mTransform.Find("BotContainer/Tip_Des/CultivatIng").GetComponent<Image>();
			progressBar = mTransform.Find("BotContainer/Tip_Des/CultivatIng/Progress/ProgressBar").GetComponent<Image>();
			lightBar = mTransform.Find("BotContainer/Tip_Des/CultivatIng/Progress/ProgressBar/LightBar").GetComponent<Image>();
			directCostIma = mTransform.Find("BotContainer/Tip_Des/CultivatIng/DirectCost/DirectCostIma").GetComponent<Image>();
			bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
			costIcon = mTransform.Find("BotContainer/Tip_Des/Time/CostIcon").GetComponent<Image>();
			current = mTransform.Find("BotContainer/Tip_Des/Info/Current").GetComponent<Image>();
			level_Ima = mTransform.Find("BotContainer/Tip_Des/Info/CultivateIcon/Level_Ima").GetComponent<Image>();
			point_Ima = mTransform.Find("Point/Point_Ima").GetComponent<Image>();
			top_Bg = mTransform.Find("TopContainer/Top_Bg").GetComponent<Image>();
			line = mTransform.Find("TopContainer/Line").GetComponent<Image>();
			cultivatePack = mTransform.Find("CultivatePack").GetComponent<Image>();
			di = mTransform.Find("BotContainer/Tip_Des/Di").GetComponent<Image>();
			tip_Des = mTransform.Find("BotContainer/Tip_Des").GetComponent<Image>();
			bg = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
			viewport = mTransform.Find("CultivatePack/Viewport").GetComponent<Image>();
			botContainer = mTransform.Find("BotContainer").GetComponent<Image>();
			progressBarlv = mTransform.Find("Point/Bg_Ima/ProgressBarlv").GetComponent<Image>();
			progressFinish = mTransform.Find("Point/Bg_Ima/ProgressFinish").GetComponent<Image>();
			searchIcon = mTransform.Find("SearchBtn/SearchIcon").GetComponent<Image>();
			currency_Ima = mTransform.Find("Currency/Currency_Ima").GetComponent<Image>();
			SkipBtnImaI = mTransform.Find("BotContainer/Tip_Des/CultivatIng/SkipBtn/Ima").GetComponent<Image>();
			ProgressBarImaI = mTransform.Find("BotContainer/Tip_Des/CultivatIng/Progress/ProgressBar/Ima").GetComponent<Image>();
			QuiBtnImaI = mTransform.Find("BotContainer/Bot_Bg/QuiBtn/Ima").GetComponent<Image>();
			Tip_DesLineI = mTransform.Find("BotContainer/Tip_Des/Line").GetComponent<Image>();
			CultivateIconBgI = mTransform.Find("BotContainer/Tip_Des/Info/CultivateIcon/Bg").GetComponent<Image>();
			fullTxt = mTransform.Find("BotContainer/Tip_Des/FullIma/FullTxt").GetComponent<Text>();
			completeTxt = mTransform.Find("BotContainer/Tip_Des/CultivatIng/CompleteBtn/CompleteTxt").GetComponent<Text>();
			directCompleteTxt = mTransform.Find("BotContainer/Tip_Des/CultivatIng/DirectCompleteBtn/DirectCompleteTxt").GetComponent<Text>();
			group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text>();
			directCostNum = mTransform.Find("BotContainer/Tip_Des/CultivatIng/DirectCost/DirectCostNum").GetComponent<Text>();
			currentTxt = mTransform.Find("BotContainer/Tip_Des/Info/Current/CurrentTxt").GetComponent<Text>();
			skipTxt = mTransform.Find("BotContainer/Tip_Des/CultivatIng/SkipBtn/SkipTxt").GetComponent<Text>();
			level_Txt = mTransform.Find("BotContainer/Tip_Des/Info/CultivateIcon/Level_Ima/Level_Txt").GetComponent<Text>();
			currency_Num = mTransform.Find("Currency/Currency_Num").GetComponent<Text>();
			nextTxt = mTransform.Find("BotContainer/Tip_Des/Info/Next/NextTxt").GetComponent<Text>();
			searchTxt = mTransform.Find("SearchBtn/SearchTxt").GetComponent<Text>();
			cultivatIngTxt = mTransform.Find("BotContainer/Tip_Des/CultivatIng/CultivatIngTxt").GetComponent<Text>();
			tips = mTransform.Find("BotContainer/Tip_Des/Tips").GetComponent<Text>();
			cultivateTxt = mTransform.Find("BotContainer/Tip_Des/CultivateBtn/CultivateTxt").GetComponent<Text>();
			countDown = mTransform.Find("BotContainer/Tip_Des/Time/CountDown").GetComponent<Text>();
			num_Txt = mTransform.Find("Point/Num_Txt").GetComponent<Text>();
			costNum = mTransform.Find("BotContainer/Tip_Des/Time/CostNum").GetComponent<Text>();
			timeTxt = mTransform.Find("BotContainer/Tip_Des/CultivatIng/Progress/ProgressBar/TimeTxt").GetComponent<Text>();
			nameTxt = mTransform.Find("BotContainer/Tip_Des/Info/NameTxt").GetComponent<Text>();
			content = mTransform.Find("CultivatePack/Viewport/Content").gameObject;
			// progress is the parent of progressBar, lightBar, ProgressBarImaI and timeTxt, so
			// toggling it shows or hides all four.
			progress = mTransform.Find("BotContainer/Tip_Des/CultivatIng/Progress").gameObject;
			cultivateIcon = mTransform.Find("BotContainer/Tip_Des/Info/CultivateIcon").gameObject;
			info = mTransform.Find("BotContainer/Tip_Des/Info").gameObject;
			topContainer = mTransform.Find("TopContainer").gameObject;
		}
	}
}
