/*
 * Binds the seven-day screen's prefab hierarchy to typed fields: the constructor walks fixed child
 * paths under mTransform once and caches each button, image, text, game object and toggle group,
 * so other code can use them without repeating lookups. The hierarchy has two halves. MainArea
 * holds the top reward header, with its score number, timer, progress image and reward group, and
 * the scrolling task list. BotArea holds the back button and the tab strip with its slider and
 * toggle group. Nothing is looked up again after construction, so the fields stay bound to the
 * objects that existed when the component was built.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using HotUpdate.UIExtern;
using SuperScrollView;
using TMPro;


namespace HotUpdate.Play
{
    /// <summary>
    /// Holds only cached references and has no behaviour beyond its constructor, so callers fill,
    /// show and hide these widgets themselves.
    /// </summary>
    public class SevenDayComponent : ComponentBase
    {

        /// <summary>
        /// Public so owning UI code can assign click handlers, sprites and text directly;
        /// HideInInspector keeps them out of Unity's Inspector listing.
        /// </summary>
        [HideInInspector] public S3Button goBack_Btn;
        [HideInInspector] public Image mainArea;
        [HideInInspector] public Image bot_Bg;
        [HideInInspector] public Image slider_Ima;
        [HideInInspector] public Image bg_Di_Ima;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image timeGroup;
        [HideInInspector] public Image goBack_icon;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image topBg;
        [HideInInspector] public Image taskTitle;
        [HideInInspector] public Image image;
        [HideInInspector] public Image topNumBg;
        [HideInInspector] public Image topContent;
        [HideInInspector] public Image progress;
        [HideInInspector] public Image TimeGroupImageI;
        [HideInInspector] public Image RewardItemHDI;
        [HideInInspector] public Image BotAreaBgI;
        [HideInInspector] public Image TaskTitleImageI;
        [HideInInspector] public Image RewardItemHDI1;
        [HideInInspector] public Image RewardItemHDI2;
        [HideInInspector] public Image RewardItemHDI3;
        [HideInInspector] public Image RewardItemHDI4;
        [HideInInspector] public Image RewardItemHDI5;
        [HideInInspector] public Text topNum_Txt;
        [HideInInspector] public Text topTitle_Txt;
        [HideInInspector] public Text time_Txt;
        [HideInInspector] public Text taskTitle_Txt;
        [HideInInspector] public Text MainAreaTopTitle_TxtT;
        [HideInInspector] public GameObject bubbldGroup;
        [HideInInspector] public GameObject taskList;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject botArea;
        [HideInInspector] public GameObject tab;
        [HideInInspector] public GameObject rewardGroup;
        [HideInInspector] public GameObject slider;
        [HideInInspector] public ToggleGroupEX labelBtn_ToggleGroup;

        /// <summary>
        /// Every lookup is a path relative to mTransform. Transform.Find returns null when any
        /// segment is missing, so a renamed or moved node makes the chained GetComponent or
        /// gameObject access throw and aborts the whole constructor.
        /// </summary>
        public SevenDayComponent(Transform transform) : base(transform)
        {
            // If the node exists but lacks the requested component, GetComponent yields null
            // instead of throwing, so construction still succeeds and the problem only shows when
            // that field is first used.
            goBack_Btn = mTransform.Find("BotArea/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
            mainArea = mTransform.Find("MainArea").GetComponent<Image>();
            bot_Bg = mTransform.Find("BotArea/Bot_Bg").GetComponent<Image>();
            slider_Ima = mTransform.Find("BotArea/Tab/Slider/Slider_Ima").GetComponent<Image>();
            bg_Di_Ima = mTransform.Find("BotArea/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
            bg_Ima = mTransform.Find("BotArea/Tab/Bg_Ima").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/TaskList/Viewport").GetComponent<Image>();
            hD = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            timeGroup = mTransform.Find("MainArea/TopContent/TimeGroup").GetComponent<Image>();
            goBack_icon = mTransform.Find("BotArea/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent<Image>();
            bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            topBg = mTransform.Find("MainArea/TopBg").GetComponent<Image>();
            taskTitle = mTransform.Find("MainArea/TaskTitle").GetComponent<Image>();
            image = mTransform.Find("MainArea/TaskTitle/Image").GetComponent<Image>();
            topNumBg = mTransform.Find("MainArea/TopContent/TopNumBg").GetComponent<Image>();
            topContent = mTransform.Find("MainArea/TopContent").GetComponent<Image>();
            progress = mTransform.Find("MainArea/TopContent/Progress").GetComponent<Image>();
            TimeGroupImageI = mTransform.Find("MainArea/TopContent/TimeGroup/Image").GetComponent<Image>();
            RewardItemHDI = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            BotAreaBgI = mTransform.Find("BotArea/Bg").GetComponent<Image>();
            TaskTitleImageI = mTransform.Find("MainArea/TaskTitle/Image").GetComponent<Image>();
            RewardItemHDI1 = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            RewardItemHDI2 = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            RewardItemHDI3 = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            RewardItemHDI4 = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            RewardItemHDI5 = mTransform.Find("MainArea/TopContent/RewardGroup/RewardItem/HD").GetComponent<Image>();
            topNum_Txt = mTransform.Find("MainArea/TopContent/TopNum_Txt").GetComponent<Text>();
            topTitle_Txt = mTransform.Find("MainArea/TopContent/TopTitle_Txt").GetComponent<Text>();
            time_Txt = mTransform.Find("MainArea/TopContent/TimeGroup/Image/Time_Txt").GetComponent<Text>();
            taskTitle_Txt = mTransform.Find("MainArea/TaskTitle_Txt").GetComponent<Text>();
            MainAreaTopTitle_TxtT = mTransform.Find("MainArea/TopTitle_Txt").GetComponent<Text>();
            // These nodes are kept as GameObjects rather than components, so callers can toggle
            // them with SetActive or parent items under them without naming a component type.
            bubbldGroup = mTransform.Find("MainArea/TopContent/BubbldGroup").gameObject;
            taskList = mTransform.Find("MainArea/TaskList").gameObject;
            content = mTransform.Find("MainArea/TaskList/Viewport/Content").gameObject;
            botArea = mTransform.Find("BotArea").gameObject;
            tab = mTransform.Find("BotArea/Tab").gameObject;
            rewardGroup = mTransform.Find("MainArea/TopContent/RewardGroup").gameObject;
            slider = mTransform.Find("BotArea/Tab/Slider").gameObject;
            // The tab strip's toggle group is resolved last; its sibling Slider and the Bg_Ima
            // background are cached above as separate images.
            labelBtn_ToggleGroup = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
