/*
 * Binds the arena shop screen to its UI. The constructor resolves thirty-seven child nodes under
 * mTransform by path: six S3Buttons, fifteen Images, eleven Texts and five GameObjects. It stores
 * them in public fields. Apart from QuitBtn, everything lives under MainArea, split into a
 * TopContainer with a top button, prize and timer, a ShopContainer with a title, a refresh timer
 * row and the item list, and two currency counters. Both containers have their own Time child, and
 * the fields for them are told apart only by their full path.
 */
using UnityEngine;
using System.Net.WebSockets;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaShopComponent : ComponentBase
    {
		[UnityEngine.HideInInspector]
		public S3Button quitBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button currency1;
		
		[UnityEngine.HideInInspector]
		public S3Button refreshBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button currency2;
		
		[UnityEngine.HideInInspector]
		public S3Button topBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button prize;
		
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image viewport = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image refreshCostIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image shopTitle = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image shopContainer = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image costIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image prizeIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image timeIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image prizeMask = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image mainArea = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image di = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image bg = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image currencyIcon1 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image topContainer = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image currencyIcon2 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image TimeTimeIconI = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text refreshCostNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text timeTxt2 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text shopTitleTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text currencyNum1 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text currencyNum2 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text overTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text prizeNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text smallTtiltTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text bigTtiltTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text costNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text timeTxt1 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject time = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject cost = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject content = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject shopGroup = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject ShopContainerTime = null;



        /// <summary>
        /// Transform.Find returns null for an absent path, so a renamed or moved node throws a
        /// NullReferenceException at its line. Renaming MainArea breaks every lookup after QuitBtn.
        /// </summary>
        public ArenaShopComponent(Transform transform)
            : base(transform)
        {
			// QuitBtn is the only node looked up directly under the root, outside MainArea.
			quitBtn = mTransform.Find("QuitBtn").GetComponent<S3Button>();
			currency1 = mTransform.Find("MainArea/Currency1").GetComponent<S3Button>();
			// refreshBtn sits inside ShopContainer/Time, with RefreshCostIcon and RefreshCostNum
			// as its children.
			refreshBtn = mTransform.Find("MainArea/ShopContainer/Time/RefreshBtn").GetComponent<S3Button>();
			currency2 = mTransform.Find("MainArea/Currency2").GetComponent<S3Button>();
			topBtn = mTransform.Find("MainArea/TopContainer/TopBtn").GetComponent<S3Button>();
			prize = mTransform.Find("MainArea/TopContainer/Prize").GetComponent<S3Button>();
			viewport = mTransform.Find("MainArea/ShopContainer/ShopGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
			refreshCostIcon = mTransform.Find("MainArea/ShopContainer/Time/RefreshBtn/RefreshCostIcon").GetComponent<UnityEngine.UI.Image>();
			shopTitle = mTransform.Find("MainArea/ShopContainer/ShopTitle").GetComponent<UnityEngine.UI.Image>();
			shopContainer = mTransform.Find("MainArea/ShopContainer").GetComponent<UnityEngine.UI.Image>();
			// costIcon and costNum belong to the Cost node inside TopBtn, which is cached as the
			// GameObject cost below. They are separate from the refresh cost under ShopContainer.
			costIcon = mTransform.Find("MainArea/TopContainer/TopBtn/Cost/CostIcon").GetComponent<UnityEngine.UI.Image>();
			prizeIcon = mTransform.Find("MainArea/TopContainer/Prize/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
			// timeIcon is the TimeIcon under TopContainer/Time. TimeTimeIconI, further down, is
			// the TimeIcon under ShopContainer/Time, a different node with the same name.
			timeIcon = mTransform.Find("MainArea/TopContainer/Time/TimeIcon").GetComponent<UnityEngine.UI.Image>();
			// PrizeMask and PrizeIcon are both children of the prize button node.
			prizeMask = mTransform.Find("MainArea/TopContainer/Prize/PrizeMask").GetComponent<UnityEngine.UI.Image>();
			mainArea = mTransform.Find("MainArea").GetComponent<UnityEngine.UI.Image>();
			di = mTransform.Find("MainArea/Di").GetComponent<UnityEngine.UI.Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<UnityEngine.UI.Image>();
			currencyIcon1 = mTransform.Find("MainArea/Currency1/CurrencyIcon1").GetComponent<UnityEngine.UI.Image>();
			topContainer = mTransform.Find("MainArea/TopContainer").GetComponent<UnityEngine.UI.Image>();
			currencyIcon2 = mTransform.Find("MainArea/Currency2/CurrencyIcon2").GetComponent<UnityEngine.UI.Image>();
			TimeTimeIconI = mTransform.Find("MainArea/ShopContainer/Time/TimeIcon").GetComponent<UnityEngine.UI.Image>();
			refreshCostNum = mTransform.Find("MainArea/ShopContainer/Time/RefreshBtn/RefreshCostNum").GetComponent<UnityEngine.UI.Text>();
			timeTxt2 = mTransform.Find("MainArea/ShopContainer/Time/TimeTxt2").GetComponent<UnityEngine.UI.Text>();
			shopTitleTxt = mTransform.Find("MainArea/ShopContainer/ShopTitle/ShopTitleTxt").GetComponent<UnityEngine.UI.Text>();
			currencyNum1 = mTransform.Find("MainArea/Currency1/CurrencyNum1").GetComponent<UnityEngine.UI.Text>();
			currencyNum2 = mTransform.Find("MainArea/Currency2/CurrencyNum2").GetComponent<UnityEngine.UI.Text>();
			// overTxt is a child of TopBtn, so it shows and hides together with the top button.
			overTxt = mTransform.Find("MainArea/TopContainer/TopBtn/OverTxt").GetComponent<UnityEngine.UI.Text>();
			prizeNum = mTransform.Find("MainArea/TopContainer/Prize/PrizeNum").GetComponent<UnityEngine.UI.Text>();
			smallTtiltTxt = mTransform.Find("MainArea/TopContainer/SmallTtiltTxt").GetComponent<UnityEngine.UI.Text>();
			// BigTtiltTxt is nested inside SmallTtiltTxt, so deactivating the smaller title's
			// GameObject also hides the bigger one.
			bigTtiltTxt = mTransform.Find("MainArea/TopContainer/SmallTtiltTxt/BigTtiltTxt").GetComponent<UnityEngine.UI.Text>();
			costNum = mTransform.Find("MainArea/TopContainer/TopBtn/Cost/CostNum").GetComponent<UnityEngine.UI.Text>();
			// timeTxt1 belongs to TopContainer/Time, while timeTxt2 belongs to ShopContainer/Time.
			timeTxt1 = mTransform.Find("MainArea/TopContainer/Time/TimeTxt1").GetComponent<UnityEngine.UI.Text>();
			// time holds TopContainer/Time and ShopContainerTime holds ShopContainer/Time.
			// Toggling one has no effect on the other.
			time = mTransform.Find("MainArea/TopContainer/Time").gameObject;
			cost = mTransform.Find("MainArea/TopContainer/TopBtn/Cost").gameObject;
			// The item list nests as ShopGroup, then Viewport, then Content. content and shopGroup
			// are cached as GameObjects, and viewport as an Image.
			content = mTransform.Find("MainArea/ShopContainer/ShopGroup/Viewport/Content").gameObject;
			shopGroup = mTransform.Find("MainArea/ShopContainer/ShopGroup").gameObject;
			ShopContainerTime = mTransform.Find("MainArea/ShopContainer/Time").gameObject;
        }
    }
}
