/*
 * Binds the widgets of a main guild window by walking fixed paths below the given transform in its
 * constructor and keeping the results in public fields. Buttons, images, texts and the toggle
 * group come from GetComponent on the found child, and plain containers come from gameObject. Each
 * lookup runs during construction, so a prefab change to any path makes this constructor fail
 * immediately.
 */
#region Automatic code generation, please do not modify
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    public class GuildCreateMainComponent : ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quiBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button help_Btn;
        [HideInInspector]
        public UnityEngine.UI.Image bg_Ima;
        [HideInInspector]
        public UnityEngine.UI.Image bot_Bg;
        [HideInInspector]
        public UnityEngine.UI.Image slider_Ima;
        [HideInInspector]
        public UnityEngine.UI.Image bg_di_Ima;
        [HideInInspector]
        public UnityEngine.UI.Image icon;
        [HideInInspector]
        public UnityEngine.UI.Image topBg;
        [HideInInspector]
        public UnityEngine.UI.Image line;
        [HideInInspector]
        public UnityEngine.UI.Text group_Txt;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.UI.Text ToggleEX2TxtT;
        [HideInInspector]
        public GameObject botContainer;
        [HideInInspector]
        public GameObject bot;
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject toggleEX1;
        [HideInInspector]
        public GameObject toggleEX2;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject mainArea;
        [HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX labelBtn_ToggleGroup;

        /// <summary>
        /// mTransform is read only after the base constructor has run with transform. Every path
        /// below starts at MainArea, so that child must exist directly under it.
        /// </summary>
        public GuildCreateMainComponent(Transform transform) : base(transform)
        {
            // Find descends MainArea, BotContainer, Bot_Bg and finally QuiBtn. A missing segment
            // makes Find return null, and the chained GetComponent then throws.
            this.quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.bg_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
            this.bot_Bg = mTransform.Find("MainArea/BotContainer/Bot_Bg").GetComponent<UnityEngine.UI.Image>();
            this.slider_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Slider_Ima").GetComponent<UnityEngine.UI.Image>();
            this.bg_di_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Bg_Ima/Bg_di_Ima").GetComponent<UnityEngine.UI.Image>();
            this.icon = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<UnityEngine.UI.Image>();
            this.topBg = mTransform.Find("MainArea/TopContainer/TopBg").GetComponent<UnityEngine.UI.Image>();
            this.line = mTransform.Find("MainArea/TopContainer/TopBg/Line").GetComponent<UnityEngine.UI.Image>();
            this.group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<UnityEngine.UI.Text>();
            // ToggleEX1 and ToggleEX2 each have a child named Txt. The distinct paths keep txt and
            // ToggleEX2TxtT bound to different texts.
            this.txt = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX1/Txt").GetComponent<UnityEngine.UI.Text>();
            this.ToggleEX2TxtT = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2/Txt").GetComponent<UnityEngine.UI.Text>();
            this.botContainer = mTransform.Find("MainArea/BotContainer").gameObject;
            this.bot = mTransform.Find("MainArea/BotContainer/Bot").gameObject;
            this.tab = mTransform.Find("MainArea/BotContainer/Bot/Tab").gameObject;
            this.topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
            // These two toggle objects sit under LabelBtn_ToggleGroup, which is bound last as a
            // ToggleGroupEX component on their shared parent.
            this.toggleEX1 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX1").gameObject;
            this.toggleEX2 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2").gameObject;
            this.container = mTransform.Find("MainArea/Container").gameObject;
            this.mainArea = mTransform.Find("MainArea").gameObject;
            // Unlike the GameObject fields, this lookup also needs a ToggleGroupEX component on
            // the node, not just the node itself.
            this.labelBtn_ToggleGroup = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }

    }
}
#endregion
