/*
 * Binds the team victory screen's controls to typed fields. The constructor passes the root
 * Transform to ComponentBase, then resolves each path through the inherited mTransform. mark sits
 * at the root and everything else is under Container, with the buttons and the auto toggle nested
 * in BotGtoup/Buttons. Fields are set only here, so a node that is renamed or moved in the prefab
 * surfaces as an exception at the failing Find.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamVictoryComponent: ComponentBase
    {
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public S3Button nextBtn;
        [HideInInspector]
        public S3Button quitBtn;
        /// <summary>
        /// toggle is an S3Button rather than a Unity Toggle, and toggleIma is its child image; both
        /// hang under the AutoTips label.
        /// </summary>
        [HideInInspector]
        public S3Button toggle;
        [HideInInspector]
        public Image toggleIma;
        [HideInInspector]
        public Image light;
        [HideInInspector]
        public Text stageTxt;
        [HideInInspector]
        public Text layerTxt;
        [HideInInspector]
        public Text maxTips;
        [HideInInspector]
        public Text flag_txt;
        [HideInInspector]
        public Text quitBtnTxt;
        [HideInInspector]
        public Text nextBtnTxt;
        [HideInInspector]
        public Text autoTips;
        [HideInInspector]
        public Text quitTxt;
        [HideInInspector]
        public GameObject playerGroup;
        [HideInInspector]
        public GameObject group;
        [HideInInspector]
        public GameObject effect;
        /// <summary>
        /// buttons is the parent of nextBtn, quitBtn and the AutoTips node, and botGtoup contains
        /// both buttons and maxTips, so deactivating either GameObject hides everything beneath it.
        /// </summary>
        [HideInInspector]
        public GameObject buttons;
        [HideInInspector]
        public GameObject botGtoup;
        
        public TeamVictoryComponent(Transform transform)
        : base(transform)
        {
            mark = mTransform.Find(@"Mark").GetComponent<S3Button>();
            nextBtn = mTransform.Find(@"Container/BotGtoup/Buttons/NextBtn").GetComponent<S3Button>();
            quitBtn = mTransform.Find(@"Container/BotGtoup/Buttons/QuitBtn").GetComponent<S3Button>();
            toggle = mTransform.Find(@"Container/BotGtoup/Buttons/AutoTips/Toggle").GetComponent<S3Button>();
            toggleIma = mTransform.Find(@"Container/BotGtoup/Buttons/AutoTips/Toggle/ToggleIma").GetComponent<Image>();
            light = mTransform.Find(@"Container/Light").GetComponent<Image>();
            stageTxt = mTransform.Find(@"Container/PlayerGroup/StageTxt").GetComponent<Text>();
            layerTxt = mTransform.Find(@"Container/PlayerGroup/LayerTxt").GetComponent<Text>();
            maxTips = mTransform.Find(@"Container/BotGtoup/MaxTips").GetComponent<Text>();
            // flag_txt lives under a Container child named Image that has no field of its own.
            flag_txt = mTransform.Find(@"Container/Image/flag_txt").GetComponent<Text>();
            quitBtnTxt = mTransform.Find(@"Container/BotGtoup/Buttons/QuitBtn/QuitBtnTxt").GetComponent<Text>();
            nextBtnTxt = mTransform.Find(@"Container/BotGtoup/Buttons/NextBtn/NextBtnTxt").GetComponent<Text>();
            autoTips = mTransform.Find(@"Container/BotGtoup/Buttons/AutoTips").GetComponent<Text>();
            quitTxt = mTransform.Find(@"Container/QuitTxt").GetComponent<Text>();
              playerGroup = mTransform.Find(@"Container/PlayerGroup").gameObject;
              group = mTransform.Find(@"Container/PlayerGroup/Group").gameObject;
              effect = mTransform.Find(@"Container/Effect").gameObject;
              buttons = mTransform.Find(@"Container/BotGtoup/Buttons").gameObject;
              botGtoup = mTransform.Find(@"Container/BotGtoup").gameObject;
        }
    }
    }
