/*
 * Binds the guild shop screen, whose elements all live under a MainArea node. MainArea holds a
 * TopContainer header with a help button, a Container with a currency button and a scroll view,
 * and a BotContainer with another button. Inside the scroll view's Content are two sections, each
 * a title image paired with a group object: DailyWeekTitle with DailyWeekGroup, and NormalTitle
 * with NormalGroup. Content also holds an Empty node. The constructor resolves every field once
 * from mTransform, and nothing else is stored or computed.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildShopComponent : ComponentBase 
    {
        /// <summary>
        /// Three controls are S3Button rather than Image: help_Btn in the header, quiBtn in the
        /// bottom bar, and currency in Container. The CurrencyIcon and CurrencyNum children of
        /// currency are bound below.
        /// </summary>
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public S3Button quiBtn;
        [HideInInspector] public S3Button currency;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image bot_Bg;
        [HideInInspector] public Image botContainer;
        [HideInInspector] public Image line;
        /// <summary>
        /// content is the scroll view's Content node, read as an Image, and the title nodes below
        /// are its children. That node therefore needs an Image component for this field to be
        /// non-null.
        /// </summary>
        [HideInInspector] public Image content;
        [HideInInspector] public Image dailyWeekTitle;
        [HideInInspector] public Image topBg;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image normalTitle;
        /// <summary>
        /// dailyWeekTime and dailyWeekTitleTxt are both children of DailyWeekTitle. normalTitleTxt
        /// is the only text bound under NormalTitle.
        /// </summary>
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text currencyNum;
        [HideInInspector] public Text normalTitleTxt;
        [HideInInspector] public Text dailyWeekTime;
        [HideInInspector] public Text dailyWeekTitleTxt;
        [HideInInspector] public GameObject dailyWeekGroup;
        [HideInInspector] public GameObject topContainer;
        /// <summary>
        /// empty and ContentEmpty are both found from the same Content/Empty path, so they hold the
        /// same GameObject. Activating or deactivating one does the same to the other.
        /// </summary>
        [HideInInspector] public GameObject empty;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject container;
        [HideInInspector] public GameObject normalGroup;
        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject ContentEmpty;

        /// <summary>
        /// Any path that is not found makes Find return null, and the chained GetComponent or
        /// gameObject then throws NullReferenceException. The constructor therefore fails at the
        /// first broken path, and the fields after it remain unassigned.
        /// </summary>
        public GuildShopComponent(Transform transform)  : base(transform)
        {
            help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<S3Button>();
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            currency = mTransform.Find("MainArea/Container/Currency").GetComponent<S3Button>();
            icon = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            bot_Bg = mTransform.Find("MainArea/BotContainer/Bot_Bg").GetComponent<Image>();
            botContainer = mTransform.Find("MainArea/BotContainer").GetComponent<Image>();
            line = mTransform.Find("MainArea/TopContainer/TopBg/Line").GetComponent<Image>();
            content = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content").GetComponent<Image>();
            dailyWeekTitle = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekTitle").GetComponent<Image>();
            topBg = mTransform.Find("MainArea/TopContainer/TopBg").GetComponent<Image>();
            currencyIcon = mTransform.Find("MainArea/Container/Currency/CurrencyIcon").GetComponent<Image>();
            normalTitle = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/NormalTitle").GetComponent<Image>();
            group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<Text>();
            currencyNum = mTransform.Find("MainArea/Container/Currency/CurrencyNum").GetComponent<Text>();
            normalTitleTxt = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/NormalTitle/NormalTitleTxt").GetComponent<Text>();
            dailyWeekTime = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekTitle/DailyWeekTime").GetComponent<Text>();
            dailyWeekTitleTxt = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekTitle/DailyWeekTitleTxt").GetComponent<Text>();
            dailyWeekGroup = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekGroup").gameObject;
            topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
            empty = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/Empty").gameObject;
            viewport = mTransform.Find("MainArea/Container/ScrollView/Viewport").gameObject;
            scrollView = mTransform.Find("MainArea/Container/ScrollView").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
            normalGroup = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/NormalGroup").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            ContentEmpty = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/Empty").gameObject;
        }

    }
}
