/*
 * Binds the widgets of a screen hierarchy rooted at a MainArea child to public fields, so other
 * code can read and drive them without searching the hierarchy itself. All lookups run once in the
 * constructor. Each one resolves a slash-separated path relative to the transform handed to the
 * base class, and nothing refreshes the fields afterwards. The hierarchy splits into a top bar
 * with a help button and title text, and a bottom bar with a button and a tab strip. The tab strip
 * holds three toggles under one ToggleGroupEX, and a background and a plain container sit
 * alongside.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildInfoMainComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; they are assigned
        /// by the constructor below rather than through the Inspector.
        /// </summary>
        [HideInInspector] public S3Button quiBtn;
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public Image bg_di_Ima;
        [HideInInspector] public Image bot_Bg;
        [HideInInspector] public Image slider_Ima;
        [HideInInspector] public Image zhuanshi_Ima;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image line;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image topBg;
        [HideInInspector] public Image bgIma;
        /// <summary>
        /// zhuanshiZhuanshi_ImaI is looked up with the same path as zhuanshi_Ima, so both fields
        /// hold the same Image, and a change made through either one shows through the other.
        /// </summary>
        [HideInInspector] public Image zhuanshiZhuanshi_ImaI;
        [HideInInspector] public Text group_Txt;
        /// <summary>
        /// txt is the label of ToggleEX1; the ToggleEX2 and ToggleEX3 labels have their own fields
        /// below.
        /// </summary>
        [HideInInspector] public Text txt;
        [HideInInspector] public Text ToggleEX3TxtT;
        [HideInInspector] public Text ToggleEX2TxtT;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject toggleEX3;
        [HideInInspector] public GameObject toggleEX2;
        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject container;
        [HideInInspector] public GameObject zhuanshi;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject tab;
        [HideInInspector] public GameObject bot;
        [HideInInspector] public GameObject toggleEX1;
        [HideInInspector] public ToggleGroupEX labelBtn_ToggleGroup;

        /// <summary>
        /// Every path goes through Transform.Find, which returns null for a missing child, so a
        /// renamed or moved node makes the chained GetComponent or .gameObject throw a
        /// NullReferenceException. Construction then stops at the first bad path. If the node
        /// exists but lacks the requested component, GetComponent gives a null-equal result and the
        /// failure only shows at first use.
        /// </summary>
        public GuildInfoMainComponent(Transform transform) : base(transform)
        {
            // mTransform comes from ComponentBase; the base constructor, given the same transform,
            // runs before any of these lookups.
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<S3Button>();
            bg_di_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Bg_Ima/Bg_di_Ima").GetComponent<Image>();
            bot_Bg = mTransform.Find("MainArea/BotContainer/Bot_Bg").GetComponent<Image>();
            slider_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Slider_Ima").GetComponent<Image>();
            zhuanshi_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            // Bg_Ima is the parent of the Bg_di_Ima node found above, so deactivating bg_Ima's
            // GameObject also hides bg_di_Ima.
            bg_Ima = mTransform.Find("MainArea/BotContainer/Bot/Tab/Bg_Ima").GetComponent<Image>();
            line = mTransform.Find("MainArea/TopContainer/TopBg/Line").GetComponent<Image>();
            icon = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            topBg = mTransform.Find("MainArea/TopContainer/TopBg").GetComponent<Image>();
            bgIma = mTransform.Find("MainArea/Bg/BgIma").GetComponent<Image>();
            zhuanshiZhuanshi_ImaI = mTransform.Find("MainArea/BotContainer/Bot/Tab/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<Text>();
            txt = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX1/Txt").GetComponent<Text>();
            ToggleEX3TxtT = mTransform
                .Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX3/Txt").GetComponent<Text>();
            ToggleEX2TxtT = mTransform
                .Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2/Txt").GetComponent<Text>();
            botContainer = mTransform.Find("MainArea/BotContainer").gameObject;
            toggleEX3 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX3").gameObject;
            toggleEX2 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
            zhuanshi = mTransform.Find("MainArea/BotContainer/Bot/Tab/zhuanshi").gameObject;
            topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
            tab = mTransform.Find("MainArea/BotContainer/Bot/Tab").gameObject;
            bot = mTransform.Find("MainArea/BotContainer/Bot").gameObject;
            toggleEX1 = mTransform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX1").gameObject;
            // The ToggleGroupEX sits on the parent of the three ToggleEX objects, so adding a tab
            // means adding a child under this node and a matching field and lookup here.
            labelBtn_ToggleGroup = mTransform
                .Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
