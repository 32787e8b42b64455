using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	public class NewEquipTipComponent : ComponentBase
	{
		[HideInInspector] public HotUpdate.UIExtern.S3Button bg_Btn;
		[HideInInspector] public UnityEngine.UI.Text Gem3Left_txtT; // Gem3/Left_txt
		[HideInInspector] public UnityEngine.UI.Text Star3BestAttr1_TxtT; // Star3/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Star2BestAttr2_TxtT; // Star2/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Gem3Right_txtT; // Gem3/Right_txt
		[HideInInspector] public HotUpdate.UIExtern.S3Button ways_Btn2; // Ways_Btn2
		[HideInInspector] public UnityEngine.UI.Image roleShowLoopList; // roleShowLoopList
		[HideInInspector] public UnityEngine.UI.Image star3; // Star3
		[HideInInspector] public UnityEngine.UI.Image star4; // Star4
		[HideInInspector] public UnityEngine.UI.Image star5; // Star5
		[HideInInspector] public UnityEngine.UI.Image line; // line
		[HideInInspector] public UnityEngine.UI.Image iconBg; // IconBg
		[HideInInspector] public UnityEngine.UI.Image icon; // Icon
		[HideInInspector] public UnityEngine.UI.Image add; // Add
		[HideInInspector] public UnityEngine.UI.Image lock_img; // Lock_img
		[HideInInspector] public UnityEngine.UI.Image viewport; // Viewport
		[HideInInspector] public HotUpdate.UIExtern.S3Button cancleBtn; // CancleBtn
		[HideInInspector] public UnityEngine.UI.Image bagContainer; // bagContainer
		[HideInInspector] public UnityEngine.UI.Image star2; // Star2
		[HideInInspector] public UnityEngine.UI.Image bagEquipIcon_Ima; // BagEquipIcon_Ima
		[HideInInspector] public UnityEngine.UI.Image bagEquipQuality_Ima; // BagEquipQuality_Ima
		[HideInInspector] public UnityEngine.UI.Image bagEquipDi_Ima; // BagEquipDi_Ima
		[HideInInspector] public UnityEngine.UI.Image bagTitleQuality_Ima; // BagTitleQuality_Ima
		[HideInInspector] public UnityEngine.UI.Image bagTitleQualityEffect; // BagTitleQualityEffect
		[HideInInspector] public UnityEngine.UI.Image bagTipsBg_Ima; // BagTipsBg_Ima
		[HideInInspector] public HotUpdate.UIExtern.S3Button forceBtn; // ForceBtn
		[HideInInspector] public UnityEngine.UI.Image infoBtn_GroupBack; // InfoBtn_GroupBack
		[HideInInspector] public UnityEngine.UI.Image bagStateGrid; // bagStateGrid
		[HideInInspector] public UnityEngine.UI.Image star1; // Star1
		[HideInInspector] public UnityEngine.UI.Image bagScrollMask; // bagScrollMask
		[HideInInspector] public UnityEngine.UI.Image equipIcon_Ima; // EquipIcon_Ima
		[HideInInspector] public UnityEngine.UI.Image equiped_Ima; // Equiped_Ima
		[HideInInspector] public UnityEngine.UI.Image equipQuality_Ima; // EquipQuality_Ima
		[HideInInspector] public UnityEngine.UI.Image equipDi_Ima; // EquipDi_Ima
		[HideInInspector] public UnityEngine.UI.Image scrollMask; // scrollMask
		[HideInInspector] public UnityEngine.UI.Image titleQuality_Ima; // TitleQuality_Ima
		[HideInInspector] public UnityEngine.UI.Image bagBtn_GroupBack; // BagBtn_GroupBack
		[HideInInspector] public UnityEngine.UI.Image blueIma; // BlueIma
		[HideInInspector] public UnityEngine.UI.Image tipsBg_Ima; // TipsBg_Ima
		[HideInInspector] public UnityEngine.UI.Image stateGrid; // stateGrid
		[HideInInspector] public UnityEngine.UI.Image container; // Container
		[HideInInspector] public UnityEngine.UI.Image titleQualityEffect; // TitleQualityEffect
		[HideInInspector] public UnityEngine.UI.Image bagShowLoopList; // bagShowLoopList
		[HideInInspector] public UnityEngine.UI.Image disable_Ima; // Disable_Ima
		[HideInInspector] public UnityEngine.UI.Image binding_Ima; // Binding_Ima
		[HideInInspector] public UnityEngine.UI.Image Gem6IconBgI; // IconBg
		[HideInInspector] public UnityEngine.UI.Image Gem2IconBgI; // IconBg
		[HideInInspector] public UnityEngine.UI.Image bagStateGridBinding_ImaI; // Binding_Ima
		[HideInInspector] public UnityEngine.UI.Image BagGroupTitle_TxtLineI; // line
		[HideInInspector] public UnityEngine.UI.Image IconBgIconI; // Icon
		[HideInInspector] public UnityEngine.UI.Image IconBgAddI; // Add
		[HideInInspector] public UnityEngine.UI.Image Gem2Lock_imgI; // Lock_img
		[HideInInspector] public UnityEngine.UI.Image bagShowLoopListViewportI; // Viewport
		[HideInInspector] public UnityEngine.UI.Image Gem3IconBgI; // IconBg
		[HideInInspector] public UnityEngine.UI.Image Gem3Lock_imgI; // Lock_img
		[HideInInspector] public UnityEngine.UI.Image bagStateGridDisable_ImaI; // Disable_Ima
		[HideInInspector] public UnityEngine.UI.Image Gem5IconBgI; // IconBg
		[HideInInspector] public UnityEngine.UI.Image productSkillTitle_TxtLineI; // line
		[HideInInspector] public UnityEngine.UI.Image Gem6Lock_imgI; // Lock_img
		[HideInInspector] public UnityEngine.UI.Image groupTitle_TxtLineI; // line
		[HideInInspector] public UnityEngine.UI.Image Gem4Lock_imgI; // Lock_img
		[HideInInspector] public UnityEngine.UI.Image BagProductSkillTitle_TxtLineI; // line
		[HideInInspector] public UnityEngine.UI.Image Gem4IconBgI; // IconBg
		[HideInInspector] public UnityEngine.UI.Image BagBestAttrTitle_TxtLineI; // line
		[HideInInspector] public UnityEngine.UI.Image BagStar_GroupStar5I; // Star5
		[HideInInspector] public UnityEngine.UI.Image Gem5Lock_imgI; // Lock_img
		[HideInInspector] public UnityEngine.UI.Image BagStar_GroupStar3I; // Star3
		[HideInInspector] public UnityEngine.UI.Image BagStar_GroupStar2I; // Star2
		[HideInInspector] public UnityEngine.UI.Image BagStar_GroupStar1I; // Star1
		[HideInInspector] public UnityEngine.UI.Image GemGroupTitle_TxtLineI; // line
		[HideInInspector] public UnityEngine.UI.Image BagStar_GroupStar4I; // Star4
		[HideInInspector] public UnityEngine.UI.Image IconBgIconI1; // Icon
		[HideInInspector] public UnityEngine.UI.Image IconBgAddI1; // Add
		[HideInInspector] public UnityEngine.UI.Image IconBgIconI2; // Icon
		[HideInInspector] public UnityEngine.UI.Image IconBgAddI2; // Add
		[HideInInspector] public UnityEngine.UI.Image IconBgAddI3; // Add
		[HideInInspector] public UnityEngine.UI.Image IconBgIconI3; // Icon
		[HideInInspector] public UnityEngine.UI.Image IconBgIconI4; // Icon
		[HideInInspector] public UnityEngine.UI.Image IconBgAddI4; // Add
		[HideInInspector] public UnityEngine.UI.Text forceBtnTxt; // ForceBtnTxt
		[HideInInspector] public UnityEngine.UI.Text ways_txt2; // Ways_txt2
		[HideInInspector] public UnityEngine.UI.Text roleProductName; // RoleProductName
		[HideInInspector] public UnityEngine.UI.Text groupItemNumber4; // groupItemNumber4
		[HideInInspector] public UnityEngine.UI.Text groupDesc4; // groupDesc4
		[HideInInspector] public UnityEngine.UI.Text bagEquipTitle_Txt; // BagEquipTitle_Txt
		[HideInInspector] public UnityEngine.GameObject bagGroupDescGrid; // BagGroupDescGrid
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc1; // bagGroupDesc1
		[HideInInspector] public UnityEngine.UI.Text bagState_Txt; // BagState_Txt
		[HideInInspector] public UnityEngine.UI.Text bagBinding_Txt; // BagBinding_Txt
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc0; // bagGroupDesc0
		[HideInInspector] public UnityEngine.UI.Text bagGroupItemNames_Txt; // BagGroupItemNames_Txt
		[HideInInspector] public UnityEngine.UI.Text bagGroupName_Txt; // BagGroupName_Txt
		[HideInInspector] public UnityEngine.UI.Text bagGroupTitle_Txt; // BagGroupTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text bagProductSkill_Txt; // BagProductSkill_Txt
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc3; // bagGroupDesc3
		[HideInInspector] public UnityEngine.UI.Text bagProductSkillTitle_Txt; // BagProductSkillTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text bagBestAttrTitle_Txt; // BagBestAttrTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text bagBaseEquipAttr_Txt; // BagBaseEquipAttr_Txt
		[HideInInspector] public UnityEngine.UI.Text bagBaseAttr_Txt; // BagBaseAttr_Txt
		[HideInInspector] public UnityEngine.UI.Text bagBaseAttrDes_Txt; // BagBaseAttrDes_Txt
		[HideInInspector] public UnityEngine.UI.Text bagBaseAttrTitle_Txt; // BagBaseAttrTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text groupItemNumber3; // groupItemNumber3
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc4; // bagGroupDesc4
		[HideInInspector] public UnityEngine.UI.Text bagProductName; // BagProductName
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc2; // bagGroupDesc2
		[HideInInspector] public UnityEngine.UI.Text bagStateDes_Txt; // BagStateDes_Txt
		[HideInInspector] public UnityEngine.UI.Text bagPosition_Txt; // BagPosition_Txt
		[HideInInspector] public UnityEngine.UI.Text bagPositionDes_Txt; // BagPositionDes_Txt
		[HideInInspector] public UnityEngine.UI.Text bagIntensifyCount_Txt; // BagIntensifyCount_Txt
		[HideInInspector] public UnityEngine.GameObject info_Group; // Info_Group
		[HideInInspector] public UnityEngine.UI.Text groupDesc3; // groupDesc3
		[HideInInspector] public UnityEngine.UI.Text groupTitle_Txt; // groupTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text groupDesc2; // groupDesc2
		[HideInInspector] public UnityEngine.UI.Text gemGroupTitle_Txt; // GemGroupTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text productSkill_Txt; // productSkill_Txt
		[HideInInspector] public UnityEngine.UI.Text productSkillTitle_Txt; // productSkillTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text groupItemNumber2; // groupItemNumber2
		[HideInInspector] public UnityEngine.UI.Text bestAttr2_Txt; // BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text bestAttr1_Txt; // BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text bestAttrTitle_Txt; // BestAttrTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text baseEquipAttr_Txt; // BaseEquipAttr_Txt
		[HideInInspector] public UnityEngine.UI.Text baseAttr_Txt; // BaseAttr_Txt
		[HideInInspector] public UnityEngine.UI.Text baseAttrDes_Txt; // BaseAttrDes_Txt
		[HideInInspector] public UnityEngine.UI.Text baseAttrTitle_Txt; // BaseAttrTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text state_Txt; // State_Txt
		[HideInInspector] public UnityEngine.UI.Text stateDes_Txt; // StateDes_Txt
		[HideInInspector] public UnityEngine.UI.Text position_Txt; // Position_Txt
		[HideInInspector] public UnityEngine.UI.Text positionDes_Txt; // PositionDes_Txt
		[HideInInspector] public UnityEngine.UI.Text binding_Txt; // Binding_Txt
		[HideInInspector] public UnityEngine.UI.Text intensifyCount_Txt; // IntensifyCount_Txt
		[HideInInspector] public UnityEngine.UI.Text equiped_Ima_Txt; // Equiped_Ima_Txt
		[HideInInspector] public UnityEngine.UI.Text equipTitle_Txt; // EquipTitle_Txt
		[HideInInspector] public UnityEngine.UI.Text left_txt; // Left_txt
		[HideInInspector] public UnityEngine.UI.Text right_txt; // Right_txt
		[HideInInspector] public UnityEngine.GameObject roleEquipInfoGroup; // RoleEquipInfoGroup
		[HideInInspector] public UnityEngine.GameObject roleBasicInfo; // RoleBasicInfo
		[HideInInspector] public UnityEngine.GameObject gem3; // Gem3
		[HideInInspector] public UnityEngine.GameObject bagBasicInfo; // bagBasicInfo
		[HideInInspector] public UnityEngine.GameObject layout; // Layout
		[HideInInspector] public UnityEngine.GameObject star_Group; // Star_Group
		[HideInInspector] public UnityEngine.GameObject roleProductName_Bg; // RoleProductName_Bg
		[HideInInspector] public UnityEngine.GameObject gem2; // Gem2
		[HideInInspector] public UnityEngine.GameObject groupDescGrid; // groupDescGrid
		[HideInInspector] public UnityEngine.GameObject bagProductName_Bg; // BagProductName_Bg
		[HideInInspector] public UnityEngine.GameObject bagStar_Group; // BagStar_Group
		[HideInInspector] public UnityEngine.GameObject bagScroll; // BagScroll
		[HideInInspector] public UnityEngine.GameObject gem1; // Gem1
		[HideInInspector] public UnityEngine.GameObject scrollRect; // ScrollRect
		[HideInInspector] public UnityEngine.GameObject gemGroup; // GemGroup
		[HideInInspector] public UnityEngine.GameObject content; // Content
		[HideInInspector] public UnityEngine.GameObject waysTrans1; // WaysTrans1
		[HideInInspector] public UnityEngine.GameObject gem5; // Gem5
		[HideInInspector] public UnityEngine.GameObject bagEquipInfoGroup; // BagEquipInfoGroup
		[HideInInspector] public UnityEngine.GameObject gem4; // Gem4
		[HideInInspector] public UnityEngine.GameObject gem6; // Gem6
		[HideInInspector] public UnityEngine.UI.Text Star2BestAttr2_TxtT1; // Star2/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Star4BestAttr1_TxtT1; // Star4/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Star3BestAttr1_TxtT1; // Star3/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Star3BestAttr2_TxtT1; // Star3/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Star4BestAttr2_TxtT1; // Star4/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Star2BestAttr1_TxtT1; // Star2/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Star5BestAttr2_TxtT1; // Star5/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Star5BestAttr1_TxtT1; // Star5/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text groupItemNumber1; // groupItemNumber1
		[HideInInspector] public UnityEngine.UI.Text groupDesc1; // groupDesc1
		[HideInInspector] public UnityEngine.UI.Text cancleBtnTxt; // CancleBtnTxt
		[HideInInspector] public UnityEngine.UI.Text groupItemNumber0; // groupItemNumber0
		[HideInInspector] public UnityEngine.UI.Text groupDesc0; // groupDesc0
		[HideInInspector] public UnityEngine.UI.Text groupItemNames_Txt; // groupItemNames_Txt
		[HideInInspector] public UnityEngine.UI.Text groupName_Txt; // groupName_Txt
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc2GroupItemNumber2T; // bagGroupDesc2/groupItemNumber2
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc1GroupItemNumber1T; // bagGroupDesc1/groupItemNumber1
		[HideInInspector] public UnityEngine.UI.Text Star3BestAttr2_TxtT; // Star3/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc3GroupItemNumber3T; // bagGroupDesc3/groupItemNumber3
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc4GroupItemNumber4T; // bagGroupDesc4/groupItemNumber4
		[HideInInspector] public UnityEngine.UI.Text bagGroupDesc0GroupItemNumber0T; // bagGroupDesc0/groupItemNumber0
		[HideInInspector] public UnityEngine.UI.Text Star4BestAttr1_TxtT; // Star4/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Star2BestAttr1_TxtT; // Star2/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Gem4Right_txtT; // Gem4/Right_txt
		[HideInInspector] public UnityEngine.UI.Text Star4BestAttr2_TxtT; // Star4/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Gem2Right_txtT; // Gem2/Right_txt
		[HideInInspector] public UnityEngine.UI.Text Gem2Left_txtT; // Gem2/Left_txt
		[HideInInspector] public UnityEngine.UI.Text Star1BestAttr2_TxtT; // Star1/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Gem4Left_txtT; // Gem4/Left_txt
		[HideInInspector] public UnityEngine.UI.Text Gem5Right_txtT; // Gem5/Right_txt
		[HideInInspector] public UnityEngine.UI.Text Star1BestAttr1_TxtT; // Star1/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Gem5Left_txtT; // Gem5/Left_txt
		[HideInInspector] public UnityEngine.UI.Text Star5BestAttr2_TxtT; // Star5/BestAttr2_Txt
		[HideInInspector] public UnityEngine.UI.Text Star5BestAttr1_TxtT; // Star5/BestAttr1_Txt
		[HideInInspector] public UnityEngine.UI.Text Gem6Left_txtT; // Gem6/Left_txt
		[HideInInspector] public UnityEngine.UI.Text Gem6Right_txtT; // Gem6/Right_txt
		[HideInInspector] public UnityEngine.GameObject ViewportContent; // Viewport/Content
		
		public NewEquipTipComponent(Transform transform) : base(transform) 
		{
			this.bg_Btn = ((UnityEngine.GameObject)mTransform.Find("Bg_Btn").gameObject).GetComponent<HotUpdate.UIExtern.S3Button>();
			this.Gem3Left_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3/Left_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star3BestAttr1_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star3/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star2BestAttr2_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star2/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem3Right_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3/Right_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.ways_Btn2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/Ways_Btn2").gameObject).GetComponent<HotUpdate.UIExtern.S3Button>();
			this.roleShowLoopList = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/roleShowLoopList").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.star3 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star3").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.star4 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star4").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.star5 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star5").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.line = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.iconBg = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1/IconBg").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.icon = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1/IconBg/Icon").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.add = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1/IconBg/Add").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.lock_img = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1/Lock_img").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.viewport = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/roleShowLoopList/Viewport").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.cancleBtn = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/CancleBtn").gameObject).GetComponent<HotUpdate.UIExtern.S3Button>();
			this.bagContainer = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.star2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star2").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagEquipIcon_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagEquipQuality_Ima/BagEquipIcon_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagEquipQuality_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagEquipQuality_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagEquipDi_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagEquipDi_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagTitleQuality_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagTitleQuality_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagTitleQualityEffect = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/BagTitleQualityEffect").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagTipsBg_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.forceBtn = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/ForceBtn").gameObject).GetComponent<HotUpdate.UIExtern.S3Button>();
			this.infoBtn_GroupBack = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/InfoBtn_GroupBack").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagStateGrid = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/bagStateGrid").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.star1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star1").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagScrollMask = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.equipIcon_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/EquipQuality_Ima/EquipIcon_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.equiped_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/EquipQuality_Ima/Equiped_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.equipQuality_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/EquipQuality_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.equipDi_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/EquipDi_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.scrollMask = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.titleQuality_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/TitleQuality_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagBtn_GroupBack = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/BagBtn_GroupBack").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.blueIma = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/Ways_Btn2/BlueIma").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.tipsBg_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.stateGrid = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/stateGrid").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.container = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.titleQualityEffect = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/TitleQualityEffect").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagShowLoopList = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagShowLoopList").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.disable_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/stateGrid/Disable_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.binding_Ima = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/stateGrid/Binding_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem6IconBgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6/IconBg").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem2IconBgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2/IconBg").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagStateGridBinding_ImaI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/bagStateGrid/Binding_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagGroupTitle_TxtLineI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgIconI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2/IconBg/Icon").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgAddI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2/IconBg/Add").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem2Lock_imgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2/Lock_img").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagShowLoopListViewportI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagShowLoopList/Viewport").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem3IconBgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3/IconBg").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem3Lock_imgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3/Lock_img").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.bagStateGridDisable_ImaI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/bagStateGrid/Disable_Ima").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem5IconBgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5/IconBg").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.productSkillTitle_TxtLineI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/productSkillTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem6Lock_imgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6/Lock_img").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.groupTitle_TxtLineI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem4Lock_imgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4/Lock_img").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagProductSkillTitle_TxtLineI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagProductSkillTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem4IconBgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4/IconBg").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagBestAttrTitle_TxtLineI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagStar_GroupStar5I = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star5").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.Gem5Lock_imgI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5/Lock_img").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagStar_GroupStar3I = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star3").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagStar_GroupStar2I = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star2").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagStar_GroupStar1I = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star1").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.GemGroupTitle_TxtLineI = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/line").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.BagStar_GroupStar4I = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star4").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgIconI1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3/IconBg/Icon").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgAddI1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3/IconBg/Add").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgIconI2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4/IconBg/Icon").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgAddI2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4/IconBg/Add").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgAddI3 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5/IconBg/Add").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgIconI3 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5/IconBg/Icon").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgIconI4 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6/IconBg/Icon").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.IconBgAddI4 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6/IconBg/Add").gameObject).GetComponent<UnityEngine.UI.Image>();
			this.forceBtnTxt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/ForceBtn/ForceBtnTxt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.ways_txt2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/Ways_Btn2/Ways_txt2").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.roleProductName = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/RoleProductName_Bg/RoleProductName").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupItemNumber4 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc4/groupItemNumber4").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupDesc4 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc4").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagEquipTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagEquipTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc1").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagState_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagStateDes_Txt/BagState_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagBinding_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagBinding_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc0 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc0").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupItemNames_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupName_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupName_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagProductSkill_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagProductSkillTitle_Txt/BagProductSkill_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc3 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc3").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagProductSkillTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagProductSkillTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagBestAttrTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagBaseEquipAttr_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBaseAttrTitle_Txt/BagBaseEquipAttr_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagBaseAttr_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBaseAttrTitle_Txt/BagBaseAttr_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagBaseAttrDes_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBaseAttrTitle_Txt/BagBaseAttrDes_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagBaseAttrTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBaseAttrTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupItemNumber3 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc3/groupItemNumber3").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc4 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc4").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagProductName = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagProductName_Bg/BagProductName").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc2").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagStateDes_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagStateDes_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagPosition_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagPositionDes_Txt/BagPosition_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagPositionDes_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagPositionDes_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagIntensifyCount_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo/BagIntensifyCount_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.info_Group = mTransform.Find("Info_Group").gameObject;
			this.groupDesc3 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc3").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupDesc2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc2").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.gemGroupTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.productSkill_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/productSkillTitle_Txt/productSkill_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.productSkillTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/productSkillTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupItemNumber2 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc2/groupItemNumber2").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bestAttr2_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star1/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bestAttr1_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star1/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bestAttrTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.baseEquipAttr_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BaseAttrTitle_Txt/BaseEquipAttr_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.baseAttr_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BaseAttrTitle_Txt/BaseAttr_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.baseAttrDes_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BaseAttrTitle_Txt/BaseAttrDes_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.baseAttrTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BaseAttrTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.state_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/StateDes_Txt/State_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.stateDes_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/StateDes_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.position_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/PositionDes_Txt/Position_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.positionDes_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/PositionDes_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.binding_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/Binding_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.intensifyCount_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/IntensifyCount_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.equiped_Ima_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/EquipQuality_Ima/Equiped_Ima/Equiped_Ima_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.equipTitle_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo/EquipTitle_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.left_txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1/Left_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.right_txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1/Right_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.roleEquipInfoGroup = mTransform.Find("Info_Group/RoleEquipInfoGroup").gameObject;
			this.roleBasicInfo = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/RoleBasicInfo").gameObject;
			this.gem3 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem3").gameObject;
			this.bagBasicInfo = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagBasicInfo").gameObject;
			this.layout = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout").gameObject;
			this.star_Group = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group").gameObject;
			this.roleProductName_Bg = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/RoleProductName_Bg").gameObject;
			this.gem2 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2").gameObject;
			this.groupDescGrid = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid").gameObject;
			this.bagProductName_Bg = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagProductName_Bg").gameObject;
			this.bagStar_Group = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group").gameObject;
			this.bagScroll = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll").gameObject;
			this.gem1 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem1").gameObject;
			this.scrollRect = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect").gameObject;
			this.gemGroup = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup").gameObject;
			this.content = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/roleShowLoopList/Viewport/Content").gameObject;
			this.waysTrans1 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/WaysTrans1").gameObject;
			this.gem5 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5").gameObject;
			this.bagEquipInfoGroup = mTransform.Find("Info_Group/BagEquipInfoGroup").gameObject;
			this.gem4 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4").gameObject;
			this.gem6 = mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6").gameObject;
			this.Star2BestAttr2_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star2/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star4BestAttr1_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star4/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star3BestAttr1_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star3/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star3BestAttr2_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star3/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star4BestAttr2_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star4/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star2BestAttr1_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star2/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star5BestAttr2_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star5/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star5BestAttr1_TxtT1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star5/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupItemNumber1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc1/groupItemNumber1").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupDesc1 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc1").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.cancleBtnTxt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/Layout/CancleBtn/CancleBtnTxt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupItemNumber0 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc0/groupItemNumber0").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupDesc0 = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt/groupDescGrid/groupDesc0").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupItemNames_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupItemNames_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.groupName_Txt = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/groupTitle_Txt/groupName_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDescGrid = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid").gameObject;
			this.bagGroupDesc2GroupItemNumber2T = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc2/groupItemNumber2").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc1GroupItemNumber1T = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc1/groupItemNumber1").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star3BestAttr2_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star3/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc3GroupItemNumber3T = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc3/groupItemNumber3").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc4GroupItemNumber4T = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc4/groupItemNumber4").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.bagGroupDesc0GroupItemNumber0T = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagGroupTitle_Txt/BagGroupItemNames_Txt/BagGroupDescGrid/bagGroupDesc0/groupItemNumber0").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star4BestAttr1_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star4/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star2BestAttr1_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star2/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem4Right_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4/Right_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star4BestAttr2_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star4/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem2Right_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2/Right_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem2Left_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem2/Left_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star1BestAttr2_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star1/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem4Left_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem4/Left_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem5Right_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5/Right_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star1BestAttr1_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBestAttrTitle_Txt/BagStar_Group/Star1/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem5Left_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem5/Left_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star5BestAttr2_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star5/BestAttr2_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Star5BestAttr1_TxtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/BestAttrTitle_Txt/Star_Group/Star5/BestAttr1_Txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem6Left_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6/Left_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.Gem6Right_txtT = ((UnityEngine.GameObject)mTransform.Find("Info_Group/RoleEquipInfoGroup/TipsBg_Ima/Container/ScrollRect/scrollMask/GemGroupTitle_Txt/GemGroup/Gem6/Right_txt").gameObject).GetComponent<UnityEngine.UI.Text>();
			this.ViewportContent = mTransform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagShowLoopList/Viewport/Content").gameObject;
		}
	}
}
