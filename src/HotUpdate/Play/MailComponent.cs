/*
 * Binds the mail screen's prefab hierarchy to typed fields, so other code can reach its buttons,
 * images, texts and containers directly. Each field is looked up once, in the constructor, by a
 * fixed child path below mTransform; component fields then call GetComponent on the node found.
 * MainArea holds the top bar, the mail list and the GongGao list. BotContainer holds the tab
 * toggles, the pop view with the Get All and Clear All buttons, and the back button. The paths
 * must match the prefab exactly: if a node is renamed or moved, Find returns null and the
 * constructor throws.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MailComponent : ComponentBase
    {
        /// <summary>
        /// These fields are public so callers can read them directly, and hidden from the Inspector
        /// because the constructor fills them, not Inspector assignment.
        /// </summary>
        [HideInInspector]
	    public S3Button clearAllBtn;

        [HideInInspector]
	    public S3Button getAllBtn;

        [HideInInspector]
	    public S3Button help_Btn;

        [HideInInspector]
	    public S3Button goBack_Btn;

        [HideInInspector]
	    public Image goBack_icon;

        /// <summary>
        /// hD is the image named HD under GetAllBtn. ToggleEX1HDI and ToggleEX2HDI further down are
        /// the images with the same name under each tab toggle.
        /// </summary>
        [HideInInspector]
	    public Image hD;

        [HideInInspector]
	    public Image bg_Ima;

        [HideInInspector]
	    public Image mailBackGround_Iam;

        [HideInInspector]
	    public Image bg_di_Ima;

        [HideInInspector]
	    public Image slider_Ima;

        [HideInInspector]
	    public Image line;

        [HideInInspector]
	    public Image top_Bg;

        [HideInInspector]
	    public Image bot_Bg;

        [HideInInspector]
	    public Image topline;

        [HideInInspector]
	    public Image viewport;

        [HideInInspector]
	    public Image popView;

        [HideInInspector]
	    public Image ToggleEX1HDI;

        [HideInInspector]
	    public Image ToggleEX2HDI;

        [HideInInspector]
	    public Image PopViewViewportI;

        [HideInInspector]
	    public Image GongGao_GrpViewportI;

        [HideInInspector]
	    public Text txt;

        [HideInInspector]
	    public Text group_Txt;

        [HideInInspector]
	    public Text mailBack_tex;

        [HideInInspector]
	    public Text GetAllBtnTxtT;

        [HideInInspector]
	    public Text ToggleEX2TxtT;

        [HideInInspector]
	    public Text ToggleEX1TxtT;

        /// <summary>
        /// The GameObject fields keep the node itself rather than a component on it, for code that
        /// works on the object as a whole.
        /// </summary>
        [HideInInspector]
	    public GameObject mailBox_Grp;

        [HideInInspector]
	    public GameObject topContainer;

        [HideInInspector]
	    public GameObject toggleEX2;

        [HideInInspector]
	    public GameObject mailBoxContainer;

        [HideInInspector]
	    public GameObject toggleEX1;

        [HideInInspector]
	    public GameObject mainArea;

        [HideInInspector]
	    public GameObject botContainer;

        [HideInInspector]
	    public GameObject viewContent;

        [HideInInspector]
	    public GameObject tab;

        [HideInInspector]
	    public GameObject gongGaoContainer;

        [HideInInspector]
	    public GameObject gongGao_Grp;

        [HideInInspector]
	    public GameObject content;

        [HideInInspector]
	    public GameObject ViewportViewContent;

        /// <summary>
        /// ToggleGroupEX sits on the parent of the two toggles, which are also held separately as
        /// toggleEX1 and toggleEX2.
        /// </summary>
        [HideInInspector]
	    public ToggleGroupEX labelBtn_ToggleGroup;

        /// <summary>
        /// Runs every lookup eagerly, so all fields are set once construction ends. If a path
        /// exists but its node lacks the requested component, that field is left null without an
        /// exception, unlike a missing path.
        /// </summary>
        public MailComponent(Transform transform) : base(transform)
        {
			clearAllBtn = mTransform.Find("BotContainer/PopView/Viewport/Content/ClearAllBtn").GetComponent <S3Button>();
			getAllBtn = mTransform.Find("BotContainer/PopView/Viewport/Content/GetAllBtn").GetComponent <S3Button>();
			help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent <S3Button>();
			goBack_Btn = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent <S3Button>();
			goBack_icon = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent <Image>();
			hD = mTransform.Find("BotContainer/PopView/Viewport/Content/GetAllBtn/HD").GetComponent <Image>();
			bg_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent <Image>();
			mailBackGround_Iam = mTransform.Find("MainArea/MailBoxContainer/MailBackGround_Iam").GetComponent <Image>();
			bg_di_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_di_Ima").GetComponent <Image>();
			slider_Ima = mTransform.Find("BotContainer/Tab/Slider_Ima").GetComponent <Image>();
			line = mTransform.Find("MainArea/TopContainer/Line").GetComponent <Image>();
			top_Bg = mTransform.Find("MainArea/TopContainer/Top_Bg").GetComponent <Image>();
			bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent <Image>();
			topline = mTransform.Find("MainArea/topline").GetComponent <Image>();
			viewport = mTransform.Find("MainArea/MailBoxContainer/MailBox_Grp/Viewport").GetComponent <Image>();
			popView = mTransform.Find("BotContainer/PopView").GetComponent <Image>();
			ToggleEX1HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX1/HD").GetComponent <Image>();
			ToggleEX2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX2/HD").GetComponent <Image>();
			PopViewViewportI = mTransform.Find("BotContainer/PopView/Viewport").GetComponent <Image>();
			GongGao_GrpViewportI = mTransform.Find("MainArea/GongGaoContainer/GongGao_Grp/Viewport").GetComponent <Image>();
			txt = mTransform.Find("BotContainer/PopView/Viewport/Content/ClearAllBtn/Txt").GetComponent <Text>();
			group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent <Text>();
			mailBack_tex = mTransform.Find("MainArea/MailBoxContainer/MailBackGround_Iam/MailBack_tex").GetComponent <Text>();
			GetAllBtnTxtT = mTransform.Find("BotContainer/PopView/Viewport/Content/GetAllBtn/Txt").GetComponent <Text>();
			ToggleEX2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX2/Txt").GetComponent <Text>();
			ToggleEX1TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX1/Txt").GetComponent <Text>();
			mailBox_Grp = mTransform.Find("MainArea/MailBoxContainer/MailBox_Grp").gameObject;
			topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
			toggleEX2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX2").gameObject;
			mailBoxContainer = mTransform.Find("MainArea/MailBoxContainer").gameObject;
			toggleEX1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX1").gameObject;
			mainArea = mTransform.Find("MainArea").gameObject;
			botContainer = mTransform.Find("BotContainer").gameObject;
			// Two nodes share the name ViewContent. This one is under the mail list's viewport;
			// ViewportViewContent below is under the GongGao list's viewport.
			viewContent = mTransform.Find("MainArea/MailBoxContainer/MailBox_Grp/Viewport/ViewContent").gameObject;
			tab = mTransform.Find("BotContainer/Tab").gameObject;
			gongGaoContainer = mTransform.Find("MainArea/GongGaoContainer").gameObject;
			gongGao_Grp = mTransform.Find("MainArea/GongGaoContainer/GongGao_Grp").gameObject;
			content = mTransform.Find("BotContainer/PopView/Viewport/Content").gameObject;
			ViewportViewContent = mTransform.Find("MainArea/GongGaoContainer/GongGao_Grp/Viewport/ViewContent").gameObject;
			// Uses GetComponent with the type argument written without a space, but it works
			// exactly like the lookups above.
			labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
