/*
 * Looks up the widgets of an actor-selection panel once, when the object is built, and keeps them
 * in public fields for other code to drive. The constructor resolves a fixed set of
 * slash-separated child paths under the inherited mTransform. For each path it stores either a
 * component fetched with GetComponent or the bare GameObject. Almost every path starts under
 * DoMove; only the camera-back button, the close button and the close button's image sit under
 * FixArea. There is no behaviour here: the fields are only correct while the scene hierarchy
 * matches these path strings exactly.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	public class ActorSelectComponent : ComponentBase
	{
		/// <summary>
		/// Clickable elements, typed as S3Button. HideInInspector keeps these public fields out of
		/// the Unity Inspector, so they cannot be wired by hand in the editor and are filled by the
		/// path lookups in the constructor.
		/// </summary>
		[HideInInspector]
		public S3Button cameraBack_Btn;
		/// <summary>
		/// Although named as a group, this field holds the S3Button on StarUp_Grp/StarValueGrp, so
		/// the whole star-value group is a clickable element.
		/// </summary>
		[HideInInspector]
		public S3Button starValueGrp;
		[HideInInspector]
		public S3Button starUpQuick_Btn;
		/// <summary>
		/// add_btn is a child of the WeaponSpiritItem object that weaponSpiritItem points at. The
		/// two are separate buttons, each with its own click target.
		/// </summary>
		[HideInInspector]
		public S3Button add_btn;
		[HideInInspector]
		public S3Button weaponSpiritItem;
		[HideInInspector]
		public S3Button gold;
		[HideInInspector]
		public S3Button skill_Item4;
		[HideInInspector]
		public S3Button skill_Item3;
		[HideInInspector]
		public S3Button career;
		[HideInInspector]
		public S3Button skill_Item2;
		[HideInInspector]
		public S3Button skill_Item1;
		[HideInInspector]
		public S3Button camera_Btn;
		[HideInInspector]
		public S3Button pointResponser;
		[HideInInspector]
		public S3Button starUp_Btn;
		[HideInInspector]
		public S3Button wuxing;
		[HideInInspector]
		public S3Button close_Btn;
		[HideInInspector]
		public S3Button quenchedBodyBtn;
		/// <summary>
		/// Image components, filled by the constructor from their hierarchy paths. Some names
		/// describe a node rather than its type, for example career_Btn and wuxing_Btn, which are
		/// both Images.
		/// </summary>
		[HideInInspector]
		public Image avatarBg;
		[HideInInspector]
		public Image icon_img;
		[HideInInspector]
		public Image level_bg_img;
		[HideInInspector]
		public Image star_bg_img;
		[HideInInspector]
		public Image avatarDi;
		[HideInInspector]
		public Image weapon_spirit_hd;
		[HideInInspector]
		public Image weapon_spirit_lock_img;
		[HideInInspector]
		public Image botGrp;
		[HideInInspector]
		public Image selectLight_Ima;
		[HideInInspector]
		public Image goldIcon_Ima2;
		[HideInInspector]
		public Image fight;
		[HideInInspector]
		public Image growth;
		[HideInInspector]
		public Image viewport;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image starMaxImg;
		[HideInInspector]
		public Image starUpQuick_HD;
		[HideInInspector]
		public Image line;
		[HideInInspector]
		public Image starIcon_Ima;
		[HideInInspector]
		public Image attrInfo;
		[HideInInspector]
		public Image god_Ima;
		[HideInInspector]
		public Image qua_img;
		/// <summary>
		/// career_Btn holds the Image on the Career_Btn child of Career. The clickable component
		/// for that entry is the S3Button in the career field.
		/// </summary>
		[HideInInspector]
		public Image career_Btn;
		[HideInInspector]
		public Image skillLvGrp;
		/// <summary>
		/// wuxing_Btn follows the same pattern: it is an Image under Wuxing, and the S3Button for
		/// that entry is held in wuxing.
		/// </summary>
		[HideInInspector]
		public Image wuxing_Btn;
		[HideInInspector]
		public Image ele_Ima;
		/// <summary>
		/// skillIcon, skillLvGrp and skillLv_txt all belong to Skill_Item1. Skill slots 2 to 4 use
		/// the path-prefixed fields such as Skill_Item2SkillIconI and Skill_Item3SkillLvGrpI
		/// instead.
		/// </summary>
		[HideInInspector]
		public Image skillIcon;
		[HideInInspector]
		public Image ima;
		[HideInInspector]
		public Image skillDi;
		[HideInInspector]
		public Image starUp_HD;
		[HideInInspector]
		public Image starBg_Ima;
		[HideInInspector]
		public Image Skill_Item3SkillIconI;
		[HideInInspector]
		public Image WuxingImaI;
		[HideInInspector]
		public Image Skill_Item2SkillIconI;
		[HideInInspector]
		public Image Skill_Item2SkillLvGrpI;
		[HideInInspector]
		public Image Wuxing_GrpBgI;
		[HideInInspector]
		public Image Career_GrpBgI;
		[HideInInspector]
		public Image Model_GrpAvatarDiI;
		[HideInInspector]
		public Image Close_BtnImgI;
		[HideInInspector]
		public Image DiDiI;
		/// <summary>
		/// WuXingHdHDI and WuXingHdHDI1 through WuXingHdHDI4 are all resolved from the same path,
		/// and so are CareerHdHDI and CareerHdHDI1 through CareerHdHDI5. Each of these two groups
		/// therefore holds one Image object, and a change made through any field in a group shows
		/// through all of them.
		/// </summary>
		[HideInInspector]
		public Image WuXingHdHDI;
		[HideInInspector]
		public Image BotGrpDiI;
		[HideInInspector]
		public Image CareerHdHDI;
		[HideInInspector]
		public Image Skill_Item4SkillIconI;
		[HideInInspector]
		public Image Skill_Item4SkillLvGrpI;
		[HideInInspector]
		public Image Skill_Item3SkillLvGrpI;
		[HideInInspector]
		public Image WuXingHdHDI1;
		[HideInInspector]
		public Image CareerHdHDI1;
		[HideInInspector]
		public Image WuXingHdHDI2;
		[HideInInspector]
		public Image CareerHdHDI2;
		[HideInInspector]
		public Image CareerHdHDI3;
		[HideInInspector]
		public Image WuXingHdHDI3;
		[HideInInspector]
		public Image WuXingHdHDI4;
		[HideInInspector]
		public Image CareerHdHDI4;
		[HideInInspector]
		public Image CareerHdHDI5;
		/// <summary>
		/// Text components. godQua_Ima is among them despite its name.
		/// </summary>
		[HideInInspector]
		public Text starUpQuickTxt;
		[HideInInspector]
		public Text fightTxt;
		[HideInInspector]
		public Text starNeed_Txt;
		[HideInInspector]
		public Text star_txt;
		[HideInInspector]
		public Text starUpTxt;
		[HideInInspector]
		public Text growthTxt;
		[HideInInspector]
		public Text star_Tm;
		[HideInInspector]
		public Text level_txt;
		[HideInInspector]
		public Text skillLv_txt;
		[HideInInspector]
		public Text extraName;
		[HideInInspector]
		public Text gold_Txt;
		/// <summary>
		/// godQua_Ima is a Text component, taken from the GodQua_Ima node.
		/// </summary>
		[HideInInspector]
		public Text godQua_Ima;
		[HideInInspector]
		public Text attrName;
		[HideInInspector]
		public Text attrValue;
		[HideInInspector]
		public Text addValue;
		/// <summary>
		/// godName_tm is the Text on GodName_tm. The Text on its child extraName is held separately
		/// in the extraName field.
		/// </summary>
		[HideInInspector]
		public Text godName_tm;
		/// <summary>
		/// The T-suffixed level texts map to skill slots by number: SkillLvGrpSkillLv_txtT belongs
		/// to Skill_Item2, T1 to Skill_Item3 and T2 to Skill_Item4. Slot 1's level text is
		/// skillLv_txt.
		/// </summary>
		[HideInInspector]
		public Text SkillLvGrpSkillLv_txtT;
		[HideInInspector]
		public Text StarMaxImgTxtT;
		[HideInInspector]
		public Text SkillLvGrpSkillLv_txtT1;
		[HideInInspector]
		public Text SkillLvGrpSkillLv_txtT2;
		/// <summary>
		/// Plain GameObjects, stored without a GetComponent call. The constructor only needs these
		/// paths to exist, not to carry any particular component.
		/// </summary>
		[HideInInspector]
		public GameObject skillContainer;
		[HideInInspector]
		public GameObject rightContainer;
		[HideInInspector]
		public GameObject model_Grp;
		[HideInInspector]
		public GameObject wuXingHd;
		[HideInInspector]
		public GameObject modelParent;
		[HideInInspector]
		public GameObject leftContainer;
		[HideInInspector]
		public GameObject di;
		[HideInInspector]
		public GameObject careerHd;
		[HideInInspector]
		public GameObject attrTitle;
		[HideInInspector]
		public GameObject career_Grp;
		[HideInInspector]
		public GameObject fightAttr;
		[HideInInspector]
		public GameObject wuxing_Grp;
		[HideInInspector]
		public GameObject select_Grp;
		/// <summary>
		/// content is the Content node under FixBot/Role_List/Viewport. role_List and viewport
		/// point at its ancestors on that path.
		/// </summary>
		[HideInInspector]
		public GameObject content;
		[HideInInspector]
		public GameObject growthAttr;
		[HideInInspector]
		public GameObject role_List;
		[HideInInspector]
		public GameObject attrItem;
		[HideInInspector]
		public GameObject fixBot;
		[HideInInspector]
		public GameObject gold_Grp;
		[HideInInspector]
		public GameObject starUp_Grp;
		[HideInInspector]
		public GameObject botContainer;
		[HideInInspector]
		public GameObject doMove;
		/// <summary>
		/// The two ToggleGroupEX fields sit under different groups: raceBtnGroup is under
		/// Career_Grp and wuxingBtnGroup is under Wuxing_Grp.
		/// </summary>
		[HideInInspector]
		public ToggleGroupEX raceBtnGroup;
		[HideInInspector]
		public ToggleGroupEX wuxingBtnGroup;

		/// <summary>
		/// The base constructor runs before this body, so mTransform is already set when the
		/// lookups start. Each assignment is independent, and a broken path shows up in one of two
		/// ways. If Find returns null, the chained GetComponent or gameObject access throws, the
		/// constructor stops, and no object is produced. If the node exists but lacks the requested
		/// component, the field is left null and the failure appears only when that field is later
		/// used.
		/// </summary>
		public ActorSelectComponent(Transform transform)
			: base(transform)
		{
			// These two buttons are resolved under FixArea, and so is the close button's image.
			// Every other lookup in this constructor goes through DoMove.
			cameraBack_Btn = mTransform.Find("FixArea/Bot_Bg/img/CameraBack_Btn").GetComponent<S3Button>();
			// The Bot_Bg/img prefix is not reused here; paths under
			// DoMove/BotContainer/BotGrp/StarUp_Grp feed the star-up widgets, so renaming
			// StarUp_Grp changes all of those lookups at once.
			starValueGrp = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarValueGrp").GetComponent<S3Button>();
			starUpQuick_Btn = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarUpQuick_Btn").GetComponent<S3Button>();
			// The child add_btn is fetched before its parent WeaponSpiritItem. The order does not
			// matter, because every Find starts from mTransform and does not depend on earlier
			// results.
			add_btn = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/add_btn").GetComponent<S3Button>();
			weaponSpiritItem = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem").GetComponent<S3Button>();
			gold = mTransform.Find("DoMove/LeftContainer/Gold").GetComponent<S3Button>();
			skill_Item4 = mTransform.Find("DoMove/SkillContainer/Skill_Item4").GetComponent<S3Button>();
			skill_Item3 = mTransform.Find("DoMove/SkillContainer/Skill_Item3").GetComponent<S3Button>();
			career = mTransform.Find("DoMove/BotContainer/Select_Grp/Career").GetComponent<S3Button>();
			skill_Item2 = mTransform.Find("DoMove/SkillContainer/Skill_Item2").GetComponent<S3Button>();
			skill_Item1 = mTransform.Find("DoMove/SkillContainer/Skill_Item1").GetComponent<S3Button>();
			camera_Btn = mTransform.Find("DoMove/Camera_Btn").GetComponent<S3Button>();
			// PointResponser is a button inside Model_Grp. modelParent, found later, is a sibling
			// node under the same group.
			pointResponser = mTransform.Find("DoMove/RightContainer/Model_Grp/PointResponser").GetComponent<S3Button>();
			starUp_Btn = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarUp_Btn").GetComponent<S3Button>();
			wuxing = mTransform.Find("DoMove/BotContainer/Select_Grp/Wuxing").GetComponent<S3Button>();
			close_Btn = mTransform.Find("FixArea/Bot_Bg/img/Close_Btn").GetComponent<S3Button>();
			quenchedBodyBtn = mTransform.Find("DoMove/QuenchedBodyBtn").GetComponent<S3Button>();
			// The Di subtree supplies avatarBg, avatarDi, god_Ima and skillDi. Its own child, also
			// named Di, is stored separately in DiDiI.
			avatarBg = mTransform.Find("DoMove/Di/AvatarBg").GetComponent<Image>();
			icon_img = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/icon_img").GetComponent<Image>();
			level_bg_img = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/level_bg_img").GetComponent<Image>();
			star_bg_img = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/star_bg_img").GetComponent<Image>();
			avatarDi = mTransform.Find("DoMove/Di/AvatarDi").GetComponent<Image>();
			weapon_spirit_hd = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/weapon_spirit_hd").GetComponent<Image>();
			weapon_spirit_lock_img = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/weapon_spirit_lock_img").GetComponent<Image>();
			botGrp = mTransform.Find("DoMove/BotContainer/BotGrp").GetComponent<Image>();
			selectLight_Ima = mTransform.Find("DoMove/BotContainer/Select_Grp/SelectLight_Ima").GetComponent<Image>();
			goldIcon_Ima2 = mTransform.Find("DoMove/LeftContainer/Gold/goldIcon_Ima2").GetComponent<Image>();
			fight = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrTitle/Fight").GetComponent<Image>();
			growth = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrTitle/Growth").GetComponent<Image>();
			viewport = mTransform.Find("DoMove/BotContainer/FixBot/Role_List/Viewport").GetComponent<Image>();
			bg = mTransform.Find("DoMove/BotContainer/FixBot/Bg").GetComponent<Image>();
			starMaxImg = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarMaxImg").GetComponent<Image>();
			starUpQuick_HD = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarUpQuick_Btn/StarUpQuick_HD").GetComponent<Image>();
			line = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/Line").GetComponent<Image>();
			starIcon_Ima = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarValueGrp/StarIcon_Ima").GetComponent<Image>();
			attrInfo = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo").GetComponent<Image>();
			god_Ima = mTransform.Find("DoMove/Di/God_Ima").GetComponent<Image>();
			qua_img = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/qua_img").GetComponent<Image>();
			career_Btn = mTransform.Find("DoMove/BotContainer/Select_Grp/Career/Career_Btn").GetComponent<Image>();
			// Slot 1's level group and icon come from Skill_Item1. The matching nodes for slots 2
			// to 4 are looked up further down under the prefixed field names.
			skillLvGrp = mTransform.Find("DoMove/SkillContainer/Skill_Item1/SkillLvGrp").GetComponent<Image>();
			wuxing_Btn = mTransform.Find("DoMove/BotContainer/Select_Grp/Wuxing/Wuxing_Btn").GetComponent<Image>();
			ele_Ima = mTransform.Find("DoMove/Ele_Ima").GetComponent<Image>();
			skillIcon = mTransform.Find("DoMove/SkillContainer/Skill_Item1/SkillIcon").GetComponent<Image>();
			ima = mTransform.Find("DoMove/BotContainer/Select_Grp/Career/Ima").GetComponent<Image>();
			skillDi = mTransform.Find("DoMove/Di/SkillDi").GetComponent<Image>();
			starUp_HD = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarUp_Btn/StarUp_HD").GetComponent<Image>();
			starBg_Ima = mTransform.Find("DoMove/RightContainer/StarBg_Ima").GetComponent<Image>();
			Skill_Item3SkillIconI = mTransform.Find("DoMove/SkillContainer/Skill_Item3/SkillIcon").GetComponent<Image>();
			WuxingImaI = mTransform.Find("DoMove/BotContainer/Select_Grp/Wuxing/Ima").GetComponent<Image>();
			Skill_Item2SkillIconI = mTransform.Find("DoMove/SkillContainer/Skill_Item2/SkillIcon").GetComponent<Image>();
			Skill_Item2SkillLvGrpI = mTransform.Find("DoMove/SkillContainer/Skill_Item2/SkillLvGrp").GetComponent<Image>();
			Wuxing_GrpBgI = mTransform.Find("DoMove/BotContainer/Select_Grp/Wuxing_Grp/Bg").GetComponent<Image>();
			Career_GrpBgI = mTransform.Find("DoMove/BotContainer/Select_Grp/Career_Grp/Bg").GetComponent<Image>();
			Model_GrpAvatarDiI = mTransform.Find("DoMove/RightContainer/Model_Grp/AvatarDi").GetComponent<Image>();
			Close_BtnImgI = mTransform.Find("FixArea/Bot_Bg/img/Close_Btn/img").GetComponent<Image>();
			DiDiI = mTransform.Find("DoMove/Di/Di").GetComponent<Image>();
			// Together with the lines at 305 to 313, this resolves the identical WuXingHd/HD and
			// CareerHd/HD paths again and again. Each repeat returns the same Image as the first
			// lookup.
			WuXingHdHDI = mTransform.Find("DoMove/BotContainer/Select_Grp/WuXingHd/HD").GetComponent<Image>();
			BotGrpDiI = mTransform.Find("DoMove/BotContainer/BotGrp/Di").GetComponent<Image>();
			CareerHdHDI = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd/HD").GetComponent<Image>();
			Skill_Item4SkillIconI = mTransform.Find("DoMove/SkillContainer/Skill_Item4/SkillIcon").GetComponent<Image>();
			Skill_Item4SkillLvGrpI = mTransform.Find("DoMove/SkillContainer/Skill_Item4/SkillLvGrp").GetComponent<Image>();
			Skill_Item3SkillLvGrpI = mTransform.Find("DoMove/SkillContainer/Skill_Item3/SkillLvGrp").GetComponent<Image>();
			// These repeats add no new element. Editing one of the two paths here means editing
			// every copy of it, or the fields will start pointing at different nodes.
			WuXingHdHDI1 = mTransform.Find("DoMove/BotContainer/Select_Grp/WuXingHd/HD").GetComponent<Image>();
			CareerHdHDI1 = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd/HD").GetComponent<Image>();
			WuXingHdHDI2 = mTransform.Find("DoMove/BotContainer/Select_Grp/WuXingHd/HD").GetComponent<Image>();
			CareerHdHDI2 = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd/HD").GetComponent<Image>();
			CareerHdHDI3 = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd/HD").GetComponent<Image>();
			WuXingHdHDI3 = mTransform.Find("DoMove/BotContainer/Select_Grp/WuXingHd/HD").GetComponent<Image>();
			WuXingHdHDI4 = mTransform.Find("DoMove/BotContainer/Select_Grp/WuXingHd/HD").GetComponent<Image>();
			CareerHdHDI4 = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd/HD").GetComponent<Image>();
			CareerHdHDI5 = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd/HD").GetComponent<Image>();
			// Text lookups fail in the same way as Image lookups. A missing path throws here, and
			// a missing Text component leaves the field null.
			starUpQuickTxt = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarUpQuick_Btn/StarUpQuickTxt").GetComponent<Text>();
			fightTxt = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrTitle/Fight/FightTxt").GetComponent<Text>();
			starNeed_Txt = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarValueGrp/StarNeed_Txt").GetComponent<Text>();
			// star_txt and level_txt sit one level deeper, under star_bg_img and level_bg_img, not
			// directly under WeaponSpiritItem.
			star_txt = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/star_bg_img/star_txt").GetComponent<Text>();
			starUpTxt = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarUp_Btn/StarUpTxt").GetComponent<Text>();
			growthTxt = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrTitle/Growth/GrowthTxt").GetComponent<Text>();
			star_Tm = mTransform.Find("DoMove/RightContainer/StarBg_Ima/Star_Tm").GetComponent<Text>();
			level_txt = mTransform.Find("DoMove/LeftContainer/WeaponSpiritItem/level_bg_img/level_txt").GetComponent<Text>();
			skillLv_txt = mTransform.Find("DoMove/SkillContainer/Skill_Item1/SkillLvGrp/SkillLv_txt").GetComponent<Text>();
			extraName = mTransform.Find("DoMove/GodName_tm/extraName").GetComponent<Text>();
			gold_Txt = mTransform.Find("DoMove/LeftContainer/Gold/Gold_Txt").GetComponent<Text>();
			// GodQua_Ima is fetched as a Text, so that node must carry a Text component for this
			// field to be non-null.
			godQua_Ima = mTransform.Find("DoMove/GodQua_Ima").GetComponent<Text>();
			// attrName, attrValue and addValue are all read from the single AttrItem node, which
			// is also cached as a GameObject in attrItem.
			attrName = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrItem/AttrName").GetComponent<Text>();
			attrValue = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrItem/AttrValue").GetComponent<Text>();
			addValue = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrItem/AddValue").GetComponent<Text>();
			godName_tm = mTransform.Find("DoMove/GodName_tm").GetComponent<Text>();
			SkillLvGrpSkillLv_txtT = mTransform.Find("DoMove/SkillContainer/Skill_Item2/SkillLvGrp/SkillLv_txt").GetComponent<Text>();
			StarMaxImgTxtT = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/StarMaxImg/txt").GetComponent<Text>();
			SkillLvGrpSkillLv_txtT1 = mTransform.Find("DoMove/SkillContainer/Skill_Item3/SkillLvGrp/SkillLv_txt").GetComponent<Text>();
			SkillLvGrpSkillLv_txtT2 = mTransform.Find("DoMove/SkillContainer/Skill_Item4/SkillLvGrp/SkillLv_txt").GetComponent<Text>();
			// These lines use .gameObject instead of GetComponent, so the only way they can fail
			// is a missing path, which throws.
			skillContainer = mTransform.Find("DoMove/SkillContainer").gameObject;
			rightContainer = mTransform.Find("DoMove/RightContainer").gameObject;
			model_Grp = mTransform.Find("DoMove/RightContainer/Model_Grp").gameObject;
			wuXingHd = mTransform.Find("DoMove/BotContainer/Select_Grp/WuXingHd").gameObject;
			modelParent = mTransform.Find("DoMove/RightContainer/Model_Grp/ModelParent").gameObject;
			leftContainer = mTransform.Find("DoMove/LeftContainer").gameObject;
			di = mTransform.Find("DoMove/Di").gameObject;
			careerHd = mTransform.Find("DoMove/BotContainer/Select_Grp/CareerHd").gameObject;
			attrTitle = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrTitle").gameObject;
			career_Grp = mTransform.Find("DoMove/BotContainer/Select_Grp/Career_Grp").gameObject;
			fightAttr = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/FightAttr").gameObject;
			wuxing_Grp = mTransform.Find("DoMove/BotContainer/Select_Grp/Wuxing_Grp").gameObject;
			select_Grp = mTransform.Find("DoMove/BotContainer/Select_Grp").gameObject;
			// Content is the deepest node on the role-list scroll path: FixBot, then Role_List,
			// then Viewport, then Content.
			content = mTransform.Find("DoMove/BotContainer/FixBot/Role_List/Viewport/Content").gameObject;
			growthAttr = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/GrowthAttr").gameObject;
			role_List = mTransform.Find("DoMove/BotContainer/FixBot/Role_List").gameObject;
			attrItem = mTransform.Find("DoMove/BotContainer/BotGrp/AttrInfo/AttrItem").gameObject;
			fixBot = mTransform.Find("DoMove/BotContainer/FixBot").gameObject;
			gold_Grp = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp/Gold_Grp").gameObject;
			starUp_Grp = mTransform.Find("DoMove/BotContainer/BotGrp/StarUp_Grp").gameObject;
			botContainer = mTransform.Find("DoMove/BotContainer").gameObject;
			// doMove is the DoMove root itself, the parent of nearly every other cached element.
			doMove = mTransform.Find("DoMove").gameObject;
			// The ToggleGroupEX lookups come last. If either node lacks that component, the field
			// stays null without an error here.
			raceBtnGroup = mTransform.Find("DoMove/BotContainer/Select_Grp/Career_Grp/RaceBtnGroup").GetComponent<ToggleGroupEX>();
			wuxingBtnGroup = mTransform.Find("DoMove/BotContainer/Select_Grp/Wuxing_Grp/WuxingBtnGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
