/*
 * Binds the team shop panel's UI nodes to typed fields, so other code can reach them without
 * walking the hierarchy again. The constructor hands the root Transform to ComponentBase, then
 * resolves each slash-separated path under the inherited mTransform. For each path it keeps either
 * a component (S3Button, Image or Text) or the bare GameObject. Every path starts at MainArea, so
 * the panel prefab must keep that hierarchy, and the fields are filled only here.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamShopComponent: ComponentBase
    {
        /// <summary>
        /// Every field below is hidden from the Inspector, so none is wired by hand in the editor;
        /// each gets its value from the matching Find in the constructor.
        /// </summary>
        [HideInInspector]
        public S3Button currency;
        [HideInInspector]
        public S3Button help_Btn;
        [HideInInspector]
        public S3Button quiBtn;
        [HideInInspector]
        public Image bot_Bg;
        [HideInInspector]
        public Image botContainer;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image topBg;
        [HideInInspector]
        public Image currencyIcon;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image title;
        [HideInInspector]
        public Image content;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public Text currencyNum;
        [HideInInspector]
        public Text group_Txt;
        [HideInInspector]
        public GameObject group;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject scrollView;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject empty;
        [HideInInspector]
        public GameObject mainArea;
        /// <summary>
        /// ContentEmpty is looked up with the same path as empty, so both fields hold the same
        /// GameObject, and a change made through one shows through the other.
        /// </summary>
        [HideInInspector]
        public GameObject ContentEmpty;
        
        /// <summary>
        /// Runs the lookups in a fixed order. If a path is missing, Find returns null and the
        /// GetComponent or gameObject access on it throws, so construction stops and every field
        /// after that point stays unset. A node that exists but lacks the requested component
        /// instead leaves just that field comparing equal to null.
        /// </summary>
        public TeamShopComponent(Transform transform)
        : base(transform)
        {
            currency = mTransform.Find(@"MainArea/Container/Currency").GetComponent<S3Button>();
            help_Btn = mTransform.Find(@"MainArea/TopContainer/TopBg/Help_Btn").GetComponent<S3Button>();
            quiBtn = mTransform.Find(@"MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            bot_Bg = mTransform.Find(@"MainArea/BotContainer/Bot_Bg").GetComponent<Image>();
            botContainer = mTransform.Find(@"MainArea/BotContainer").GetComponent<Image>();
            line = mTransform.Find(@"MainArea/TopContainer/TopBg/Line").GetComponent<Image>();
            topBg = mTransform.Find(@"MainArea/TopContainer/TopBg").GetComponent<Image>();
            currencyIcon = mTransform.Find(@"MainArea/Container/Currency/CurrencyIcon").GetComponent<Image>();
            icon = mTransform.Find(@"MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            title = mTransform.Find(@"MainArea/Container/ScrollView/Viewport/Content/Title").GetComponent<Image>();
            content = mTransform.Find(@"MainArea/Container/ScrollView/Viewport/Content").GetComponent<Image>();
            bg = mTransform.Find(@"MainArea/Bg").GetComponent<Image>();
            titleTxt = mTransform.Find(@"MainArea/Container/ScrollView/Viewport/Content/Title/TitleTxt").GetComponent<Text>();
            currencyNum = mTransform.Find(@"MainArea/Container/Currency/CurrencyNum").GetComponent<Text>();
            group_Txt = mTransform.Find(@"MainArea/TopContainer/TopBg/Group_Txt").GetComponent<Text>();
              // The GameObject fields hold the node itself instead of a component, so any
              // component or child of it can be reached later without another path lookup.
              group = mTransform.Find(@"MainArea/Container/ScrollView/Viewport/Content/Group").gameObject;
              topContainer = mTransform.Find(@"MainArea/TopContainer").gameObject;
              viewport = mTransform.Find(@"MainArea/Container/ScrollView/Viewport").gameObject;
              scrollView = mTransform.Find(@"MainArea/Container/ScrollView").gameObject;
              container = mTransform.Find(@"MainArea/Container").gameObject;
              empty = mTransform.Find(@"MainArea/Container/ScrollView/Viewport/Content/Empty").gameObject;
              mainArea = mTransform.Find(@"MainArea").gameObject;
              ContentEmpty = mTransform.Find(@"MainArea/Container/ScrollView/Viewport/Content/Empty").gameObject;
        }
    }
    }
