// Auto generated code, please don't change!
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
using HotUpdate.UI;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds every widget of the main LuckDraw screen by path at construction; the fields are only
	/// references, so filling and reacting to them is left to the code that owns this component.
	/// </summary>
	public class LuckDrawMainComponent : ComponentBase
	{
        [HideInInspector]
		public  S3Button iconBg;
        [HideInInspector]
		public  S3Button quitBtn;
        [HideInInspector]
		public  S3Button chooseBtn;
        [HideInInspector]
		public  S3Button cost_bg_img;
        [HideInInspector]
		public  S3Button tiphelpBtn;
        [HideInInspector]
		public  S3Button freeItemBtn;
        [HideInInspector]
		public  S3Button choose;
        /// <summary>
        /// Image on the Icon node inside Choose/IconBg; icon_num and ChooseBtn are its children.
        /// </summary>
        [HideInInspector]
		public  Image icon;
        [HideInInspector]
		public  Image lvProgress;
        [HideInInspector]
		public  Image cost_icon_img;
        [HideInInspector]
		public  Image topBg;
        [HideInInspector]
		public  Image bg;
        [HideInInspector]
		public  Image line;
        [HideInInspector]
		public  Image containerBg;
        /// <summary>
        /// container is both an Image field and the parent of line, containerBg and giftBagGroup.
        /// </summary>
        [HideInInspector]
		public  Image container;
        [HideInInspector]
		public  Image hD;
        [HideInInspector]
		public  Image viewport;
        [HideInInspector]
		public  Image progress;
        [HideInInspector]
		public  Image bottomBg;
        [HideInInspector]
		public  Image liner;
        [HideInInspector]
		public  Image FreeItemIconBgI;
        [HideInInspector]
		public  Image FreeItemBgI;
        [HideInInspector]
		public  Text quaTxt;
        [HideInInspector]
		public  Text icon_num;
        [HideInInspector]
		public  Text numTxt;
        [HideInInspector]
		public  Text cost_num_txt;
        [HideInInspector]
		public  Text timeTxt;
        [HideInInspector]
		public  Text timerRingTxt;
        [HideInInspector]
		public  Text tittleTxt;
        [HideInInspector]
		public  Text floor;
        [HideInInspector]
		public  Text tip;
        [HideInInspector]
		public  Text pro_Txt;
        /// <summary>
        /// Root of the FreeItem branch; its children are bound to separate fields, and deactivating
        /// this object hides them all together.
        /// </summary>
        [HideInInspector]
		public  GameObject freeItem;
        [HideInInspector]
		public  GameObject topContainer;
        [HideInInspector]
		public  GameObject giftBagGroup;
        [HideInInspector]
		public  GameObject content;
        [HideInInspector]
		public  GameObject activityGroup;
        /// <summary>
        /// Content node of Container/GiftBagGroup/Viewport; distinct from content, which lies under
        /// the bottom ActivityGroup.
        /// </summary>
        [HideInInspector]
		public  GameObject ViewportContent;

		/// <summary>
		/// Every path starts at MainArea under mTransform and must exist in the prefab; a missing
		/// node makes Find return null and the following GetComponent or gameObject access throw.
		/// </summary>
		public LuckDrawMainComponent(Transform transform) :base(transform)
		{
			// Choose, its IconBg and the ChooseBtn under IconBg/Icon are three nested S3Button
			// nodes bound to separate fields.
			iconBg = mTransform.Find("MainArea/TopContainer/Choose/IconBg").GetComponent<S3Button>();
			quitBtn = mTransform.Find("MainArea/BottomContainer/QuitBtn").GetComponent<S3Button>();
			chooseBtn = mTransform.Find("MainArea/TopContainer/Choose/IconBg/Icon/ChooseBtn").GetComponent<S3Button>();
			// cost_bg_img is a button whose children cost_icon_img and cost_num_txt are bound
			// further down.
			cost_bg_img = mTransform.Find("MainArea/TopContainer/cost_bg_img").GetComponent<S3Button>();
			tiphelpBtn = mTransform.Find("MainArea/TopContainer/tiphelpBtn").GetComponent<S3Button>();
			// freeItemBtn, hD, FreeItemIconBgI, FreeItemBgI, quaTxt and numTxt all belong to the
			// FreeItem branch, whose root is the freeItem field.
			freeItemBtn = mTransform.Find("MainArea/TopContainer/FreeItem/FreeItemBtn").GetComponent<S3Button>();
			choose = mTransform.Find("MainArea/TopContainer/Choose").GetComponent<S3Button>();
			icon = mTransform.Find("MainArea/TopContainer/Choose/IconBg/Icon").GetComponent<Image>();
			// lvProgress and pro_Txt are children of the Progress image bound as progress.
			lvProgress = mTransform.Find("MainArea/TopContainer/Progress/LvProgress").GetComponent<Image>();
			cost_icon_img = mTransform.Find("MainArea/TopContainer/cost_bg_img/cost_icon_img").GetComponent<Image>();
			topBg = mTransform.Find("MainArea/TopContainer/topBg").GetComponent<Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			line = mTransform.Find("MainArea/Container/Line").GetComponent<Image>();
			containerBg = mTransform.Find("MainArea/Container/containerBg").GetComponent<Image>();
			container = mTransform.Find("MainArea/Container").GetComponent<Image>();
			hD = mTransform.Find("MainArea/TopContainer/FreeItem/HD").GetComponent<Image>();
			// viewport and content belong to the bottom ActivityGroup, not to the GiftBagGroup
			// inside Container, whose list content is ViewportContent.
			viewport = mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport").GetComponent<Image>();
			progress = mTransform.Find("MainArea/TopContainer/Progress").GetComponent<Image>();
			bottomBg = mTransform.Find("MainArea/BottomContainer/bottomBg").GetComponent<Image>();
			// liner and floor are both children of Line inside Container.
			liner = mTransform.Find("MainArea/Container/Line/Liner").GetComponent<Image>();
			FreeItemIconBgI = mTransform.Find("MainArea/TopContainer/FreeItem/IconBg").GetComponent<Image>();
			FreeItemBgI = mTransform.Find("MainArea/TopContainer/FreeItem/Bg").GetComponent<Image>();
			quaTxt = mTransform.Find("MainArea/TopContainer/FreeItem/QuaTxt").GetComponent<Text>();
			icon_num = mTransform.Find("MainArea/TopContainer/Choose/IconBg/Icon/icon_num").GetComponent<Text>();
			numTxt = mTransform.Find("MainArea/TopContainer/FreeItem/NumTxt").GetComponent<Text>();
			cost_num_txt = mTransform.Find("MainArea/TopContainer/cost_bg_img/cost_num_txt").GetComponent<Text>();
			timeTxt = mTransform.Find("MainArea/TopContainer/TimeTxt").GetComponent<Text>();
			timerRingTxt = mTransform.Find("MainArea/TopContainer/TimerRingTxt").GetComponent<Text>();
			tittleTxt = mTransform.Find("MainArea/TopContainer/TittleTxt").GetComponent<Text>();
			floor = mTransform.Find("MainArea/Container/Line/Floor").GetComponent<Text>();
			tip = mTransform.Find("MainArea/TopContainer/tip").GetComponent<Text>();
			pro_Txt = mTransform.Find("MainArea/TopContainer/Progress/Pro_Txt").GetComponent<Text>();
			freeItem = mTransform.Find("MainArea/TopContainer/FreeItem").gameObject;
			topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
			giftBagGroup = mTransform.Find("MainArea/Container/GiftBagGroup").gameObject;
			content = mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport/Content").gameObject;
			activityGroup = mTransform.Find("MainArea/BottomContainer/ActivityGroup").gameObject;
			ViewportContent = mTransform.Find("MainArea/Container/GiftBagGroup/Viewport/Content").gameObject;
		}
	}
}
