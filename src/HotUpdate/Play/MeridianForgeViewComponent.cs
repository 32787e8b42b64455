/*
 * Binds the meridian strengthening screen's prefab hierarchy to typed fields, all resolved once in
 * the constructor from slash-separated paths under mTransform. Di/QHbg holds the current item's
 * icon, background, level text and quality text. TabInfo/Content/Forge holds the title, the show
 * area with current and next level, a cost list, a no-equipment tip and the two strengthen
 * buttons. TopContainer holds the cost display and help button. Buttons, images and texts are kept
 * as components, and scroll containers are kept as GameObjects. The lookups do not tolerate
 * missing children, because a null from Find is dereferenced straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 经脉强化界面物体绑定
    /// </summary>
    public class MeridianForgeViewComponent : ComponentBase
    {
        /// <summary>
        /// Four objects are fetched as buttons: the cost background, the jiaicon under QHbg, the
        /// help button, and the two forge buttons.
        /// </summary>
        [HideInInspector] public S3Button cost_bg_img;
        [HideInInspector] public S3Button jiaicon;
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public S3Button fastForgeBtn;
        [HideInInspector] public S3Button forgeBtn;
        [HideInInspector] public Image di;
        [HideInInspector] public Image line;
        [HideInInspector] public Image show_bg2;
        [HideInInspector] public Image cost_icon_img;
        [HideInInspector] public Image show;
        [HideInInspector] public Image forgetitle;
        [HideInInspector] public Image forgeBg;
        [HideInInspector] public Image show_bg;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image qHbg;
        [HideInInspector] public Image star;
        [HideInInspector] public Image levelStarI;
        [HideInInspector] public Image FastForgeBtnHDI;
        [HideInInspector] public Image ForgeBtnHDI;
        [HideInInspector] public Image levelStarI1;
        [HideInInspector] public Image levelStarI2;
        [HideInInspector] public Image levelStarI3;
        [HideInInspector] public Image levelStarI4;
        [HideInInspector] public Image levelStarI5;
        [HideInInspector] public Image levelStarI6;
        [HideInInspector] public Image levelStarI7;
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text noEquipTips;
        [HideInInspector] public Text fastForge_txt;
        [HideInInspector] public Text qHlevel;
        [HideInInspector] public Text forge_txt;
        [HideInInspector] public Text cost_num_txt;
        [HideInInspector] public Text level_txt;
        [HideInInspector] public Text qHqua;
        [HideInInspector] public Text nextLevel_txt;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public GameObject vIewport;
        [HideInInspector] public GameObject arrlist;
        [HideInInspector] public GameObject costList;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject tabInfo;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject equip;
        [HideInInspector] public GameObject forge;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject forgeBtns;
        [HideInInspector] public GameObject ViewportContent;
        [HideInInspector] public GameObject VIewportContent;
    
        /// <summary>
        /// The first path that Find cannot resolve makes GetComponent run on null and throw, so the
        /// prefab must contain every path listed here.
        /// </summary>
        public MeridianForgeViewComponent(Transform transform) : base(transform)
        {
            cost_bg_img = mTransform.Find("TopContainer/cost_bg_img").GetComponent<S3Button> ();
            // jiaicon shares the Di/QHbg parent with icon, Bg, QHlevel and QHqua, so all of the
            // current item's display sits in one branch.
            jiaicon = mTransform.Find("Di/QHbg/jiaicon").GetComponent<S3Button> ();
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button> ();
            // FastForgeBtn and ForgeBtn each have an HD image and their own label text. Those are
            // resolved further down by extending these same paths.
            fastForgeBtn = mTransform.Find("TabInfo/Content/Forge/ForgeBtns/FastForgeBtn").GetComponent<S3Button> ();
            forgeBtn = mTransform.Find("TabInfo/Content/Forge/ForgeBtns/ForgeBtn").GetComponent<S3Button> ();
            di = mTransform.Find("Di").GetComponent<Image> ();
            line = mTransform.Find("TopContainer/Line").GetComponent<Image> ();
            // The Show image has two children: show_bg2 holds Level_txt, and show_bg holds
            // nextLevel_txt.
            show_bg2 = mTransform.Find("TabInfo/Content/Forge/Show/show_bg2").GetComponent<Image> ();
            cost_icon_img = mTransform.Find("TopContainer/cost_bg_img/cost_icon_img").GetComponent<Image> ();
            show = mTransform.Find("TabInfo/Content/Forge/Show").GetComponent<Image> ();
            forgetitle = mTransform.Find("TabInfo/Content/Forge/Forgetitle").GetComponent<Image> ();
            forgeBg = mTransform.Find("TabInfo/Content/Forge/ForgeBg").GetComponent<Image> ();
            show_bg = mTransform.Find("TabInfo/Content/Forge/Show/show_bg").GetComponent<Image> ();
            icon = mTransform.Find("Di/QHbg/icon").GetComponent<Image> ();
            bg = mTransform.Find("Di/QHbg/Bg").GetComponent<Image> ();
            qHbg = mTransform.Find("Di/QHbg").GetComponent<Image> ();
            // This star image is a child of the QHlevel object, which is itself fetched as a Text
            // later on, so the star sits nested under the level label.
            star = mTransform.Find("Di/QHbg/QHlevel/star").GetComponent<Image> ();
            levelStarI = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            FastForgeBtnHDI = mTransform.Find("TabInfo/Content/Forge/ForgeBtns/FastForgeBtn/HD").GetComponent<Image> ();
            ForgeBtnHDI = mTransform.Find("TabInfo/Content/Forge/ForgeBtns/ForgeBtn/HD").GetComponent<Image> ();
            levelStarI1 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI2 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI3 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI4 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI5 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI6 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            levelStarI7 = mTransform.Find("TabInfo/Equip/Item/level/star").GetComponent<Image> ();
            group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text> ();
            // NoEquipTips sits directly under Forge, next to ForgeBtns, CostList and Show.
            noEquipTips = mTransform.Find("TabInfo/Content/Forge/NoEquipTips").GetComponent<Text> ();
            fastForge_txt = mTransform.Find("TabInfo/Content/Forge/ForgeBtns/FastForgeBtn/FastForge_txt").GetComponent<Text> ();
            qHlevel = mTransform.Find("Di/QHbg/QHlevel").GetComponent<Text> ();
            forge_txt = mTransform.Find("TabInfo/Content/Forge/ForgeBtns/ForgeBtn/Forge_txt").GetComponent<Text> ();
            cost_num_txt = mTransform.Find("TopContainer/cost_bg_img/cost_num_txt").GetComponent<Text> ();
            // level_txt is paired with show_bg2 and nextLevel_txt with show_bg. The text and its
            // background do not share a suffix.
            level_txt = mTransform.Find("TabInfo/Content/Forge/Show/show_bg2/Level_txt").GetComponent<Text> ();
            qHqua = mTransform.Find("Di/QHbg/QHqua").GetComponent<Text> ();
            nextLevel_txt = mTransform.Find("TabInfo/Content/Forge/Show/show_bg/nextLevel_txt").GetComponent<Text> ();
            title_txt = mTransform.Find("TabInfo/Content/Forge/Forgetitle/title_txt").GetComponent<Text> ();
            vIewport = mTransform.Find("TabInfo/Content/Forge/Show/Arrlist/VIewport").gameObject;
            arrlist = mTransform.Find("TabInfo/Content/Forge/Show/Arrlist").gameObject;
            // CostList and its Viewport/Content are kept as GameObjects, so the children under the
            // content root are found through ViewportContent.
            costList = mTransform.Find("TabInfo/Content/Forge/CostList").gameObject;
            viewport = mTransform.Find("TabInfo/Content/Forge/CostList/Viewport").gameObject;
            tabInfo = mTransform.Find("TabInfo").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            equip = mTransform.Find("TabInfo/Equip").gameObject;
            forge = mTransform.Find("TabInfo/Content/Forge").gameObject;
            content = mTransform.Find("TabInfo/Content").gameObject;
            forgeBtns = mTransform.Find("TabInfo/Content/Forge/ForgeBtns").gameObject;
            // ViewportContent is the CostList scroll content and VIewportContent is the Arrlist
            // scroll content. The two names differ only in the case of the letter I.
            ViewportContent = mTransform.Find("TabInfo/Content/Forge/CostList/Viewport/Content").gameObject;
            VIewportContent = mTransform.Find("TabInfo/Content/Forge/Show/Arrlist/VIewport/Content").gameObject;
        
        }
    }
}
