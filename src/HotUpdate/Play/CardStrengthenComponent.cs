/*
 * Binds a card strengthening screen's UI hierarchy to typed fields. The constructor resolves each
 * child by a fixed path under mTransform, takes its S3Button, Image or Text component (or the
 * GameObject itself), and stores it in a public field for other code to read. No handlers, state
 * or behaviour are wired here, so the object is a set of references built once at construction.
 * Every path starts at MainArea and branches into StrengthenPanel, MateriallPanel, TipPanel,
 * TopContainer, BotContainer and Bg. Several fields resolve identical paths and so hold the same
 * component, which means a change made through one is visible through the others.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class CardStrengthenComponent : ComponentBase
	{
		/// <summary>
		/// Like every field below, this button is hidden from the Inspector and gets its value from
		/// the constructor's path lookup rather than from Inspector assignment.
		/// </summary>
		[HideInInspector]
		public UIExtern.S3Button closeTip_Btn;
		[HideInInspector]
		public UIExtern.S3Button materiallPanelClose;
		[HideInInspector]
		public UIExtern.S3Button minusBtn;
		[HideInInspector]
		public UIExtern.S3Button goBack_Btn;
		[HideInInspector]
		public UIExtern.S3Button maxBtn;
		[HideInInspector]
		public UIExtern.S3Button help_Btn;
		[HideInInspector]
		public UIExtern.S3Button addBtn;
		[HideInInspector]
		public UIExtern.S3Button cancel_Btn;
		[HideInInspector]
		public UIExtern.S3Button strengthen_Btn;
		[HideInInspector]
		public UIExtern.S3Button confirm_Btn;
		[HideInInspector]
		public UIExtern.S3Button autoAdd_Btn;
		[HideInInspector]
		public UIExtern.S3Button materiallPanelSetBtn;
		/// <summary>
		/// Some Image fields sit on container nodes such as MateriallPanel, TipPanel and BagList.
		/// The field then points at that node's Image, and its gameObject or transform reaches the
		/// whole subtree.
		/// </summary>
		[HideInInspector]
		public Image bagListBg;
		[HideInInspector]
		public Image lvGrp;
		[HideInInspector]
		public Image upArrow;
		[HideInInspector]
		public Image materiallPanel;
		[HideInInspector]
		public Image materiallPanelCardItem;
		[HideInInspector]
		public Image attrItem;
		[HideInInspector]
		public Image tipPanel;
		[HideInInspector]
		public Image bagList;
		[HideInInspector]
		public Image tip;
		[HideInInspector]
		public Image strengthen2_Pro;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image strengthen1_Pro;
		[HideInInspector]
		public Image upgradeProGroup;
		[HideInInspector]
		public Image goBack_icon;
		[HideInInspector]
		public Image top_Bg;
		[HideInInspector]
		public Image image;
		[HideInInspector]
		public Image cardItem;
		[HideInInspector]
		public Image bot_Bg;
		[HideInInspector]
		public Image rightHD;
		[HideInInspector]
		public Image line;
		/// <summary>
		/// Some fields from here carry an I, I1 or I2 suffix and repeat paths bound above. For
		/// example, BgImageI and image both read MainArea/Bg/Image, and AttrItemTipI, AttrItemTipI1
		/// and tip all read AttrItem/Tip.
		/// </summary>
		[HideInInspector]
		public Image BgImageI;
		[HideInInspector]
		public Image AttrItemTipI;
		[HideInInspector]
		public Image MateriallPanelBgI;
		[HideInInspector]
		public Image AttrGroupAttrItemI;
		[HideInInspector]
		public Image BagListViewportI;
		[HideInInspector]
		public Image TipPanelBgI;
		[HideInInspector]
		public Image StrengthenPanelImageI;
		[HideInInspector]
		public Image InfoGroupRightHDI;
		[HideInInspector]
		public Image AttrGroupAttrItemI1;
		[HideInInspector]
		public Image AttrItemTipI1;
		[HideInInspector]
		public Image InfoGroupRightHDI1;
		[HideInInspector]
		public Image BgImageI1;
		[HideInInspector]
		public Image BgImageI2;
		[HideInInspector]
		public Text content_Txt;
		[HideInInspector]
		public Text materiallPanelName;
		[HideInInspector]
		public Text content_QuaTxt;
		[HideInInspector]
		public Text materiallPanelSetTxt;
		[HideInInspector]
		public Text materiallPanelTxt;
		[HideInInspector]
		public Text materiallPanelTip;
		[HideInInspector]
		public Text countTxt;
		[HideInInspector]
		public Text tipTxt;
		[HideInInspector]
		public Text maxTxt;
		[HideInInspector]
		public Text skillDesTxt;
		[HideInInspector]
		public Text txt;
		[HideInInspector]
		public Text group_Txt;
		[HideInInspector]
		public Text strengthenPro_Txt;
		[HideInInspector]
		public Text strengthenAdd_Txt;
		[HideInInspector]
		public Text lv_Txt;
		[HideInInspector]
		public Text title_Txt;
		[HideInInspector]
		public Text add_Txt;
		/// <summary>
		/// AttrItemSkillDesTxtT and AttrItemSkillDesTxtT1 share skillDesTxt's path, and
		/// SkillDesTxtAdd_TxtT and SkillDesTxtAdd_TxtT1 share add_Txt's path, so each group holds
		/// one Text component.
		/// </summary>
		[HideInInspector]
		public Text AttrItemSkillDesTxtT;
		[HideInInspector]
		public Text AutoAdd_BtnTxtT;
		[HideInInspector]
		public Text Cancel_BtnTxtT;
		[HideInInspector]
		public Text Confirm_BtnTxtT;
		[HideInInspector]
		public Text SkillDesTxtAdd_TxtT;
		[HideInInspector]
		public Text AttrItemSkillDesTxtT1;
		[HideInInspector]
		public Text SkillDesTxtAdd_TxtT1;
		/// <summary>
		/// These fields read .gameObject straight from the found Transform. They need only the path
		/// to exist, not any particular component.
		/// </summary>
		[HideInInspector]
		public GameObject attrGroup;
		[HideInInspector]
		public GameObject costCardGroupContent;
		[HideInInspector]
		public GameObject effect_parent;
		[HideInInspector]
		public GameObject content;
		[HideInInspector]
		public GameObject strengthenPanel;
		[HideInInspector]
		public GameObject botContainer;
		[HideInInspector]
		public GameObject topContainer;
		[HideInInspector]
		public GameObject mainArea;

		/// <summary>
		/// Runs every lookup in sequence. Transform.Find returns null when a path does not match,
		/// and the chained GetComponent or gameObject access then throws, so a renamed or moved
		/// node aborts construction and leaves later fields unassigned. If the node exists but
		/// lacks the requested component, GetComponent returns null and the field compares equal to
		/// null without raising an error.
		/// </summary>
		public CardStrengthenComponent(Transform transform): base(transform)
		{
			// Paths are resolved relative to mTransform one segment at a time, so each name must
			// match the hierarchy exactly.
			closeTip_Btn = mTransform.Find("MainArea/TipPanel/Bg/CloseTip_Btn").GetComponent<UIExtern.S3Button>();
			materiallPanelClose = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelClose").GetComponent<UIExtern.S3Button>();
			minusBtn = mTransform.Find("MainArea/MateriallPanel/Bg/MinusBtn").GetComponent<UIExtern.S3Button>();
			goBack_Btn = mTransform.Find("MainArea/BotContainer/Bot_Bg/GoBack_Btn").GetComponent<UIExtern.S3Button>();
			maxBtn = mTransform.Find("MainArea/MateriallPanel/Bg/MaxBtn").GetComponent<UIExtern.S3Button>();
			help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<UIExtern.S3Button>();
			addBtn = mTransform.Find("MainArea/MateriallPanel/Bg/AddBtn").GetComponent<UIExtern.S3Button>();
			cancel_Btn = mTransform.Find("MainArea/TipPanel/Bg/Cancel_Btn").GetComponent<UIExtern.S3Button>();
			strengthen_Btn = mTransform.Find("MainArea/StrengthenPanel/Strengthen_Btn").GetComponent<UIExtern.S3Button>();
			confirm_Btn = mTransform.Find("MainArea/TipPanel/Bg/Confirm_Btn").GetComponent<UIExtern.S3Button>();
			autoAdd_Btn = mTransform.Find("MainArea/StrengthenPanel/AutoAdd_Btn").GetComponent<UIExtern.S3Button>();
			materiallPanelSetBtn = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelSetBtn").GetComponent<UIExtern.S3Button>();
			bagListBg = mTransform.Find("MainArea/StrengthenPanel/BagListBg").GetComponent<Image>();
			lvGrp = mTransform.Find("MainArea/StrengthenPanel/LvGrp").GetComponent<Image>();
			upArrow = mTransform.Find("MainArea/StrengthenPanel/UpArrow").GetComponent<Image>();
			// MateriallPanel's root node carries an Image, so materiallPanel refers to that Image
			// rather than to the GameObject.
			materiallPanel = mTransform.Find("MainArea/MateriallPanel").GetComponent<Image>();
			materiallPanelCardItem = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelCardItem").GetComponent<Image>();
			attrItem = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem").GetComponent<Image>();
			tipPanel = mTransform.Find("MainArea/TipPanel").GetComponent<Image>();
			bagList = mTransform.Find("MainArea/StrengthenPanel/BagListBg/BagList").GetComponent<Image>();
			tip = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/Tip").GetComponent<Image>();
			strengthen2_Pro = mTransform.Find("MainArea/StrengthenPanel/UpgradeProGroup/Strengthen2_Pro").GetComponent<Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			strengthen1_Pro = mTransform.Find("MainArea/StrengthenPanel/UpgradeProGroup/Strengthen1_Pro").GetComponent<Image>();
			upgradeProGroup = mTransform.Find("MainArea/StrengthenPanel/UpgradeProGroup").GetComponent<Image>();
			goBack_icon = mTransform.Find("MainArea/BotContainer/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent<Image>();
			top_Bg = mTransform.Find("MainArea/TopContainer/Top_Bg").GetComponent<Image>();
			// image and BgImageI, a few lines down, both resolve MainArea/Bg/Image and therefore
			// reference the same component.
			image = mTransform.Find("MainArea/Bg/Image").GetComponent<Image>();
			cardItem = mTransform.Find("MainArea/StrengthenPanel/CardItem").GetComponent<Image>();
			bot_Bg = mTransform.Find("MainArea/BotContainer/Bot_Bg").GetComponent<Image>();
			rightHD = mTransform.Find("MainArea/StrengthenPanel/CardItem/InfoGroup/rightHD").GetComponent<Image>();
			line = mTransform.Find("MainArea/TopContainer/Line").GetComponent<Image>();
			BgImageI = mTransform.Find("MainArea/Bg/Image").GetComponent<Image>();
			AttrItemTipI = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/Tip").GetComponent<Image>();
			MateriallPanelBgI = mTransform.Find("MainArea/MateriallPanel/Bg").GetComponent<Image>();
			// AttrGroupAttrItemI, AttrGroupAttrItemI1 and attrItem all resolve AttrGroup/AttrItem.
			// If AttrGroup holds several AttrItem children, Find follows the first matching name
			// at each step, so all three bind that first item.
			AttrGroupAttrItemI = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem").GetComponent<Image>();
			BagListViewportI = mTransform.Find("MainArea/StrengthenPanel/BagListBg/BagList/Viewport").GetComponent<Image>();
			TipPanelBgI = mTransform.Find("MainArea/TipPanel/Bg").GetComponent<Image>();
			StrengthenPanelImageI = mTransform.Find("MainArea/StrengthenPanel/Image").GetComponent<Image>();
			// The path runs through CostCardGroupContent/CardItem. Find picks the first child
			// named CardItem that exists when the constructor runs, and cards added to the content
			// later are not rebound to this field.
			InfoGroupRightHDI = mTransform.Find("MainArea/StrengthenPanel/CostCardGroup/Viewport/CostCardGroupContent/CardItem/InfoGroup/rightHD").GetComponent<Image>();
			AttrGroupAttrItemI1 = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem").GetComponent<Image>();
			AttrItemTipI1 = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/Tip").GetComponent<Image>();
			// Binds the rightHD Image inside MateriallPanel's card item, separate from the
			// StrengthenPanel CardItem's rightHD bound to rightHD above.
			InfoGroupRightHDI1 = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelCardItem/InfoGroup/rightHD").GetComponent<Image>();
			BgImageI1 = mTransform.Find("MainArea/TipPanel/Bg/Image").GetComponent<Image>();
			// BgImageI1 and BgImageI2 read Image nodes under TipPanel/Bg and MateriallPanel/Bg,
			// which are different objects from MainArea/Bg/Image.
			BgImageI2 = mTransform.Find("MainArea/MateriallPanel/Bg/Image").GetComponent<Image>();
			content_Txt = mTransform.Find("MainArea/TipPanel/Bg/Content_Txt").GetComponent<Text>();
			materiallPanelName = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelName").GetComponent<Text>();
			content_QuaTxt = mTransform.Find("MainArea/TipPanel/Bg/Content_QuaTxt").GetComponent<Text>();
			materiallPanelSetTxt = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelSetBtn/MateriallPanelSetTxt").GetComponent<Text>();
			materiallPanelTxt = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelTxt").GetComponent<Text>();
			materiallPanelTip = mTransform.Find("MainArea/MateriallPanel/Bg/MateriallPanelTip").GetComponent<Text>();
			countTxt = mTransform.Find("MainArea/MateriallPanel/Bg/CountTxt").GetComponent<Text>();
			tipTxt = mTransform.Find("MainArea/StrengthenPanel/TipTxt").GetComponent<Text>();
			maxTxt = mTransform.Find("MainArea/MateriallPanel/Bg/MaxBtn/MaxTxt").GetComponent<Text>();
			skillDesTxt = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/SkillDesTxt").GetComponent<Text>();
			// txt is the label under Strengthen_Btn, while AutoAdd_Btn's label is bound separately
			// as AutoAdd_BtnTxtT.
			txt = mTransform.Find("MainArea/StrengthenPanel/Strengthen_Btn/Txt").GetComponent<Text>();
			group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<Text>();
			strengthenPro_Txt = mTransform.Find("MainArea/StrengthenPanel/UpgradeProGroup/StrengthenPro_Txt").GetComponent<Text>();
			strengthenAdd_Txt = mTransform.Find("MainArea/StrengthenPanel/UpgradeProGroup/StrengthenAdd_Txt").GetComponent<Text>();
			lv_Txt = mTransform.Find("MainArea/StrengthenPanel/LvGrp/Lv_Txt").GetComponent<Text>();
			title_Txt = mTransform.Find("MainArea/TipPanel/Bg/Title_Txt").GetComponent<Text>();
			// add_Txt is nested under SkillDesTxt, so it moves and toggles with that parent node.
			add_Txt = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/SkillDesTxt/Add_Txt").GetComponent<Text>();
			AttrItemSkillDesTxtT = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/SkillDesTxt").GetComponent<Text>();
			AutoAdd_BtnTxtT = mTransform.Find("MainArea/StrengthenPanel/AutoAdd_Btn/Txt").GetComponent<Text>();
			Cancel_BtnTxtT = mTransform.Find("MainArea/TipPanel/Bg/Cancel_Btn/Txt").GetComponent<Text>();
			Confirm_BtnTxtT = mTransform.Find("MainArea/TipPanel/Bg/Confirm_Btn/Txt").GetComponent<Text>();
			SkillDesTxtAdd_TxtT = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/SkillDesTxt/Add_Txt").GetComponent<Text>();
			AttrItemSkillDesTxtT1 = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/SkillDesTxt").GetComponent<Text>();
			SkillDesTxtAdd_TxtT1 = mTransform.Find("MainArea/StrengthenPanel/AttrGroup/AttrItem/SkillDesTxt/Add_Txt").GetComponent<Text>();
			// attrGroup is the GameObject holding AttrItem, whose Image, Tip and texts are bound
			// above through paths that pass through it.
			attrGroup = mTransform.Find("MainArea/StrengthenPanel/AttrGroup").gameObject;
			// costCardGroupContent is the Viewport content node under CostCardGroup. Its first
			// CardItem's rightHD was bound earlier through the same path prefix.
			costCardGroupContent = mTransform.Find("MainArea/StrengthenPanel/CostCardGroup/Viewport/CostCardGroupContent").gameObject;
			effect_parent = mTransform.Find("MainArea/StrengthenPanel/UpgradeProGroup/effect_parent").gameObject;
			// content is the Viewport content node inside BagList. BagListViewportI holds the
			// Image on its parent Viewport.
			content = mTransform.Find("MainArea/StrengthenPanel/BagListBg/BagList/Viewport/Content").gameObject;
			strengthenPanel = mTransform.Find("MainArea/StrengthenPanel").gameObject;
			botContainer = mTransform.Find("MainArea/BotContainer").gameObject;
			topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
			// mainArea is the root of every other path in this constructor, so deactivating it
			// hides all the bound elements together.
			mainArea = mTransform.Find("MainArea").gameObject;
		}
	}
}
