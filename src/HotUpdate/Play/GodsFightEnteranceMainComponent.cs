/*
 * Binds the controls of a panel rooted at a MainArea node to typed public fields, so other code
 * can read and wire them without repeating path lookups. The constructor passes the transform to
 * ComponentBase. It then resolves each field once from mTransform by a fixed slash-separated path,
 * taking either a component (S3Button, Image, Text, ToggleGroupEX) or the bare GameObject. There
 * are no other members, and nothing here refreshes a field after construction. A renamed or moved
 * node in the hierarchy makes the matching lookup fail.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds no logic: every field is a cached reference into the hierarchy, and each field is null
    /// until the constructor has reached its assignment.
    /// </summary>
    public class GodsFightEnteranceMainComponent:ComponentBase
    {
        /// <summary>
        /// 规则按钮
        /// </summary>
        [HideInInspector]
        public S3Button help_btn;
        /// <summary>
        /// 退出按钮
        /// </summary>
        [HideInInspector]
        public S3Button quitBtn;
        /// <summary>
        /// 进入
        /// </summary>
        [HideInInspector]
        public S3Button goBtn;
        /// <summary>
        /// Image on the MainArea node itself; every other path in the constructor starts under this
        /// node, so deactivating it hides all of them.
        /// </summary>
        [HideInInspector]
        public Image mainArea;
        [HideInInspector]
        public Image slider_Ima;
        [HideInInspector]
        public Image botContainer;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image showcontent;
        [HideInInspector]
        public Text bigTitle;
        [HideInInspector]
        public Text time;
        /// <summary>
        /// Same Text as ToggleTxtT, because both resolve
        /// MainArea/BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Txt, so a write through either
        /// field shows through the other.
        /// </summary>
        [HideInInspector]
        public Text txt;
        /// <summary>
        /// 规则文本
        /// </summary>
        [HideInInspector]
        public Text helpTxt;
        [HideInInspector]
        public Text tip_Txt;
        /// <summary>
        /// 标题文本
        /// </summary>
        [HideInInspector]
        public Text title;
        [HideInInspector]
        public Text goTxt;
        [HideInInspector]
        public Text endCountDown;
        /// <summary>
        /// TimeTxt child of the CountDown node held in countDown; EndCountDownTimeTxtT is a child
        /// with the same name under EndCountDown, so the two differ only by their parent path.
        /// </summary>
        [HideInInspector]
        public Text timeTxt;
        /// <summary>
        /// 开始倒计时
        /// </summary>
        [HideInInspector]
        public Text countDown;
        [HideInInspector]
        public Text smallTitle;
        /// <summary>
        /// 结束倒计时文本
        /// </summary>
        [HideInInspector]
        public Text EndCountDownTimeTxtT;
        [HideInInspector]
        public Text ToggleTxtT;
        /// <summary>
        /// Content node under RankRewardView/Viewport, whose Image is held in viewport.
        /// </summary>
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject slider;
        [HideInInspector]
        public GameObject bg;
        /// <summary>
        /// Same GameObject as LabelBtn_ToggleGroupToggle. Transform.Find takes the first child
        /// whose name matches each path segment, so if the group has several children named Toggle,
        /// only the first is reached here.
        /// </summary>
        [HideInInspector]
        public GameObject toggle;
        [HideInInspector]
        public GameObject rankRewardView;
        [HideInInspector]
        public GameObject topGroup;
        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggle;
        /// <summary>
        /// ToggleGroupEX on the parent node of the toggle held in toggle.
        /// </summary>
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Each lookup chains Find with GetComponent or gameObject. A path that matches no node
        /// makes Find return null, and the chained call then throws NullReferenceException, leaving
        /// every later field unset. A node that exists but lacks the requested component leaves its
        /// field null with no error. The lookups don't depend on each other, so their order only
        /// decides which fields are already set when one throws.
        /// </summary>
        public GodsFightEnteranceMainComponent(Transform transform) : base(transform)
        {
            // helpTxt is looked up as a child of this button's node, so deactivating the help_btn
            // node also hides that text.
            help_btn = mTransform.Find("MainArea/help_btn").GetComponent<S3Button>();
            quitBtn = mTransform.Find("MainArea/BotContainer/QuitBtn").GetComponent<S3Button>();
            goBtn = mTransform.Find("MainArea/BotContainer/GoBtn").GetComponent<S3Button>();
            mainArea = mTransform.Find("MainArea").GetComponent<Image>();
            slider_Ima = mTransform.Find("MainArea/BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
            botContainer = mTransform.Find("MainArea/BotContainer").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/TabInfo/RankRewardView/Viewport").GetComponent<Image>();
            showcontent = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent").GetComponent<Image>();
            bigTitle = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent/BigTitle").GetComponent<Text>();
            time = mTransform.Find("MainArea/BotContainer/Time").GetComponent<Text>();
            txt = mTransform.Find("MainArea/BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            helpTxt = mTransform.Find("MainArea/help_btn/helpTxt").GetComponent<Text>();
            tip_Txt = mTransform.Find("MainArea/TabInfo/RankRewardView/Tip_Txt").GetComponent<Text>();
            title = mTransform.Find("MainArea/TabInfo/TopGroup/Title").GetComponent<Text>();
            goTxt = mTransform.Find("MainArea/BotContainer/GoBtn/goTxt").GetComponent<Text>();
            endCountDown = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent/EndCountDown").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent/CountDown/TimeTxt").GetComponent<Text>();
            countDown = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent/CountDown").GetComponent<Text>();
            smallTitle = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent/BigTitle/SmallTitle").GetComponent<Text>();
            EndCountDownTimeTxtT = mTransform.Find("MainArea/TabInfo/TopGroup/showcontent/EndCountDown/TimeTxt").GetComponent<Text>();
            ToggleTxtT = mTransform.Find("MainArea/BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            content = mTransform.Find("MainArea/TabInfo/RankRewardView/Viewport/Content").gameObject;
            slider = mTransform.Find("MainArea/BotContainer/Tab/Slider").gameObject;
            bg = mTransform.Find("MainArea/bg").gameObject;
            toggle = mTransform.Find("MainArea/BotContainer/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            rankRewardView = mTransform.Find("MainArea/TabInfo/RankRewardView").gameObject;
            topGroup = mTransform.Find("MainArea/TabInfo/TopGroup").gameObject;
            LabelBtn_ToggleGroupToggle = mTransform.Find("MainArea/BotContainer/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            labelBtn_ToggleGroup = mTransform.Find("MainArea/BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
        
    }
}
