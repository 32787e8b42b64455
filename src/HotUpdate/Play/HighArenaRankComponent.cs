/*
 * Holds typed references to the buttons, images, texts, containers and toggle group of one UI
 * hierarchy, each resolved once in the constructor from a fixed child path under the root
 * transform. Nothing here reads or changes the UI afterwards; callers use these public fields to
 * set text, sprites, visibility and handlers. The paths fall into three branches: TabInfo, holding
 * a ranking view with a three-slot TopGroup, a MyRankBg row and a scrolling Viewport, plus
 * RankReward and RankRewardShow lists; BotContainer, holding a back button, a slider and a toggle
 * group; and TopContainer, holding a title, a help button and a line of text.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Derives from ComponentBase, whose constructor receives the root transform; every lookup
    /// below uses the inherited mTransform as its root, so all paths are relative to that transform
    /// and not to the scene.
    /// </summary>
    public class HighArenaRankComponent : ComponentBase
    {
        /// <summary>
        /// The three TopGroup slots are declared in the order 3, 1, 2, but each is bound by its own
        /// path, so field order carries no meaning; slot No1 is the one whose child images and
        /// texts use unprefixed field names further down.
        /// </summary>
        [HideInInspector]
        public S3Button no3;

        [HideInInspector]
        public S3Button no1;

        [HideInInspector]
        public S3Button no2;

        [HideInInspector]
        public S3Button goBack_Btn;

        [HideInInspector]
        public S3Button help_Btn;

        [HideInInspector]
        public Image bg;

        /// <summary>
        /// rankIcon, colorBg, headPhoto, vIP_Icon, diwen and di all sit under
        /// MyRankBg/RankCommonItem/MyRankInfo, the single fixed row outside the scrolling list;
        /// rankIcon is not the same node as the rankicon GameObject below, which belongs to slot
        /// No1.
        /// </summary>
        [HideInInspector]
        public Image rankIcon;

        [HideInInspector]
        public Image colorBg;

        [HideInInspector]
        public Image headPhoto;

        [HideInInspector]
        public Image rankCommonItem;

        /// <summary>
        /// viewport is the Image on RankingView/Viewport itself; its Content child is held
        /// separately in content, while the RankReward and RankRewardShow viewports are held only
        /// as GameObjects.
        /// </summary>
        [HideInInspector]
        public Image viewport;

        [HideInInspector]
        public Image myRankBg;

        [HideInInspector]
        public Image vIP_Icon;

        /// <summary>
        /// icon, hot, iconbg, kuang, headIcon, headBg, fire, rankTxt, ranktxt, hottxt, name and
        /// rankicon all point into TopGroup/No1; the matching nodes of No2 and No3 use No2/No3
        /// prefixes or numbered suffixes instead.
        /// </summary>
        [HideInInspector]
        public Image icon;

        [HideInInspector]
        public Image diwen;

        [HideInInspector]
        public Image myRankRewardShow;

        [HideInInspector]
        public Image hot;

        [HideInInspector]
        public Image iconbg;

        [HideInInspector]
        public Image kuang;

        [HideInInspector]
        public Image headIcon;

        [HideInInspector]
        public Image headBg;

        [HideInInspector]
        public Image goBack_icon;

        [HideInInspector]
        public Image slider_Ima;

        /// <summary>
        /// lock_Ima, ToggleLock_ImaI and ToggleLock_ImaI1 are resolved from the identical path, so
        /// all three refer to one Image; a sprite or enabled change made through any of them shows
        /// through the others.
        /// </summary>
        [HideInInspector]
        public Image lock_Ima;

        [HideInInspector]
        public Image topline;

        [HideInInspector]
        public Image fire;

        [HideInInspector]
        public Image di;

        [HideInInspector]
        public Image No3KuangI;

        [HideInInspector]
        public Image No3IconbgI;

        [HideInInspector]
        public Image No3HeadIconI;

        [HideInInspector]
        public Image No3HeadBgI;

        [HideInInspector]
        public Image No3HotI;

        [HideInInspector]
        public Image No2HeadBgI;

        /// <summary>
        /// Suffix numbers do not follow slot numbers: hotFireI is No2's fire image, hotFireI1 is
        /// No3's and hotFireI2 is the one in MyRankInfo; rankiconIconI, hotHottxtT and
        /// rankiconRanktxtT follow the same No2, No3, MyRankInfo pattern for no suffix, 1 and 2.
        /// </summary>
        [HideInInspector]
        public Image hotFireI;

        [HideInInspector]
        public Image No2HotI;

        [HideInInspector]
        public Image No2IconbgI;

        [HideInInspector]
        public Image HeadPhotoKuangI;

        [HideInInspector]
        public Image No2KuangI;

        [HideInInspector]
        public Image No2HeadIconI;

        [HideInInspector]
        public Image HeadBgTitleIconI;

        [HideInInspector]
        public Image MyRankInfoHotI;

        [HideInInspector]
        public Image ToggleLock_ImaI;

        [HideInInspector]
        public Image rankiconIconI;

        [HideInInspector]
        public Image rankiconIconI1;

        [HideInInspector]
        public Image ToggleLock_ImaI1;

        [HideInInspector]
        public Image hotFireI1;

        /// <summary>
        /// No1BgI1, No2BgI1 and No3BgI1 each bind the Bg child of their own slot, even though all
        /// three share the suffix 1.
        /// </summary>
        [HideInInspector]
        public Image No1BgI1;

        [HideInInspector]
        public Image No3BgI1;

        [HideInInspector]
        public Image No2BgI1;

        [HideInInspector]
        public Image hotFireI2;

        [HideInInspector]
        public Image rankiconIconI2;

        [HideInInspector]
        public Text tip_Txt;

        [HideInInspector]
        public Text myRankShowTxt;

        [HideInInspector]
        public Text myRankShowTipTxt;

        [HideInInspector]
        public Text rankTxt;

        [HideInInspector]
        public Text name_Txt;

        [HideInInspector]
        public Text star_Tm;

        [HideInInspector]
        public Text ranktxt;

        [HideInInspector]
        public Text lineText;

        [HideInInspector]
        public Text hottxt;

        [HideInInspector]
        public Text rankNum;

        [HideInInspector]
        public Text name;

        [HideInInspector]
        public Text txt;

        /// <summary>
        /// emptyTxt is a sibling of MyRankInfo under RankCommonItem rather than a child of it, so
        /// deactivating myRankInfo leaves emptyTxt's own active state in effect.
        /// </summary>
        [HideInInspector]
        public Text emptyTxt;

        [HideInInspector]
        public Text No2RankTxtT;

        [HideInInspector]
        public Text hotHottxtT;

        [HideInInspector]
        public Text TopContainerTitle_TxtT;

        [HideInInspector]
        public Text rankiconRanktxtT;

        [HideInInspector]
        public Text No3NameT;

        [HideInInspector]
        public Text No3RankTxtT;

        /// <summary>
        /// txt, ToggleTxtT and ToggleTxtT1 all resolve to the same Text under the Toggle node.
        /// </summary>
        [HideInInspector]
        public Text ToggleTxtT;

        [HideInInspector]
        public Text No2NameT;

        [HideInInspector]
        public Text hotHottxtT1;

        [HideInInspector]
        public Text rankiconRanktxtT1;

        [HideInInspector]
        public Text ToggleTxtT1;

        [HideInInspector]
        public Text hotHottxtT2;

        [HideInInspector]
        public Text rankiconRanktxtT2;

        [HideInInspector]
        public Text TitleIconTitle_TxtT2;

        [HideInInspector]
        public GameObject myRankInfo;

        [HideInInspector]
        public GameObject tabInfo;

        [HideInInspector]
        public GameObject rankingView;

        /// <summary>
        /// toggle, LabelBtn_ToggleGroupToggle and LabelBtn_ToggleGroupToggle1 are one GameObject.
        /// Transform.Find takes the first child matching each path segment, so if the toggle group
        /// holds several children named Toggle, only the first is reached and no field here
        /// references the others.
        /// </summary>
        [HideInInspector]
        public GameObject toggle;

        [HideInInspector]
        public GameObject topGroup;

        [HideInInspector]
        public GameObject slider;

        [HideInInspector]
        public GameObject rankReward;

        /// <summary>
        /// content is RankingView/Viewport/Content, ViewportContent is RankReward/Viewport/Content
        /// and ViewportContent1 is RankRewardShow/Viewport/Content; these are three separate
        /// subtrees.
        /// </summary>
        [HideInInspector]
        public GameObject content;

        [HideInInspector]
        public GameObject rankicon;

        [HideInInspector]
        public GameObject rankRewardShow;

        [HideInInspector]
        public GameObject MyRankInfoRankicon;

        [HideInInspector]
        public GameObject RankRewardShowViewport;

        [HideInInspector]
        public GameObject No3Rankicon;

        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggle;

        [HideInInspector]
        public GameObject ViewportContent;

        [HideInInspector]
        public GameObject No2Rankicon;

        [HideInInspector]
        public GameObject RankRewardViewport;

        [HideInInspector]
        public GameObject ViewportContent1;

        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggle1;

        /// <summary>
        /// The only toggle group reference, taken from the LabelBtn_ToggleGroup node that is the
        /// parent of the Toggle object above.
        /// </summary>
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;

        /// <summary>
        /// Passes the root to the base first, then resolves every field in sequence. Transform.Find
        /// returns null for a missing path, and the chained GetComponent or gameObject call then
        /// throws NullReferenceException, so one renamed or moved node aborts construction. A path
        /// that exists but lacks the component instead leaves a field that compares equal to null
        /// and fails only when it is used.
        /// </summary>
        public HighArenaRankComponent(Transform transform)
          : base(transform)
        {
            // Paths are slash-separated and Find walks one child name per segment, so
            // TabInfo/RankingView/TopGroup/No3 depends on all four levels keeping their names.
            no3 = mTransform.Find("TabInfo/RankingView/TopGroup/No3").GetComponent<S3Button>();
            no1 = mTransform.Find("TabInfo/RankingView/TopGroup/No1").GetComponent<S3Button>();
            no2 = mTransform.Find("TabInfo/RankingView/TopGroup/No2").GetComponent<S3Button>();
            goBack_Btn = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
            bg = mTransform.Find("bg").GetComponent<Image>();
            rankIcon = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/RankIcon").GetComponent<Image>();
            colorBg = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/ColorBg").GetComponent<Image>();
            headPhoto = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/HeadBg/HeadPhoto").GetComponent<Image>();
            rankCommonItem = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem").GetComponent<Image>();
            viewport = mTransform.Find("TabInfo/RankingView/Viewport").GetComponent<Image>();
            myRankBg = mTransform.Find("TabInfo/RankingView/MyRankBg").GetComponent<Image>();
            vIP_Icon = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/VIP_Icon").GetComponent<Image>();
            icon = mTransform.Find("TabInfo/RankingView/TopGroup/No1/rankicon/icon").GetComponent<Image>();
            diwen = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Diwen").GetComponent<Image>();
            myRankRewardShow = mTransform.Find("TabInfo/RankRewardShow/MyRankRewardShow").GetComponent<Image>();
            hot = mTransform.Find("TabInfo/RankingView/TopGroup/No1/hot").GetComponent<Image>();
            iconbg = mTransform.Find("TabInfo/RankingView/TopGroup/No1/iconbg").GetComponent<Image>();
            kuang = mTransform.Find("TabInfo/RankingView/TopGroup/No1/kuang").GetComponent<Image>();
            headIcon = mTransform.Find("TabInfo/RankingView/TopGroup/No1/HeadIcon").GetComponent<Image>();
            headBg = mTransform.Find("TabInfo/RankingView/TopGroup/No1/HeadBg").GetComponent<Image>();
            goBack_icon = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent<Image>();
            slider_Ima = mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
            lock_Ima = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Lock_Ima").GetComponent<Image>();
            topline = mTransform.Find("topline").GetComponent<Image>();
            fire = mTransform.Find("TabInfo/RankingView/TopGroup/No1/hot/fire").GetComponent<Image>();
            di = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Di").GetComponent<Image>();
            No3KuangI = mTransform.Find("TabInfo/RankingView/TopGroup/No3/kuang").GetComponent<Image>();
            No3IconbgI = mTransform.Find("TabInfo/RankingView/TopGroup/No3/iconbg").GetComponent<Image>();
            No3HeadIconI = mTransform.Find("TabInfo/RankingView/TopGroup/No3/HeadIcon").GetComponent<Image>();
            No3HeadBgI = mTransform.Find("TabInfo/RankingView/TopGroup/No3/HeadBg").GetComponent<Image>();
            No3HotI = mTransform.Find("TabInfo/RankingView/TopGroup/No3/hot").GetComponent<Image>();
            No2HeadBgI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/HeadBg").GetComponent<Image>();
            hotFireI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/hot/fire").GetComponent<Image>();
            No2HotI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/hot").GetComponent<Image>();
            No2IconbgI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/iconbg").GetComponent<Image>();
            HeadPhotoKuangI = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            No2KuangI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/kuang").GetComponent<Image>();
            No2HeadIconI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/HeadIcon").GetComponent<Image>();
            HeadBgTitleIconI = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/HeadBg/TitleIcon").GetComponent<Image>();
            MyRankInfoHotI = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/hot").GetComponent<Image>();
            ToggleLock_ImaI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Lock_Ima").GetComponent<Image>();
            rankiconIconI = mTransform.Find("TabInfo/RankingView/TopGroup/No2/rankicon/icon").GetComponent<Image>();
            rankiconIconI1 = mTransform.Find("TabInfo/RankingView/TopGroup/No3/rankicon/icon").GetComponent<Image>();
            ToggleLock_ImaI1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Lock_Ima").GetComponent<Image>();
            hotFireI1 = mTransform.Find("TabInfo/RankingView/TopGroup/No3/hot/fire").GetComponent<Image>();
            No1BgI1 = mTransform.Find("TabInfo/RankingView/TopGroup/No1/Bg").GetComponent<Image>();
            No3BgI1 = mTransform.Find("TabInfo/RankingView/TopGroup/No3/Bg").GetComponent<Image>();
            No2BgI1 = mTransform.Find("TabInfo/RankingView/TopGroup/No2/Bg").GetComponent<Image>();
            hotFireI2 = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/hot/fire").GetComponent<Image>();
            rankiconIconI2 = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/rankicon/icon").GetComponent<Image>();
            tip_Txt = mTransform.Find("TabInfo/RankingView/Tip_Txt").GetComponent<Text>();
            myRankShowTxt = mTransform.Find("TabInfo/RankRewardShow/MyRankRewardShow/MyRankShowTxt").GetComponent<Text>();
            myRankShowTipTxt = mTransform.Find("TabInfo/RankRewardShow/MyRankRewardShow/MyRankShowTipTxt").GetComponent<Text>();
            rankTxt = mTransform.Find("TabInfo/RankingView/TopGroup/No1/RankTxt").GetComponent<Text>();
            name_Txt = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Name_Txt").GetComponent<Text>();
            star_Tm = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/VIP_Icon/Star_Tm").GetComponent<Text>();
            ranktxt = mTransform.Find("TabInfo/RankingView/TopGroup/No1/rankicon/ranktxt").GetComponent<Text>();
            lineText = mTransform.Find("TopContainer/lineText").GetComponent<Text>();
            hottxt = mTransform.Find("TabInfo/RankingView/TopGroup/No1/hot/hottxt").GetComponent<Text>();
            rankNum = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/RankIcon/RankNum").GetComponent<Text>();
            name = mTransform.Find("TabInfo/RankingView/TopGroup/No1/Name").GetComponent<Text>();
            txt = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            emptyTxt = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/EmptyTxt").GetComponent<Text>();
            No2RankTxtT = mTransform.Find("TabInfo/RankingView/TopGroup/No2/RankTxt").GetComponent<Text>();
            hotHottxtT = mTransform.Find("TabInfo/RankingView/TopGroup/No2/hot/hottxt").GetComponent<Text>();
            TopContainerTitle_TxtT = mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
            rankiconRanktxtT = mTransform.Find("TabInfo/RankingView/TopGroup/No2/rankicon/ranktxt").GetComponent<Text>();
            No3NameT = mTransform.Find("TabInfo/RankingView/TopGroup/No3/Name").GetComponent<Text>();
            No3RankTxtT = mTransform.Find("TabInfo/RankingView/TopGroup/No3/RankTxt").GetComponent<Text>();
            ToggleTxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            No2NameT = mTransform.Find("TabInfo/RankingView/TopGroup/No2/Name").GetComponent<Text>();
            hotHottxtT1 = mTransform.Find("TabInfo/RankingView/TopGroup/No3/hot/hottxt").GetComponent<Text>();
            rankiconRanktxtT1 = mTransform.Find("TabInfo/RankingView/TopGroup/No3/rankicon/ranktxt").GetComponent<Text>();
            ToggleTxtT1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            hotHottxtT2 = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/hot/hottxt").GetComponent<Text>();
            rankiconRanktxtT2 = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/rankicon/ranktxt").GetComponent<Text>();
            TitleIconTitle_TxtT2 = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            // From here on the fields take .gameObject rather than GetComponent, so these nodes
            // only need to exist and need not carry any particular component.
            myRankInfo = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo").gameObject;
            tabInfo = mTransform.Find("TabInfo").gameObject;
            rankingView = mTransform.Find("TabInfo/RankingView").gameObject;
            toggle = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            topGroup = mTransform.Find("TabInfo/RankingView/TopGroup").gameObject;
            slider = mTransform.Find("BotContainer/Tab/Slider").gameObject;
            rankReward = mTransform.Find("TabInfo/RankReward").gameObject;
            content = mTransform.Find("TabInfo/RankingView/Viewport/Content").gameObject;
            rankicon = mTransform.Find("TabInfo/RankingView/TopGroup/No1/rankicon").gameObject;
            rankRewardShow = mTransform.Find("TabInfo/RankRewardShow").gameObject;
            MyRankInfoRankicon = mTransform.Find("TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/rankicon").gameObject;
            RankRewardShowViewport = mTransform.Find("TabInfo/RankRewardShow/Viewport").gameObject;
            No3Rankicon = mTransform.Find("TabInfo/RankingView/TopGroup/No3/rankicon").gameObject;
            LabelBtn_ToggleGroupToggle = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            ViewportContent = mTransform.Find("TabInfo/RankReward/Viewport/Content").gameObject;
            No2Rankicon = mTransform.Find("TabInfo/RankingView/TopGroup/No2/rankicon").gameObject;
            RankRewardViewport = mTransform.Find("TabInfo/RankReward/Viewport").gameObject;
            ViewportContent1 = mTransform.Find("TabInfo/RankRewardShow/Viewport/Content").gameObject;
            LabelBtn_ToggleGroupToggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            // The node must carry a ToggleGroupEX or a subclass of it; any other toggle group
            // component leaves this field equal to null.
            labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
