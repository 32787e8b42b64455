using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HireComponent: ComponentBase
    {
        /// <summary>
        /// Each field comment starts its path with Hire, but the constructor leaves out that
        /// leading segment because Transform.Find resolves paths below the transform passed in, so
        /// that transform must be the Hire node itself.
        /// </summary>
        [HideInInspector] //Hire/MainArea/Map/Clouds
        public GameObject clouds;
        [HideInInspector] //Hire/MainArea/TopContainer
        public GameObject topContainer;
        [HideInInspector] //Hire/MainArea/Map/Areas
        public GameObject areas;
        [HideInInspector] //Hire/MainArea/Map
        public GameObject map;
        /// <summary>
        /// Held as ToggleGroupEX rather than Image, so the Buildings node must carry that component
        /// for its lookup at the end of the constructor to yield a value instead of null.
        /// </summary>
        [HideInInspector] //Hire/MainArea/Map/Buildings
        public HotUpdate.UIExtern.ToggleGroupEX buildings;
        [HideInInspector] //Hire/MainArea/Slider/ReduceBtn
        public HotUpdate.UIExtern.S3Button reduceBtn;
        [HideInInspector] //Hire/MainArea/BotContainer/GetAllBtn
        public HotUpdate.UIExtern.S3Button getAllBtn;
        [HideInInspector] //Hire/MainArea/BotContainer/QuitBtn
        public HotUpdate.UIExtern.S3Button quitBtn;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureGetBtn
        public HotUpdate.UIExtern.S3Button treasureGetBtn;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureExpBar/TreasureInfoBtn
        public HotUpdate.UIExtern.S3Button treasureInfoBtn;
        [HideInInspector] //Hire/MainArea/Slider/AddBtn
        public HotUpdate.UIExtern.S3Button addBtn;
        /// <summary>
        /// The Slider node and its Handle are both fetched as Images; this class reads no slider
        /// value from them and only exposes them alongside the AddBtn and ReduceBtn buttons that
        /// share the Slider parent.
        /// </summary>
        [HideInInspector] //Hire/MainArea/Slider/Handle
        public Image handle;
        [HideInInspector] //Hire/MainArea/Slider
        public Image slider;
        [HideInInspector] //Hire/MainArea/BotContainer/GetAllBtn/GetAllHD
        public Image getAllHD;
        [HideInInspector] //Hire/MainArea/BotContainer
        public Image botContainer;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureGetBtn/TreasureGetHD
        public Image treasureGetHD;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureExpBar/TreasureIcon
        public Image treasureIcon;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureExpBar/TreasureBarIma
        public Image treasureBarIma;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureExpBar
        public Image treasureExpBar;
        [HideInInspector] //Hire/MainArea/TopContainer/ExpBar/FlagIcon
        public Image flagIcon;
        [HideInInspector] //Hire/MainArea
        public Image mainArea;
        [HideInInspector] //Hire/MainArea/TopContainer/ExpBar
        public Image expBar;
        /// <summary>
        /// Area1 to Area6 are separate fields declared out of numeric order; each is tied to its
        /// child only by the path string in the constructor, not by where it is declared.
        /// </summary>
        [HideInInspector] //Hire/MainArea/Map/Areas/Area1
        public Image area1;
        [HideInInspector] //Hire/MainArea/Map/Clouds/Cloud2
        public Image cloud2;
        [HideInInspector] //Hire/MainArea/Map/Clouds/Cloud1
        public Image cloud1;
        [HideInInspector] //Hire/MainArea/Map/Areas/Area2
        public Image area2;
        [HideInInspector] //Hire/MainArea/Map/Areas/Area3
        public Image area3;
        [HideInInspector] //Hire/MainArea/Map/Areas/Area6
        public Image area6;
        [HideInInspector] //Hire/MainArea/Map/Areas/Area5
        public Image area5;
        [HideInInspector] //Hire/MainArea/TopContainer/ExpBar/ExpBarIma
        public Image expBarIma;
        [HideInInspector] //Hire/MainArea/Map/Areas/Area4
        public Image area4;
        [HideInInspector] //Hire/MainArea/BotContainer/GetAllBtn/GetAllTxt
        public Text getAllTxt;
        /// <summary>
        /// count is the Text nested in GetAllHD, which is itself a child of GetAllBtn, so it sits
        /// two levels below the button.
        /// </summary>
        [HideInInspector] //Hire/MainArea/BotContainer/GetAllBtn/GetAllHD/Count
        public Text count;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureGetBtn/TreasureGetTxt
        public Text treasureGetTxt;
        [HideInInspector] //Hire/MainArea/TopContainer/ExpBar/ExpBarTxt
        public Text expBarTxt;
        [HideInInspector] //Hire/MainArea/TopContainer/TreasureExpBar/TreasureBarTxt
        public Text treasureBarTxt;
        [HideInInspector] //Hire/MainArea/TopContainer/ExpBar/LevelTxt
        public Text levelTxt;

        /// <summary>
        /// Each line is an independent Find from mTransform, so their order can change freely; if a
        /// path is missing, Find returns null and the chained GetComponent or gameObject access
        /// throws, leaving every field after it unassigned. A node that exists but lacks the
        /// requested component yields null here instead and fails only when the field is later
        /// used.
        /// </summary>
        public HireComponent(Transform transform): base(transform)
        {
			reduceBtn = mTransform.Find("MainArea/Slider/ReduceBtn").GetComponent<S3Button>();
			getAllBtn = mTransform.Find("MainArea/BotContainer/GetAllBtn").GetComponent<S3Button>();
			quitBtn = mTransform.Find("MainArea/BotContainer/QuitBtn").GetComponent<S3Button>();
			treasureGetBtn = mTransform.Find("MainArea/TopContainer/TreasureGetBtn").GetComponent<S3Button>();
			treasureInfoBtn = mTransform.Find("MainArea/TopContainer/TreasureExpBar/TreasureInfoBtn").GetComponent<S3Button>();
			addBtn = mTransform.Find("MainArea/Slider/AddBtn").GetComponent<S3Button>();
			handle = mTransform.Find("MainArea/Slider/Handle").GetComponent<Image>();
			slider = mTransform.Find("MainArea/Slider").GetComponent<Image>();
			getAllHD = mTransform.Find("MainArea/BotContainer/GetAllBtn/GetAllHD").GetComponent<Image>();
			botContainer = mTransform.Find("MainArea/BotContainer").GetComponent<Image>();
			treasureGetHD = mTransform.Find("MainArea/TopContainer/TreasureGetBtn/TreasureGetHD").GetComponent<Image>();
			treasureIcon = mTransform.Find("MainArea/TopContainer/TreasureExpBar/TreasureIcon").GetComponent<Image>();
			treasureBarIma = mTransform.Find("MainArea/TopContainer/TreasureExpBar/TreasureBarIma").GetComponent<Image>();
			treasureExpBar = mTransform.Find("MainArea/TopContainer/TreasureExpBar").GetComponent<Image>();
			flagIcon = mTransform.Find("MainArea/TopContainer/ExpBar/FlagIcon").GetComponent<Image>();
			mainArea = mTransform.Find("MainArea").GetComponent<Image>();
			expBar = mTransform.Find("MainArea/TopContainer/ExpBar").GetComponent<Image>();
			area1 = mTransform.Find("MainArea/Map/Areas/Area1").GetComponent<Image>();
			cloud2 = mTransform.Find("MainArea/Map/Clouds/Cloud2").GetComponent<Image>();
			cloud1 = mTransform.Find("MainArea/Map/Clouds/Cloud1").GetComponent<Image>();
			area2 = mTransform.Find("MainArea/Map/Areas/Area2").GetComponent<Image>();
			area3 = mTransform.Find("MainArea/Map/Areas/Area3").GetComponent<Image>();
			area6 = mTransform.Find("MainArea/Map/Areas/Area6").GetComponent<Image>();
			area5 = mTransform.Find("MainArea/Map/Areas/Area5").GetComponent<Image>();
			expBarIma = mTransform.Find("MainArea/TopContainer/ExpBar/ExpBarIma").GetComponent<Image>();
			area4 = mTransform.Find("MainArea/Map/Areas/Area4").GetComponent<Image>();
			getAllTxt = mTransform.Find("MainArea/BotContainer/GetAllBtn/GetAllTxt").GetComponent<Text>();
			count = mTransform.Find("MainArea/BotContainer/GetAllBtn/GetAllHD/Count").GetComponent<Text>();
			treasureGetTxt = mTransform.Find("MainArea/TopContainer/TreasureGetBtn/TreasureGetTxt").GetComponent<Text>();
			expBarTxt = mTransform.Find("MainArea/TopContainer/ExpBar/ExpBarTxt").GetComponent<Text>();
			treasureBarTxt = mTransform.Find("MainArea/TopContainer/TreasureExpBar/TreasureBarTxt").GetComponent<Text>();
			levelTxt = mTransform.Find("MainArea/TopContainer/ExpBar/LevelTxt").GetComponent<Text>();
			// These four take the GameObject itself rather than a component, so Clouds,
			// TopContainer, Areas and Map need only exist under the root for their lookups to
			// succeed.
			clouds = mTransform.Find("MainArea/Map/Clouds").gameObject;
			topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
			areas = mTransform.Find("MainArea/Map/Areas").gameObject;
			map = mTransform.Find("MainArea/Map").gameObject;
			buildings = mTransform.Find("MainArea/Map/Buildings").GetComponent<ToggleGroupEX>();
            
		}
    }
}
