/*
 * Looks up a fixed set of widgets under mTransform and stores them in public fields. The
 * constructor is the only code: each statement follows a slash-separated path from mTransform and
 * stores that node's S3Button, Image, Text or ToggleGroupEX, or its GameObject. Every lookup
 * starts again from mTransform, so the statements do not depend on one another and can be
 * reordered. They do depend on the hierarchy: every path must exist exactly as spelled, including
 * names such as PrizeContaiber and GuilyDailyGroup, or construction stops with an exception.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play{
    /// <summary>
    /// Holds references only and adds no behavior. Each field is assigned once in the constructor,
    /// and nothing in this class assigns it again.
    /// </summary>
    public class GuildDailyMainComponent:ComponentBase
    {
        /// <summary>
        /// Every field carries [HideInInspector], which keeps it out of Unity's Inspector listing.
        /// Values come from the constructor's path lookups, not from the editor.
        /// </summary>
        [HideInInspector]
        public S3Button quiBtn;
        [HideInInspector]
        public S3Button moneyIcon;
        [HideInInspector]
        public S3Button signInBtn;
        [HideInInspector]
        public S3Button donateBtn;
        [HideInInspector]
        public S3Button help_Btn;
        /// <summary>
        /// Transform.Find takes the first child matching each path segment. If PrizeGroup holds
        /// several children named PrizeItem, only the first one found is bound here.
        /// </summary>
        [HideInInspector]
        public S3Button prizeItem;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image tips;
        [HideInInspector]
        public Image prizeContaiber;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image imaBg;
        /// <summary>
        /// Two nodes are named Line. This one sits under MainArea/Container/TopContainer, and
        /// TopBgLineI sits under MainArea/TopContainer/TopBg. Only the full path tells them apart.
        /// </summary>
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image lightBar;
        [HideInInspector]
        public Image expProgressBar;
        [HideInInspector]
        public Image costIcon;
        [HideInInspector]
        public Image prizeIcon;
        [HideInInspector]
        public Image bg_Ima;
        [HideInInspector]
        public Image totem;
        [HideInInspector]
        public Image logo;
        [HideInInspector]
        public Image bg_di_Ima;
        [HideInInspector]
        public Image topBg;
        [HideInInspector]
        public Image ima;
        [HideInInspector]
        public Image bgIma;
        [HideInInspector]
        public Image botIma;
        [HideInInspector]
        public Image slider_Ima;
        [HideInInspector]
        public Image bot_Bg;
        [HideInInspector]
        public Image bg;
        /// <summary>
        /// Fields ending in I (and in T, for the two toggle texts) point at children named Ima or
        /// Txt. The rest of the field name repeats the parent, which separates the many children
        /// that share those names.
        /// </summary>
        [HideInInspector]
        public Image MaskImaI;
        [HideInInspector]
        public Image TopBgLineI;
        [HideInInspector]
        public Image AddValueImaI;
        [HideInInspector]
        public Image SignInCountImaI;
        [HideInInspector]
        public Image DonateToggleImaI;
        [HideInInspector]
        public Image DonateCountImaI;
        [HideInInspector]
        public Image ExpImaI;
        [HideInInspector]
        public Text prizeNum;
        [HideInInspector]
        public Text donatedBtnTxt;
        [HideInInspector]
        public Text signInBtnTxt;
        [HideInInspector]
        public Text group_Txt;
        [HideInInspector]
        public Text costTxt;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text donateBtnTxt;
        [HideInInspector]
        public Text tipsTxt;
        [HideInInspector]
        public Text signInTxt;
        [HideInInspector]
        public Text signInCountTxt;
        [HideInInspector]
        public Text donateTxt;
        [HideInInspector]
        public Text donateCountTxt;
        [HideInInspector]
        public Text lvTxt;
        [HideInInspector]
        public Text valueTxt;
        [HideInInspector]
        public Text addValueTxt;
        [HideInInspector]
        public Text expBarTxr;
        [HideInInspector]
        public Text expTxt;
        [HideInInspector]
        public Text nameTxt;
        [HideInInspector]
        public Text ToggleEX1TxtT;
        [HideInInspector]
        public Text ToggleEX2TxtT;
        [HideInInspector]
        public GameObject toggleEX1;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject toggleEX2;
        [HideInInspector]
        public GameObject info;
        [HideInInspector]
        public GameObject level;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject bot;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject signInCount;
        [HideInInspector]
        public GameObject prizeGroup;
        [HideInInspector]
        public GameObject donateCount;
        [HideInInspector]
        public GameObject addValue;
        [HideInInspector]
        public GameObject exp;
        [HideInInspector]
        public GameObject guilyDailyGroup;
        [HideInInspector]
        public GameObject donateToggle;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject botContainer;
        [HideInInspector]
        public GameObject mainArea;
        [HideInInspector]
        public GameObject MainAreaTopContainer;
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        [HideInInspector]
        public ToggleGroupEX donateToggleGroup;
        public GuildDailyMainComponent(Transform transform) : base(transform)
        {
            // mTransform comes from ComponentBase and is usable here because the base constructor
            // runs before this body. If any path segment is missing, Find returns null, and
            // calling GetComponent or gameObject on that null throws NullReferenceException. When
            // that happens, construction ends and the later fields are never assigned.
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            // Here moneyIcon is bound as an S3Button, not an Image, so the node at this path must
            // carry an S3Button component.
            moneyIcon = mTransform.Find("MainArea/Container/TopContainer/Info/Exp/MoneyIcon").GetComponent<S3Button>();
            signInBtn = mTransform.Find("MainArea/Container/PrizeContaiber/SignInBtn").GetComponent<S3Button>();
            donateBtn = mTransform.Find("MainArea/Container/PrizeContaiber/DonateBtn").GetComponent<S3Button>();
            help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<S3Button>();
            prizeItem = mTransform.Find("MainArea/Container/PrizeContaiber/PrizeGroup/PrizeItem").GetComponent<S3Button>();
            // GetComponent returns null rather than throwing when a node exists but lacks the
            // requested component. A wrong component type on the prefab therefore shows up later
            // as a null field, not here.
            icon = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            tips = mTransform.Find("MainArea/Container/PrizeContaiber/Tips").GetComponent<Image>();
            prizeContaiber = mTransform.Find("MainArea/Container/PrizeContaiber").GetComponent<Image>();
            mask = mTransform.Find("MainArea/Container/PrizeContaiber/PrizeGroup/PrizeItem/Mask").GetComponent<Image>();
            imaBg = mTransform.Find("MainArea/Container/PrizeContaiber/DonateToggleGroup/DonateToggle/ImaBg").GetComponent<Image>();
            line = mTransform.Find("MainArea/Container/TopContainer/Line").GetComponent<Image>();
            lightBar = mTransform.Find("MainArea/Container/TopContainer/Info/Exp/ExpProgressBar/LightBar").GetComponent<Image>();
            expProgressBar = mTransform.Find("MainArea/Container/TopContainer/Info/Exp/ExpProgressBar").GetComponent<Image>();
            // CostIcon sits inside DonateBtnTxt, and CostTxt sits inside CostIcon. Deactivating
            // the DonateBtnTxt GameObject also hides the cost icon and its text, because Unity
            // deactivates children with their parent.
            costIcon = mTransform.Find("MainArea/Container/PrizeContaiber/DonateBtn/DonateBtnTxt/CostIcon").GetComponent<Image>();
            prizeIcon = mTransform.Find("MainArea/Container/PrizeContaiber/PrizeGroup/PrizeItem/PrizeIcon").GetComponent<Image>();
            bg_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Bg_Ima").GetComponent<Image>();
            totem = mTransform.Find("MainArea/Container/TopContainer/Totem").GetComponent<Image>();
            logo = mTransform.Find("MainArea/Container/TopContainer/Totem/Logo").GetComponent<Image>();
            bg_di_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Bg_Ima/Bg_di_Ima").GetComponent<Image>();
            topBg = mTransform.Find("MainArea/TopContainer/TopBg").GetComponent<Image>();
            ima = mTransform.Find("MainArea/Container/TopContainer/Info/Level/Ima").GetComponent<Image>();
            bgIma = mTransform.Find("MainArea/Container/Bg/BgIma").GetComponent<Image>();
            botIma = mTransform.Find("MainArea/BotContainer/BotIma").GetComponent<Image>();
            slider_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Slider_Ima").GetComponent<Image>();
            bot_Bg = mTransform.Find("MainArea/BotContainer/Bot_Bg").GetComponent<Image>();
            bg = mTransform.Find("MainArea/Container/Bg").GetComponent<Image>();
            MaskImaI = mTransform.Find("MainArea/Container/PrizeContaiber/PrizeGroup/PrizeItem/Mask/Ima").GetComponent<Image>();
            TopBgLineI = mTransform.Find("MainArea/TopContainer/TopBg/Line").GetComponent<Image>();
            AddValueImaI = mTransform.Find("MainArea/Container/TopContainer/Info/AddValue/Ima").GetComponent<Image>();
            SignInCountImaI = mTransform.Find("MainArea/Container/TopContainer/Info/SignInCount/Ima").GetComponent<Image>();
            DonateToggleImaI = mTransform.Find("MainArea/Container/PrizeContaiber/DonateToggleGroup/DonateToggle/Ima").GetComponent<Image>();
            DonateCountImaI = mTransform.Find("MainArea/Container/TopContainer/Info/DonateCount/Ima").GetComponent<Image>();
            ExpImaI = mTransform.Find("MainArea/Container/TopContainer/Info/Exp/Ima").GetComponent<Image>();
            prizeNum = mTransform.Find("MainArea/Container/PrizeContaiber/PrizeGroup/PrizeItem/PrizeNum").GetComponent<Text>();
            // DonatedBtnTxt and DonateBtnTxt are separate children of DonateBtn whose names differ
            // by one letter. This field and donateBtnTxt must not be swapped.
            donatedBtnTxt = mTransform.Find("MainArea/Container/PrizeContaiber/DonateBtn/DonatedBtnTxt").GetComponent<Text>();
            signInBtnTxt = mTransform.Find("MainArea/Container/PrizeContaiber/SignInBtn/SignInBtnTxt").GetComponent<Text>();
            group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<Text>();
            costTxt = mTransform.Find("MainArea/Container/PrizeContaiber/DonateBtn/DonateBtnTxt/CostIcon/CostTxt").GetComponent<Text>();
            txt = mTransform.Find("MainArea/Container/PrizeContaiber/DonateToggleGroup/DonateToggle/Txt").GetComponent<Text>();
            donateBtnTxt = mTransform.Find("MainArea/Container/PrizeContaiber/DonateBtn/DonateBtnTxt").GetComponent<Text>();
            tipsTxt = mTransform.Find("MainArea/Container/PrizeContaiber/Tips/TipsTxt").GetComponent<Text>();
            signInTxt = mTransform.Find("MainArea/Container/TopContainer/Info/SignInCount/SignInTxt").GetComponent<Text>();
            // Each count text is a child of its label text (SignInCountTxt under SignInTxt,
            // DonateCountTxt under DonateTxt). The same holds for ValueTxt under AddValueTxt and
            // LvTxt under NameTxt, so each path runs through the label.
            signInCountTxt = mTransform.Find("MainArea/Container/TopContainer/Info/SignInCount/SignInTxt/SignInCountTxt").GetComponent<Text>();
            donateTxt = mTransform.Find("MainArea/Container/TopContainer/Info/DonateCount/DonateTxt").GetComponent<Text>();
            donateCountTxt = mTransform.Find("MainArea/Container/TopContainer/Info/DonateCount/DonateTxt/DonateCountTxt").GetComponent<Text>();
            lvTxt = mTransform.Find("MainArea/Container/TopContainer/Info/Level/NameTxt/LvTxt").GetComponent<Text>();
            valueTxt = mTransform.Find("MainArea/Container/TopContainer/Info/AddValue/AddValueTxt/ValueTxt").GetComponent<Text>();
            addValueTxt = mTransform.Find("MainArea/Container/TopContainer/Info/AddValue/AddValueTxt").GetComponent<Text>();
            expBarTxr = mTransform.Find("MainArea/Container/TopContainer/Info/Exp/ExpProgressBar/ExpBarTxr").GetComponent<Text>();
            expTxt = mTransform.Find("MainArea/Container/TopContainer/Info/Exp/ExpTxt").GetComponent<Text>();
            nameTxt = mTransform.Find("MainArea/Container/TopContainer/Info/Level/NameTxt").GetComponent<Text>();
            ToggleEX1TxtT = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX1/Txt").GetComponent<Text>();
            ToggleEX2TxtT = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2/Txt").GetComponent<Text>();
            // From here on, fields store the node's GameObject, which is used for whole nodes such
            // as containers and toggles rather than for a single component.
            toggleEX1 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX1").gameObject;
            // Two nodes are named TopContainer. This field takes MainArea/Container/TopContainer,
            // while MainAreaTopContainer takes MainArea/TopContainer.
            topContainer = mTransform.Find("MainArea/Container/TopContainer").gameObject;
            toggleEX2 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2").gameObject;
            info = mTransform.Find("MainArea/Container/TopContainer/Info").gameObject;
            level = mTransform.Find("MainArea/Container/TopContainer/Info/Level").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
            tab = mTransform.Find("MainArea/BotContainer/Bot/Tab").gameObject;
            bot = mTransform.Find("MainArea/BotContainer/Bot").gameObject;
            // Content is reached through GuilyDailyGroup/Viewport, and viewport and
            // guilyDailyGroup bind the two levels above it separately.
            content = mTransform.Find("MainArea/Container/GuilyDailyGroup/Viewport/Content").gameObject;
            signInCount = mTransform.Find("MainArea/Container/TopContainer/Info/SignInCount").gameObject;
            prizeGroup = mTransform.Find("MainArea/Container/PrizeContaiber/PrizeGroup").gameObject;
            donateCount = mTransform.Find("MainArea/Container/TopContainer/Info/DonateCount").gameObject;
            addValue = mTransform.Find("MainArea/Container/TopContainer/Info/AddValue").gameObject;
            exp = mTransform.Find("MainArea/Container/TopContainer/Info/Exp").gameObject;
            guilyDailyGroup = mTransform.Find("MainArea/Container/GuilyDailyGroup").gameObject;
            donateToggle = mTransform.Find("MainArea/Container/PrizeContaiber/DonateToggleGroup/DonateToggle").gameObject;
            viewport = mTransform.Find("MainArea/Container/GuilyDailyGroup/Viewport").gameObject;
            botContainer = mTransform.Find("MainArea/BotContainer").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            MainAreaTopContainer = mTransform.Find("MainArea/TopContainer").gameObject;
            // Two ToggleGroupEX components are bound. LabelBtn_ToggleGroup is the parent of
            // toggleEX1 and toggleEX2, and DonateToggleGroup is the parent of donateToggle.
            labelBtn_ToggleGroup = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
            donateToggleGroup = mTransform.Find("MainArea/Container/PrizeContaiber/DonateToggleGroup").GetComponent<ToggleGroupEX>();
        }
        }
    }
