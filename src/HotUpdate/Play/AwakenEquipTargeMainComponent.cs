/*
 * Binds a panel's UI nodes to public fields once, at construction, so other code can use them
 * without searching the hierarchy again. The constructor passes the root Transform to
 * ComponentBase and then resolves every field by a path relative to mTransform. Depending on the
 * field, it takes an S3Button, Image, Text or ToggleGroupEX component, or the bare GameObject for
 * container nodes. Nothing is looked up lazily, so the whole prefab structure must be present when
 * the object is built. All paths start under one of four roots, Di, TopContainer, BotContainer and
 * TabInfo, so renaming or moving one of these breaks every lookup beneath it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds no logic of its own: every field is a plain public reference filled in by the
    /// constructor, and nothing shown here rebinds them afterwards.
    /// </summary>
    public class AwakenEquipTargeMainComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of Unity's Inspector; they get their
        /// values from code in the constructor rather than from the editor.
        /// </summary>
        [HideInInspector]   public S3Button quiBtn;
        [HideInInspector]    public S3Button help_Btn;
        [HideInInspector]    public Image di;
        [HideInInspector]    public Image forgetitle;
        [HideInInspector]    public Image forgeBg;
        [HideInInspector]    public Image show_bg2;
        [HideInInspector]    public Image listBg;
        [HideInInspector]    public Image line;
        [HideInInspector]    public Image show_bg;
        [HideInInspector]    public Image show;
        [HideInInspector]    public Image bg_Di_Ima;
        [HideInInspector]    public Image slider_Ima;
        [HideInInspector]    public Image hD;
        [HideInInspector]    public Image bot_Bg;
        [HideInInspector]    public Image role;
        [HideInInspector]    public Image equipBg;
        [HideInInspector]    public Image bg_Ima;
        [HideInInspector]    public Image Toggle2HDI;
        [HideInInspector]    public Image BotContainerBgI;
        [HideInInspector]    public Image QuiBtnIconI;
        [HideInInspector]    public Text nextLevel_txt;
        [HideInInspector]    public Text title_txt;
        [HideInInspector]    public Text level_txt;
        [HideInInspector]    public Text group_Txt;
        [HideInInspector]    public Text txt;
        [HideInInspector]    public Text Toggle2TxtT;
        [HideInInspector]    public Text selectTxtT;
        [HideInInspector]    public Text Toggle1TxtT;
        [HideInInspector]    public Text selectTxtT1;
        [HideInInspector]    public Text selectTxtT2;
        [HideInInspector]    public Text selectTxtT3;
        [HideInInspector]    public Text selectTxtT4;
        [HideInInspector]    public Text selectTxtT5;
        [HideInInspector]    public Text selectTxtT6;
        [HideInInspector]    public GameObject toggle2;
        [HideInInspector]    public GameObject slider;
        [HideInInspector]    public GameObject equip;
        [HideInInspector]    public GameObject tabInfo;
        [HideInInspector]    public GameObject toggle1;
        [HideInInspector]    public GameObject botContainer;
        [HideInInspector]    public GameObject topContainer;
        [HideInInspector]    public GameObject viewport;
        [HideInInspector]    public GameObject equipList;
        [HideInInspector]    public GameObject allprops;
        [HideInInspector]    public GameObject content;
        [HideInInspector]    public GameObject vIewport;
        [HideInInspector]    public GameObject arrlist;
        [HideInInspector]    public GameObject forgeEffect;
        [HideInInspector]    public GameObject tab;
        /// <summary>
        /// ViewportContent and VIewportContent differ only in letter case but are distinct objects
        /// under different lists, as the paths in the constructor show.
        /// </summary>
        [HideInInspector]    public GameObject ViewportContent;
        [HideInInspector]    public GameObject VIewportContent;
        /// <summary>
        /// labelBtn_ToggleGroup is the ToggleGroupEX on the parent node of toggle1 and toggle2.
        /// </summary>
        [HideInInspector]    public ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Each line calls Transform.Find with a slash-separated path that walks down from
        /// mTransform one child per segment. If a segment is missing, Find returns null and the
        /// GetComponent or .gameObject that follows throws a NullReferenceException, so
        /// construction aborts. If the node exists but lacks the requested component, GetComponent
        /// yields null and the problem only surfaces when that field is later used.
        /// </summary>
        public AwakenEquipTargeMainComponent(Transform transform) : base(transform)
        {
            
            // QuiBtnIconI, bound further down, is the Icon child of this same button node.
            quiBtn = mTransform.Find("BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
            di = mTransform.Find("Di").GetComponent<Image>();
            forgetitle = mTransform.Find("TabInfo/Content/ForgeEffect/Forgetitle").GetComponent<Image>();
            forgeBg = mTransform.Find("TabInfo/Content/ForgeEffect/ForgeBg").GetComponent<Image>();
            show_bg2 = mTransform.Find("TabInfo/Content/ForgeEffect/Show/show_bg2").GetComponent<Image>();
            listBg = mTransform.Find("TabInfo/Content/ForgeEffect/Allprops/listBg").GetComponent<Image>();
            line = mTransform.Find("TopContainer/Line").GetComponent<Image>();
            show_bg = mTransform.Find("TabInfo/Content/ForgeEffect/Show/show_bg").GetComponent<Image>();
            // show is the Image on the Show node itself. show_bg and show_bg2 above are its
            // children, and they hold nextLevel_txt and level_txt respectively.
            show = mTransform.Find("TabInfo/Content/ForgeEffect/Show").GetComponent<Image>();
            bg_Di_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
            slider_Ima = mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
            // hD and Toggle2HDI are the HD images under Toggle1 and Toggle2; the two toggles' Txt
            // labels are bound below as Toggle1TxtT and Toggle2TxtT.
            hD = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
            bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
            role = mTransform.Find("Di/EquipBg/role").GetComponent<Image>();
            equipBg = mTransform.Find("Di/EquipBg").GetComponent<Image>();
            bg_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent<Image>();
            Toggle2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
            BotContainerBgI = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
            QuiBtnIconI = mTransform.Find("BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            nextLevel_txt = mTransform.Find("TabInfo/Content/ForgeEffect/Show/show_bg/nextLevel_txt").GetComponent<Text>();
            title_txt = mTransform.Find("TabInfo/Content/ForgeEffect/Forgetitle/title_txt").GetComponent<Text>();
            level_txt = mTransform.Find("TabInfo/Content/ForgeEffect/Show/show_bg2/Level_txt").GetComponent<Text>();
            group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text>();
            // txt and the seven selectTxt fields all resolve the identical path
            // TabInfo/Equip/Item/mash/select/Txt, so all eight hold the same Text component, and
            // writing to any of them changes one label.
            txt = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            Toggle2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
            selectTxtT = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            Toggle1TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
            selectTxtT1 = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            selectTxtT2 = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            selectTxtT3 = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            selectTxtT4 = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            selectTxtT5 = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            selectTxtT6 = mTransform.Find("TabInfo/Equip/Item/mash/select/Txt").GetComponent<Text>();
            // These lookups read Transform.gameObject instead of calling GetComponent, so they
            // succeed for any existing node whatever components it carries.
            toggle2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
            slider = mTransform.Find("BotContainer/Tab/Slider").gameObject;
            equip = mTransform.Find("TabInfo/Equip").gameObject;
            tabInfo = mTransform.Find("TabInfo").gameObject;
            toggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            // viewport and vIewport belong to different lists: viewport sits under
            // Allprops/EquipList and vIewport under Show/Arrlist.
            viewport = mTransform.Find("TabInfo/Content/ForgeEffect/Allprops/EquipList/Viewport").gameObject;
            equipList = mTransform.Find("TabInfo/Content/ForgeEffect/Allprops/EquipList").gameObject;
            allprops = mTransform.Find("TabInfo/Content/ForgeEffect/Allprops").gameObject;
            content = mTransform.Find("TabInfo/Content").gameObject;
            vIewport = mTransform.Find("TabInfo/Content/ForgeEffect/Show/Arrlist/VIewport").gameObject;
            arrlist = mTransform.Find("TabInfo/Content/ForgeEffect/Show/Arrlist").gameObject;
            forgeEffect = mTransform.Find("TabInfo/Content/ForgeEffect").gameObject;
            tab = mTransform.Find("BotContainer/Tab").gameObject;
            // ViewportContent is the Content child of viewport, and VIewportContent is the Content
            // child of vIewport.
            ViewportContent  = mTransform.Find("TabInfo/Content/ForgeEffect/Allprops/EquipList/Viewport/Content").gameObject;
            VIewportContent  = mTransform.Find("TabInfo/Content/ForgeEffect/Show/Arrlist/VIewport/Content").gameObject;
            // The lookups are independent of each other, so their order does not matter; any
            // single failure still stops construction before an instance exists.
            labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();

        }
    }
}
