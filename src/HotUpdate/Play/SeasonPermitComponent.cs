//------------------------------------------------------------------
//  Title: 通行证界面
//------------------------------------------------------------------
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;
using Google.Protobuf.Collections;
using UnityEngine.Playables;
using HotUpdate;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds the widgets of a season pass screen: the constructor looks up fixed child paths under
	/// the root transform and stores each found widget in a public field for other code to drive.
	/// The class holds only these references, so it must be constructed with the screen's root
	/// transform before any field is read. The paths fall into two parts. MainArea holds a title
	/// group with level progress, two views, the purchase buttons and a reward scroll list. BotArea
	/// holds the back button and a tab bar with two toggles. If a node is renamed or moved, Find
	/// returns null and the constructor throws when it reads a component from that null.
	/// </summary>
	public class SeasonPermitComponent : ComponentBase
	{
        
        /// <summary>
        /// HideInInspector only keeps the field out of Unity's Inspector; the value comes from the
        /// constructor lookup, not from serialized data.
        /// </summary>
        [HideInInspector]
		public S3Button tip_Btn;
        [HideInInspector]
		public S3Button buy2_Btn;
        [HideInInspector]
		public S3Button getAll_Btn;
        [HideInInspector]
		public S3Button goBack_Btn;
        [HideInInspector]
		public S3Button buy1_Btn;
        /// <summary>
        /// Several Image fields, such as midGroup, view1, view2 and bottomGroup, are parent panels
        /// fetched through their Image component, so each of those panels must keep an Image for
        /// the field to get a non-null value.
        /// </summary>
        [HideInInspector]
		public Image midGroup;
        [HideInInspector]
		public Image getAllHD;
        [HideInInspector]
		public Image rightLvGroup;
        [HideInInspector]
		public Image viewport1;
        [HideInInspector]
		public Image view2;
        [HideInInspector]
		public Image bottomGroup;
        [HideInInspector]
		public Image view1;
        [HideInInspector]
		public Image bg2;
        [HideInInspector]
		public Image goBack_icon;
        [HideInInspector]
		public Image upgrade_Pro;
        [HideInInspector]
		public Image leftLvGrp;
        [HideInInspector]
		public Image slider_Ima;
        [HideInInspector]
		public Image viewport;
        /// <summary>
        /// This is the node named Image directly under UpgradeProGroup, and it is the parent of the
        /// node held in upgrade_Pro.
        /// </summary>
        [HideInInspector]
		public Image UpgradeProGroupImageI;
        /// <summary>
        /// Buy1_BtnImageI and Buy1_BtnImageI1 are read from the same path, and so are
        /// Buy2_BtnImageI with Buy2_BtnImageI1, ImageImageI with ImageImageI1, and ImageImageI2
        /// with ImageImageI3; each pair holds one Image object, so a change through either field
        /// shows through the other.
        /// </summary>
        [HideInInspector]
		public Image Buy1_BtnImageI;
        [HideInInspector]
		public Image ImageImageI;
        [HideInInspector]
		public Image Buy2_BtnImageI;
        [HideInInspector]
		public Image Buy1_BtnImageI1;
        [HideInInspector]
		public Image ImageImageI1;
        [HideInInspector]
		public Image Buy2_BtnImageI1;
        [HideInInspector]
		public Image ImageImageI2;
        [HideInInspector]
		public Image ImageImageI3;
        [HideInInspector]
		public Text buy2Des_Txt;
        [HideInInspector]
		public Text prize2_Txt;
        [HideInInspector]
		public Text add1_Txt;
        [HideInInspector]
		public Text add2_Txt;
        [HideInInspector]
		public Text upgradePro_Txt;
        [HideInInspector]
		public Text leftLv_Txt;
        [HideInInspector]
		public Text getAllHD_Txt;
        [HideInInspector]
		public Text rightLv_Txt;
        [HideInInspector]
		public Text buy1Des_Txt;
        /// <summary>
        /// txt is the label under the first tab toggle (ToggleEX1/Txt); ToggleEX2TxtT is the label
        /// under the second.
        /// </summary>
        [HideInInspector]
		public Text txt;
        [HideInInspector]
		public Text time_Txt;
        [HideInInspector]
		public Text prize1_Txt;
        [HideInInspector]
		public Text smallTitle_Txt;
        [HideInInspector]
		public Text topBarTxt1;
        [HideInInspector]
		public Text bigTitle_Txt;
        [HideInInspector]
		public Text topBarTxt3;
        [HideInInspector]
		public Text getAll_Txt;
        [HideInInspector]
		public Text topBarTxt2;
        [HideInInspector]
		public Text ToggleEX2TxtT;
        /// <summary>
        /// content1 and content are the content nodes of the two scroll areas (View2/Viewport1 and
        /// View1/RewardScrollView/Viewport); they are kept as GameObjects, so the node needs no
        /// particular component.
        /// </summary>
        [HideInInspector]
		public GameObject content1;
        [HideInInspector]
		public GameObject rewardScrollView;
        [HideInInspector]
		public GameObject titleGroup;
        [HideInInspector]
		public GameObject content;
        [HideInInspector]
		public GameObject upgradeProGroup;
        [HideInInspector]
		public GameObject toggleEX2;
        [HideInInspector]
		public GameObject toggleEX1;
        [HideInInspector]
		public GameObject tab;
        /// <summary>
        /// Read from the LabelBtn_ToggleGroup node, which is the parent of both toggleEX1 and
        /// toggleEX2 in the hierarchy.
        /// </summary>
        [HideInInspector]
		public ToggleGroupEX labelBtn_ToggleGroup;
		/// <summary>
		/// The base constructor runs first with the passed transform, and every lookup below
		/// resolves from mTransform. Each lookup stands alone, so their order does not matter, but
		/// the first path that is missing throws and no object is returned.
		/// </summary>
		public SeasonPermitComponent(Transform transform) :base(transform)
		{
			// Transform.Find reads the slash-separated string as a path downward from mTransform,
			// one exact name per level: here MainArea must be a direct child of the root,
			// TitleGroup a child of MainArea, and Tip_Btn a child of TitleGroup.
			this.tip_Btn = mTransform.Find("MainArea/TitleGroup/Tip_Btn").GetComponent<S3Button>();
			this.buy2_Btn = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn").GetComponent<S3Button>();
			this.getAll_Btn = mTransform.Find("MainArea/View1/MidGroup/GetAll_Btn").GetComponent<S3Button>();
			this.goBack_Btn = mTransform.Find("BotArea/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
			this.buy1_Btn = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn").GetComponent<S3Button>();
			// If the node exists but has no Image, GetComponent returns null. That fails later, on
			// first use, unlike a missing node, which throws here.
			this.midGroup = mTransform.Find("MainArea/View1/MidGroup").GetComponent<Image>();
			this.getAllHD = mTransform.Find("MainArea/View1/MidGroup/GetAll_Btn/GetAllHD").GetComponent<Image>();
			this.rightLvGroup = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/RightLvGroup").GetComponent<Image>();
			this.viewport1 = mTransform.Find("MainArea/View2/Viewport1").GetComponent<Image>();
			this.view2 = mTransform.Find("MainArea/View2").GetComponent<Image>();
			this.bottomGroup = mTransform.Find("MainArea/View1/BottomGroup").GetComponent<Image>();
			this.view1 = mTransform.Find("MainArea/View1").GetComponent<Image>();
			this.bg2 = mTransform.Find("MainArea/Bg2").GetComponent<Image>();
			this.goBack_icon = mTransform.Find("BotArea/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent<Image>();
			this.upgrade_Pro = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/Image/Upgrade_Pro").GetComponent<Image>();
			this.leftLvGrp = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/LeftLvGrp").GetComponent<Image>();
			this.slider_Ima = mTransform.Find("BotArea/Tab/Slider_Ima").GetComponent<Image>();
			this.viewport = mTransform.Find("MainArea/View1/RewardScrollView/Viewport").GetComponent<Image>();
			this.UpgradeProGroupImageI = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/Image").GetComponent<Image>();
			this.Buy1_BtnImageI = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Image").GetComponent<Image>();
			this.ImageImageI = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Image/Image").GetComponent<Image>();
			this.Buy2_BtnImageI = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Image").GetComponent<Image>();
			this.Buy1_BtnImageI1 = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Image").GetComponent<Image>();
			this.ImageImageI1 = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Image/Image").GetComponent<Image>();
			this.Buy2_BtnImageI1 = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Image").GetComponent<Image>();
			this.ImageImageI2 = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Image/Image").GetComponent<Image>();
			this.ImageImageI3 = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Image/Image").GetComponent<Image>();
			this.buy2Des_Txt = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Buy2Des_Txt").GetComponent<Text>();
			this.prize2_Txt = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Prize2_Txt").GetComponent<Text>();
			this.add1_Txt = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Image/Add1_Txt").GetComponent<Text>();
			this.add2_Txt = mTransform.Find("MainArea/View1/BottomGroup/Buy2_Btn/Image/Add2_Txt").GetComponent<Text>();
			this.upgradePro_Txt = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/UpgradePro_Txt").GetComponent<Text>();
			this.leftLv_Txt = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/LeftLvGrp/LeftLv_Txt").GetComponent<Text>();
			this.getAllHD_Txt = mTransform.Find("MainArea/View1/MidGroup/GetAll_Btn/GetAllHD/GetAllHD_Txt").GetComponent<Text>();
			this.rightLv_Txt = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup/RightLvGroup/RightLv_Txt").GetComponent<Text>();
			this.buy1Des_Txt = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Buy1Des_Txt").GetComponent<Text>();
			// This reaches under the first toggle, so renaming ToggleEX1 breaks this line as well
			// as the toggleEX1 lookup further down.
			this.txt = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/ToggleEX1/Txt").GetComponent<Text>();
			this.time_Txt = mTransform.Find("MainArea/Bg2/RemainGroup/Time_Txt").GetComponent<Text>();
			this.prize1_Txt = mTransform.Find("MainArea/View1/BottomGroup/Buy1_Btn/Prize1_Txt").GetComponent<Text>();
			this.smallTitle_Txt = mTransform.Find("MainArea/Bg2/SmallTitle_Txt").GetComponent<Text>();
			this.topBarTxt1 = mTransform.Find("MainArea/View1/TopBar/TopBarTxt1").GetComponent<Text>();
			this.bigTitle_Txt = mTransform.Find("MainArea/Bg2/BigTitle_Txt").GetComponent<Text>();
			this.topBarTxt3 = mTransform.Find("MainArea/View1/TopBar/TopBarTxt3").GetComponent<Text>();
			this.getAll_Txt = mTransform.Find("MainArea/View1/MidGroup/GetAll_Btn/GetAll_Txt").GetComponent<Text>();
			this.topBarTxt2 = mTransform.Find("MainArea/View1/TopBar/TopBarTxt2").GetComponent<Text>();
			this.ToggleEX2TxtT = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/ToggleEX2/Txt").GetComponent<Text>();
			// Taking .gameObject from the found Transform only needs the node to exist; no
			// component is checked.
			this.content1 = mTransform.Find("MainArea/View2/Viewport1/Content1").gameObject;
			this.rewardScrollView = mTransform.Find("MainArea/View1/RewardScrollView").gameObject;
			this.titleGroup = mTransform.Find("MainArea/TitleGroup").gameObject;
			this.content = mTransform.Find("MainArea/View1/RewardScrollView/Viewport/Content").gameObject;
			this.upgradeProGroup = mTransform.Find("MainArea/TitleGroup/UpgradeProGroup").gameObject;
			this.toggleEX2 = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/ToggleEX2").gameObject;
			this.toggleEX1 = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/ToggleEX1").gameObject;
			this.tab = mTransform.Find("BotArea/Tab").gameObject;
			// ToggleGroupEX must be attached to the LabelBtn_ToggleGroup node itself; a group
			// component placed on Tab or on a toggle leaves this field null.
			this.labelBtn_ToggleGroup = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
