/*
 * Collects the widgets of the shop screen by resolving fixed paths under the root in the
 * constructor and storing them in public fields. Everything sits under MainArea, which splits into
 * three parts: a TopContainer with title texts, a currency button and a timer with a refresh
 * button; a ShopGroup scroll area with its own Viewport and Content; and a BotContainer holding
 * the quit button and a TabGroup scroll area. Each lookup needs its node to exist. Otherwise
 * Transform.Find returns null and the GetComponent or gameObject access after it throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{
    public class MysteriousShopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public S3Button refreshBtn;
        [HideInInspector]
        public S3Button currency;
        [HideInInspector]
        public Image mainArea;
        [HideInInspector]
        public Image nameBg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image selectIma;
        [HideInInspector]
        public Image bgOn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image botContainer;
        [HideInInspector]
        public Image nameBgOn;
        [HideInInspector]
        public Image currencyIcon;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image topContainer;
        [HideInInspector]
        public Image time;
        /// <summary>
        /// Fetched as an Image; the four Text fields text1 to text4 are its children.
        /// </summary>
        [HideInInspector]
        public Image ttiltTxt;
        /// <summary>
        /// Viewport of the tab strip, distinct from viewport, which belongs to ShopGroup.
        /// </summary>
        [HideInInspector]
        public Image TabGroupViewportI;
        [HideInInspector]
        public GameObject shopGroup;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject name;
        [HideInInspector]
        public GameObject tabGroup;
        /// <summary>
        /// A single child named Tab under the tab strip's Content; Transform.Find resolves the
        /// first match, so every tab widget field refers to that one tab.
        /// </summary>
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject ViewportContent;
        [HideInInspector]
        public Text text1;
        [HideInInspector]
        public Text currencyNum;
        [HideInInspector]
        public Text text3;
        [HideInInspector]
        public Text timeTxt;
        [HideInInspector]
        public Text text4;
        [HideInInspector]
        public Text refreshTxt;
        [HideInInspector]
        public Text text2;
        [HideInInspector]
        public Text nameTxt;
        public MysteriousShopComponent(Transform transform) : base(transform)
        {
            quitBtn = mTransform.Find("MainArea/BotContainer/QuitBtn").GetComponent<S3Button>();
            // RefreshBtn sits inside the Time node, next to TimeTxt and RefreshTxt.
            refreshBtn = mTransform.Find("MainArea/TopContainer/Time/RefreshBtn").GetComponent<S3Button>();
            // Currency is a button whose CurrencyIcon and CurrencyNum children are fetched further
            // down.
            currency = mTransform.Find("MainArea/TopContainer/Currency").GetComponent<S3Button>();
            mainArea = mTransform.Find("MainArea").GetComponent<Image>();
            // The tab fields nameBg, icon, selectIma, bgOn, bg, nameBgOn, name and nameTxt all
            // resolve under that same Tab node.
            nameBg = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/Name/NameBg").GetComponent<Image>();
            icon = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/Icon").GetComponent<Image>();
            selectIma = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/SelectIma").GetComponent<Image>();
            bgOn = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/BgOn").GetComponent<Image>();
            bg = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/Bg").GetComponent<Image>();
            botContainer = mTransform.Find("MainArea/BotContainer").GetComponent<Image>();
            nameBgOn = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/Name/NameBgOn").GetComponent<Image>();
            currencyIcon = mTransform.Find("MainArea/TopContainer/Currency/CurrencyIcon").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/ShopGroup/Viewport").GetComponent<Image>();
            topContainer = mTransform.Find("MainArea/TopContainer").GetComponent<Image>();
            time = mTransform.Find("MainArea/TopContainer/Time").GetComponent<Image>();
            ttiltTxt = mTransform.Find("MainArea/TopContainer/TtiltTxt").GetComponent<Image>();
            TabGroupViewportI = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport").GetComponent<Image>();
            // ShopGroup/Viewport/Content and TabGroup/Viewport/Content share node names. viewport,
            // shopGroup and content belong to the shop area, while TabGroupViewportI and
            // ViewportContent belong to the tab strip.
            shopGroup = mTransform.Find("MainArea/ShopGroup").gameObject;
            content = mTransform.Find("MainArea/ShopGroup/Viewport/Content").gameObject;
            name = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/Name").gameObject;
            tabGroup = mTransform.Find("MainArea/BotContainer/TabGroup").gameObject;
            tab = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab").gameObject;
            ViewportContent = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content").gameObject;
            text1 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text1").GetComponent<Text>();
            currencyNum = mTransform.Find("MainArea/TopContainer/Currency/CurrencyNum").GetComponent<Text>();
            text3 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text3").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/TopContainer/Time/TimeTxt").GetComponent<Text>();
            text4 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text4").GetComponent<Text>();
            refreshTxt = mTransform.Find("MainArea/TopContainer/Time/RefreshTxt").GetComponent<Text>();
            text2 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text2").GetComponent<Text>();
            nameTxt = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content/Tab/Name/NameTxt").GetComponent<Text>();
        }
    }
}
