/*
 * Binds the named children of an equipment screen's UI hierarchy to public fields, so window code
 * can reach them without searching. The constructor passes the root transform to ComponentBase. It
 * then resolves every field by a slash-separated path relative to mTransform, grouped as buttons,
 * images, texts, plain GameObjects and two toggle groups. Lookups run once, at construction, so
 * the hierarchy must already hold each path. If a node is renamed or moved, Transform.Find returns
 * null and the following GetComponent or gameObject access throws, stopping the constructor at
 * that field.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	/// <summary>
	/// Holds no behaviour of its own: every field is filled in the constructor and read by the code
	/// that owns this component. Adding a widget means declaring a field here and adding its lookup
	/// in the constructor.
	/// </summary>
	public class EquipComponent: ComponentBase
	{
		//button
		[UnityEngine.HideInInspector]
		public S3Button close_Btn;
		[UnityEngine.HideInInspector]
		public S3Button starUpGold;
		[UnityEngine.HideInInspector]
		public S3Button merge_Btn;
		[UnityEngine.HideInInspector]
		public S3Button lvUp_Btn;
		[UnityEngine.HideInInspector]
		public S3Button sortBtn;
		[UnityEngine.HideInInspector]
		public S3Button starUp_Btn;
		[UnityEngine.HideInInspector]
		public S3Button wear_Btn;
		[UnityEngine.HideInInspector]
		public S3Button info_Btn;
		[UnityEngine.HideInInspector]
		public S3Button gold;

		//image
		[UnityEngine.HideInInspector]
		public Image rightTip;
		[UnityEngine.HideInInspector]
		public Image leftIcon;
		[UnityEngine.HideInInspector]
		public Image di;
		[UnityEngine.HideInInspector]
		public Image leftTip;
		[UnityEngine.HideInInspector]
		public Image midBag;
		[UnityEngine.HideInInspector]
		public Image upgradeHD;
		[UnityEngine.HideInInspector]
		public Image midIcon;
		[UnityEngine.HideInInspector]
		public Image mergeHD;
		[UnityEngine.HideInInspector]
		public Image hD;
		[UnityEngine.HideInInspector]
		public Image mat_img;
		[UnityEngine.HideInInspector]
		public Image strengHD;
		[UnityEngine.HideInInspector]
		public Image starUpMax;
		[UnityEngine.HideInInspector]
		public Image rightIcon;
		[UnityEngine.HideInInspector]
		public Image sortImg;
		[UnityEngine.HideInInspector]
		public Image bigBg;
		[UnityEngine.HideInInspector]
		public Image equipLock_ima;
		[UnityEngine.HideInInspector]
		public Image fillArea;
		[UnityEngine.HideInInspector]
		public Image equipIcon_ima;
		[UnityEngine.HideInInspector]
		public Image lackGrp;
		[UnityEngine.HideInInspector]
		public Image equipStar_Grp;
		[UnityEngine.HideInInspector]
		public Image gold_Img;
		[UnityEngine.HideInInspector]
		public Image state_Grp;
		[UnityEngine.HideInInspector]
		public Image attrInfo;
		[UnityEngine.HideInInspector]
		public Image matPro_Grp;
		[UnityEngine.HideInInspector]
		public Image midTipDiI;
		[UnityEngine.HideInInspector]
		public Image RightTipDiI;
		[UnityEngine.HideInInspector]
		public Image SelectGrpDiI;
		[UnityEngine.HideInInspector]
		public Image FashionDark_ImaHDI;
		[UnityEngine.HideInInspector]
		public Image FashionDark_ImaHDI1;
		[UnityEngine.HideInInspector]
		public Image FashionDark_ImaHDI2;
		[UnityEngine.HideInInspector]
		public Image FashionDark_ImaHDI3;
		[UnityEngine.HideInInspector]
		public Image FashionDark_ImaHDI4;
		[UnityEngine.HideInInspector]
		public Image FashionDark_ImaHDI5;

		//text
		[UnityEngine.HideInInspector]
		public Text fightTxt;
		[UnityEngine.HideInInspector]
		public Text attrTotalTxt;
		[UnityEngine.HideInInspector]
		public Text equipName_tm;
		[UnityEngine.HideInInspector]
		public Text gold_Txt;
		[UnityEngine.HideInInspector]
		public Text rightTxt;
		[UnityEngine.HideInInspector]
		public Text wearTxt;
		[UnityEngine.HideInInspector]
		public Text lv_Txt;
		[UnityEngine.HideInInspector]
		public Text pro_Txt;
		[UnityEngine.HideInInspector]
		public Text growthTxt;
		[UnityEngine.HideInInspector]
		public Text equipQua_tm;
		[UnityEngine.HideInInspector]
		public Text leftTxt;
		[UnityEngine.HideInInspector]
		public Text notgetTxt;
		[UnityEngine.HideInInspector]
		public Text mergeBtnTxt;
		[UnityEngine.HideInInspector]
		public Text wearBtnTxt;
		[UnityEngine.HideInInspector]
		public Text addValue;
		[UnityEngine.HideInInspector]
		public Text starUpBtnTxt;
		[UnityEngine.HideInInspector]
		public Text attrValue;
		[UnityEngine.HideInInspector]
		public Text starUpMaxTxt;
		[UnityEngine.HideInInspector]
		public Text attrName;
		[UnityEngine.HideInInspector]
		public Text sortTxt;
		[UnityEngine.HideInInspector]
		public Text star_Txt;
		[UnityEngine.HideInInspector]
		public Text lvUpBtnTxt;
		[UnityEngine.HideInInspector]
		public Text matNeed_Txt;

		//gameObject
		[UnityEngine.HideInInspector]
		public GameObject topBotGrp;
		[UnityEngine.HideInInspector]
		public GameObject starUp_Grp;
		[UnityEngine.HideInInspector]
		public GameObject attrItem;
		[UnityEngine.HideInInspector]
		public GameObject growthAttr;
		[UnityEngine.HideInInspector]
		public GameObject fightAttr;
		[UnityEngine.HideInInspector]
		public GameObject bg;
		[UnityEngine.HideInInspector]
		public GameObject attrTitle;
		[UnityEngine.HideInInspector]
		public GameObject midBagContent;
		[UnityEngine.HideInInspector]
		public GameObject midBagPack;
		[UnityEngine.HideInInspector]
		public GameObject mainArea;
		[UnityEngine.HideInInspector]
		public GameObject splitBag;
		[UnityEngine.HideInInspector]
		public GameObject topContain;
		[UnityEngine.HideInInspector]
		public GameObject splitBagItem;
		[UnityEngine.HideInInspector]
		public GameObject splitBagContent;
		[UnityEngine.HideInInspector]
		public GameObject splitBagPack;
		[UnityEngine.HideInInspector]
		public GameObject itemGrp;
		[UnityEngine.HideInInspector]
		public GameObject titleGrp;
		[UnityEngine.HideInInspector]
		public GameObject btnGrp;
		
		//ToggleGroupEX
		[UnityEngine.HideInInspector]
		public ToggleGroupEX container;
		[UnityEngine.HideInInspector]
		public ToggleGroupEX typeGroup;

		
		/// <summary>
		/// The base constructor runs before this body, and every lookup below reads mTransform, so
		/// the body depends on ComponentBase having stored the root there. The first missing node
		/// throws, and no instance is returned.
		/// </summary>
		public EquipComponent(Transform transform) : base (transform){
			// Close_Btn sits under BotArea, a sibling of MainArea, so deactivating MainArea does
			// not hide it.
			close_Btn = mTransform.Find("BotArea/Bot_Bg/Close_Btn").GetComponent<S3Button>();
			// StarUpGold and StarUp_Btn both sit under StarUp_Grp, so toggling the starUp_Grp
			// GameObject shows or hides both, along with the cost image and text beneath
			// StarUpGold.
			starUpGold = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUpGold").GetComponent<S3Button>();
			merge_Btn = mTransform.Find("MainArea/TopBotGrp/BtnGrp/Merge_Btn").GetComponent<S3Button>();
			lvUp_Btn = mTransform.Find("MainArea/TopBotGrp/BtnGrp/LvUp_Btn").GetComponent<S3Button>();
			sortBtn = mTransform.Find("MainArea/Container/SortBtn").GetComponent<S3Button>();
			starUp_Btn = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUp_Btn").GetComponent<S3Button>();
			wear_Btn = mTransform.Find("MainArea/TopBotGrp/BtnGrp/Wear_Btn").GetComponent<S3Button>();
			info_Btn = mTransform.Find("MainArea/TopContain/Info_Btn").GetComponent<S3Button>();
			// Gold is looked up directly under the root, as are BigBg and Gold_Img, so these three
			// are unaffected by MainArea or BotArea visibility.
			gold = mTransform.Find("Gold").GetComponent<S3Button>();

			rightTip = mTransform.Find("MainArea/Container/SplitBag/TitleGrp/RightTip").GetComponent<Image>();
			// leftIcon is a child of di, which is a child of leftTip, so each of the three is
			// found by its own full path rather than from its parent field.
			leftIcon = mTransform.Find("MainArea/Container/SplitBag/TitleGrp/LeftTip/Di/LeftIcon").GetComponent<Image>();
			di = mTransform.Find("MainArea/Container/SplitBag/TitleGrp/LeftTip/Di").GetComponent<Image>();
			leftTip = mTransform.Find("MainArea/Container/SplitBag/TitleGrp/LeftTip").GetComponent<Image>();
			// MidBag and SplitBag are both children of MainArea/Container, the same node that
			// supplies the container toggle group at the end of the constructor.
			midBag = mTransform.Find("MainArea/Container/MidBag").GetComponent<Image>();
			// These HD images are children of their buttons (UpgradeHD under LvUp_Btn, MergeHD
			// under Merge_Btn, StrengHD under StarUp_Btn), so they hide whenever their button's
			// GameObject is inactive.
			upgradeHD = mTransform.Find("MainArea/TopBotGrp/BtnGrp/LvUp_Btn/UpgradeHD").GetComponent<Image>();
			midIcon = mTransform.Find("MainArea/Container/MidBag/midTip/Di/midIcon").GetComponent<Image>();
			mergeHD = mTransform.Find("MainArea/TopBotGrp/BtnGrp/Merge_Btn/MergeHD").GetComponent<Image>();
			hD = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();
			mat_img = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUpGold/Mat_img").GetComponent<Image>();
			strengHD = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUp_Btn/StrengHD").GetComponent<Image>();
			// StarUpMax is nested inside StarUp_Btn and holds starUpMaxTxt, so that text is
			// visible only while both the button and this image's GameObject are active.
			starUpMax = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUp_Btn/StarUpMax").GetComponent<Image>();
			rightIcon = mTransform.Find("MainArea/Container/SplitBag/TitleGrp/RightTip/Di/RightIcon").GetComponent<Image>();
			sortImg = mTransform.Find("MainArea/Container/SortBtn/SortImg").GetComponent<Image>();
			bigBg = mTransform.Find("BigBg").GetComponent<Image>();
			// EquipLock_ima is resolved through EquipIcon_ima, so it moves and hides with the
			// equipment icon image.
			equipLock_ima = mTransform.Find("MainArea/TopContain/ItemGrp/EquipIcon_ima/EquipLock_ima").GetComponent<Image>();
			fillArea = mTransform.Find("MainArea/TopContain/ItemGrp/MatPro_Grp/FillArea").GetComponent<Image>();
			equipIcon_ima = mTransform.Find("MainArea/TopContain/ItemGrp/EquipIcon_ima").GetComponent<Image>();
			// LackGrp and notgetTxt both sit under TopBotGrp beside BtnGrp rather than inside it.
			lackGrp = mTransform.Find("MainArea/TopBotGrp/LackGrp").GetComponent<Image>();
			equipStar_Grp = mTransform.Find("MainArea/TopContain/ItemGrp/EquipStar_Grp").GetComponent<Image>();
			gold_Img = mTransform.Find("Gold_Img").GetComponent<Image>();
			state_Grp = mTransform.Find("MainArea/TopContain/ItemGrp/State_Grp").GetComponent<Image>();
			attrInfo = mTransform.Find("MainArea/TopContain/AttrInfo").GetComponent<Image>();
			matPro_Grp = mTransform.Find("MainArea/TopContain/ItemGrp/MatPro_Grp").GetComponent<Image>();
			midTipDiI = mTransform.Find("MainArea/Container/MidBag/midTip/Di").GetComponent<Image>();
			RightTipDiI = mTransform.Find("MainArea/Container/SplitBag/TitleGrp/RightTip/Di").GetComponent<Image>();
			SelectGrpDiI = mTransform.Find("BotArea/SelectGrp/Di").GetComponent<Image>();
			FashionDark_ImaHDI = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();
			FashionDark_ImaHDI1 = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();
			FashionDark_ImaHDI2 = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();
			FashionDark_ImaHDI3 = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();
			FashionDark_ImaHDI4 = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();
			FashionDark_ImaHDI5 = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup/FashionDark_Ima/HD").GetComponent<Image>();

			// Most texts are looked up directly under MainArea, so their paths stay valid if the
			// Container or TopContain subtrees are rearranged. The deeper ones follow their parent
			// buttons or AttrItem.
			fightTxt = mTransform.Find("MainArea/fightTxt").GetComponent<Text>();
			attrTotalTxt = mTransform.Find("MainArea/Container/attrTotalTxt").GetComponent<Text>();
			equipName_tm = mTransform.Find("MainArea/EquipName_tm").GetComponent<Text>();
			gold_Txt = mTransform.Find("MainArea/gold_Txt").GetComponent<Text>();
			rightTxt = mTransform.Find("MainArea/rightTxt").GetComponent<Text>();
			wearTxt = mTransform.Find("MainArea/wearTxt").GetComponent<Text>();
			lv_Txt = mTransform.Find("MainArea/lv_Txt").GetComponent<Text>();
			pro_Txt = mTransform.Find("MainArea/pro_Txt").GetComponent<Text>();
			growthTxt = mTransform.Find("MainArea/growthTxt").GetComponent<Text>();
			equipQua_tm = mTransform.Find("MainArea/EquipQua_tm").GetComponent<Text>();
			leftTxt = mTransform.Find("MainArea/leftTxt").GetComponent<Text>();
			notgetTxt = mTransform.Find("MainArea/TopBotGrp/notgetTxt").GetComponent<Text>();
			mergeBtnTxt = mTransform.Find("MainArea/TopBotGrp/BtnGrp/Merge_Btn/mergeBtnTxt").GetComponent<Text>();
			wearBtnTxt = mTransform.Find("MainArea/TopBotGrp/BtnGrp/Wear_Btn/wearBtnTxt").GetComponent<Text>();
			// AddValue, AttrValue and AttrName are children of the single AttrItem node; the
			// attrItem field below is that same node's GameObject.
			addValue = mTransform.Find("MainArea/TopContain/AttrInfo/AttrItem/AddValue").GetComponent<Text>();
			starUpBtnTxt = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUp_Btn/starUpBtnTxt").GetComponent<Text>();
			attrValue = mTransform.Find("MainArea/TopContain/AttrInfo/AttrItem/AttrValue").GetComponent<Text>();
			starUpMaxTxt = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUp_Btn/StarUpMax/starUpMaxTxt").GetComponent<Text>();
			attrName = mTransform.Find("MainArea/TopContain/AttrInfo/AttrItem/AttrName").GetComponent<Text>();
			sortTxt = mTransform.Find("MainArea/Container/SortBtn/sortTxt").GetComponent<Text>();
			star_Txt = mTransform.Find("MainArea/TopContain/ItemGrp/EquipStar_Grp/star_Txt").GetComponent<Text>();
			lvUpBtnTxt = mTransform.Find("MainArea/TopBotGrp/BtnGrp/LvUp_Btn/lvUpBtnTxt").GetComponent<Text>();
			matNeed_Txt = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp/StarUpGold/matNeed_Txt").GetComponent<Text>();

			// Here the GameObject itself is stored; .gameObject works on any found node whatever
			// components it has, so only a missing path throws.
			topBotGrp = mTransform.Find("MainArea/TopBotGrp").gameObject;
			starUp_Grp = mTransform.Find("MainArea/TopBotGrp/BtnGrp/StarUp_Grp").gameObject;
			attrItem = mTransform.Find("MainArea/TopContain/AttrInfo/AttrItem").gameObject;
			growthAttr = mTransform.Find("MainArea/TopContain/AttrInfo/GrowthAttr").gameObject;
			fightAttr = mTransform.Find("MainArea/TopContain/AttrInfo/FightAttr").gameObject;
			bg = mTransform.Find("MainArea/Container/SplitBag/Bg").gameObject;
			attrTitle = mTransform.Find("MainArea/TopContain/AttrInfo/AttrTitle").gameObject;
			// MidBagContent lies under MidBagPack/Viewport, so it is a descendant of midBagPack,
			// found by its full path rather than from that field.
			midBagContent = mTransform.Find("MainArea/Container/MidBag/MidBagPack/Viewport/MidBagContent").gameObject;
			midBagPack = mTransform.Find("MainArea/Container/MidBag/MidBagPack").gameObject;
			mainArea = mTransform.Find("MainArea").gameObject;
			splitBag = mTransform.Find("MainArea/Container/SplitBag").gameObject;
			topContain = mTransform.Find("MainArea/TopContain").gameObject;
			// SplitBagItem is a direct child of SplitBagPack, outside Viewport/SplitBagContent,
			// unlike the content node found on the next line.
			splitBagItem = mTransform.Find("MainArea/Container/SplitBag/SplitBagPack/SplitBagItem").gameObject;
			splitBagContent = mTransform.Find("MainArea/Container/SplitBag/SplitBagPack/Viewport/SplitBagContent").gameObject;
			splitBagPack = mTransform.Find("MainArea/Container/SplitBag/SplitBagPack").gameObject;
			itemGrp = mTransform.Find("MainArea/TopContain/ItemGrp").gameObject;
			titleGrp = mTransform.Find("MainArea/Container/SplitBag/TitleGrp").gameObject;
			btnGrp = mTransform.Find("MainArea/TopBotGrp/BtnGrp").gameObject;

			// ToggleGroupEX is read from MainArea/Container itself and from BotArea's TypeGroup.
			// If either node lacks that component, GetComponent returns null without throwing, so
			// the failure shows only when the field is used.
			container = mTransform.Find("MainArea/Container").GetComponent<ToggleGroupEX>();
			typeGroup = mTransform.Find("BotArea/SelectGrp/Di/TypeGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
