/*
 * Binds the named children of a UI hierarchy to typed fields for three panels: a main screen with
 * three tabs, a search list popup and a detail view. Each constructor first hands its Transform to
 * ComponentBase, whose constructor runs before the body, so every lookup walks down from the
 * mTransform that the base sets up. Each field is filled from a fixed slash-separated path, then
 * either GetComponent for an Image, Text, S3Button or ToggleGroupEX, or .gameObject for a plain
 * object. Fields hold no state besides these references, and nothing here changes them after
 * construction.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// Holds the references for the main panel: a bottom bar with a quit button, and a tab strip
    /// whose three toggles each have a text, a highlight image and a lock image.
    /// </summary>
    public class MeridianMainComponent:ComponentBase
    {
        /// <summary>
        /// Button at BotContainer/Bot_Bg/QuiBtn; the icon field further down is the image on its
        /// child Icon.
        /// </summary>
        [HideInInspector]
        public S3Button quiBtn;
        /// <summary>
        /// This field, hD and txt all come from Toggle1; the matching children of Toggle2 and
        /// Toggle3 are stored in fields named with the toggle as a prefix and a trailing type
        /// letter.
        /// </summary>
        [HideInInspector]
        public Image lock_Ima;
        [HideInInspector]
        public Image bot_Bg;
        [HideInInspector]
        public Image hD;
        /// <summary>
        /// Image on a child of the Slider object, which is stored on its own in the slider field.
        /// </summary>
        [HideInInspector]
        public Image slider_Ima;
        [HideInInspector]
        public Image icon;
        /// <summary>
        /// Three different images: bg_Ima sits under Tab, bg_Di_Ima is a child of bg_Ima, and bg
        /// hangs directly from BotContainer.
        /// </summary>
        [HideInInspector]
        public Image bg_Ima;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image bg_Di_Ima;
        [HideInInspector]
        public Image Toggle3HDI;
        [HideInInspector]
        public Image Toggle3Lock_ImaI;
        [HideInInspector]
        public Image Toggle2Lock_ImaI;
        [HideInInspector]
        public Image Toggle2HDI;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text Toggle2TxtT;
        [HideInInspector]
        public Text Toggle3TxtT;
        [HideInInspector]
        public GameObject botContainer;
        [HideInInspector]
        public GameObject slider;
        [HideInInspector]
        public GameObject toggle2;
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject toggle1;
        [HideInInspector]
        public GameObject toggle3;
        /// <summary>
        /// The only object here that is not under BotContainer; it is looked up straight under
        /// mTransform by the lowercase name root.
        /// </summary>
        [HideInInspector]
        public GameObject root;
        /// <summary>
        /// Group component on the common parent of toggle1, toggle2 and toggle3.
        /// </summary>
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Resolves every field from its path; if any path is missing, Find returns null and the
        /// chained GetComponent or .gameObject call throws, so the constructor fails and no
        /// instance reaches the caller.
        /// </summary>
        public MeridianMainComponent(Transform transform):base(transform)
        {
        // Each path segment must match a child's name in the hierarchy, so renaming an object in
        // the prefab means changing the string here too.
        quiBtn=mTransform.Find("BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
        lock_Ima=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Lock_Ima").GetComponent<Image>();
        bot_Bg=mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
        hD=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
        slider_Ima=mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
        icon=mTransform.Find("BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
        bg_Ima=mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent<Image>();
        bg=mTransform.Find("BotContainer/Bg").GetComponent<Image>();
        bg_Di_Ima=mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
        Toggle3HDI=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/HD").GetComponent<Image>();
        Toggle3Lock_ImaI=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/Lock_Ima").GetComponent<Image>();
        Toggle2Lock_ImaI=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Lock_Ima").GetComponent<Image>();
        Toggle2HDI=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
        txt=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
        Toggle2TxtT=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
        Toggle3TxtT=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/Txt").GetComponent<Text>();
        botContainer=mTransform.Find("BotContainer").gameObject;
        slider=mTransform.Find("BotContainer/Tab/Slider").gameObject;
        toggle2=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
        tab=mTransform.Find("BotContainer/Tab").gameObject;
        toggle1=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
        toggle3=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3").gameObject;
        // Looked up by its own top-level name and not through BotContainer, so it keeps working
        // only while root stays a direct child of the transform.
        root=mTransform.Find("root").gameObject;
        // Asks for ToggleGroupEX, not a built-in Unity component, so the object must carry that
        // extended type.
        labelBtn_ToggleGroup=mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
    /// <summary>
    /// Holds the references for a popup made of a full-size Mask button and a MainArea with a title
    /// bar and a scrolling description list.
    /// </summary>
    public class MeridianSearchPropertyComponent:ComponentBase
    {
        /// <summary>
        /// S3Button on the top-level Mask object, a sibling of MainArea and not part of it.
        /// </summary>
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button closeBtn;
        /// <summary>
        /// The line image, title text and close button are all children of MainArea/TopContain.
        /// </summary>
        [HideInInspector]
        public Image lineImg;
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public GameObject mainArea;
        [HideInInspector]
        public GameObject topContain;
        /// <summary>
        /// desList, viewport and content form one parent-to-child chain under MainArea/Container.
        /// </summary>
        [HideInInspector]
        public GameObject desList;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// Despite its name, this is the ToggleGroupEX component on MainArea/Container, the parent
        /// of DesList, and not a GameObject.
        /// </summary>
        [HideInInspector]
        public ToggleGroupEX container;
        /// <summary>
        /// Same lookup pattern as the other constructors: one missing path throws and aborts
        /// construction.
        /// </summary>
        public MeridianSearchPropertyComponent(Transform transform):base(transform)
        {
        mask=mTransform.Find("Mask").GetComponent<S3Button>();
        closeBtn=mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
        lineImg=mTransform.Find("MainArea/TopContain/lineImg").GetComponent<Image>();
        title_Txt=mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();
        mainArea=mTransform.Find("MainArea").gameObject;
        topContain=mTransform.Find("MainArea/TopContain").gameObject;
        desList=mTransform.Find("MainArea/Container/DesList").gameObject;
        viewport=mTransform.Find("MainArea/Container/DesList/Viewport").gameObject;
        content=mTransform.Find("MainArea/Container/DesList/Viewport/Content").gameObject;
        // The last lookup fetches the component from the object that desList and its children sit
        // under.
        container=mTransform.Find("MainArea/Container").GetComponent<ToggleGroupEX>();
        }
    }
    /// <summary>
    /// Holds the references for the detail view: a Di backdrop with the role image and its acupoint
    /// container, a TopContainer with cost, search and help controls, and a
    /// TabInfo/Content/Meridian panel with level texts and action buttons.
    /// </summary>
    public class MeridianViewComponent:ComponentBase
    {
        /// <summary>
        /// cos_img and cost_bg_img are S3Buttons despite their names: cos_img sits under
        /// MeridianBtns with its children costicon and costnum, and cost_bg_img sits under
        /// TopContainer with cost_icon_img and cost_num_txt.
        /// </summary>
        [HideInInspector]
        public S3Button cos_img;
        [HideInInspector]
        public S3Button fastAutoBtn;
        [HideInInspector]
        public S3Button stopBtn;
        [HideInInspector]
        public S3Button upBtn;
        [HideInInspector]
        public S3Button autoBtn;
        [HideInInspector]
        public S3Button cost_bg_img;
        [HideInInspector]
        public S3Button searchBtn;
        [HideInInspector]
        public S3Button help_Btn;
        [HideInInspector]
        public Image starMaxImg;
        [HideInInspector]
        public Image cost_icon_img;
        /// <summary>
        /// This is AutoBtn's HD child; the HD children of UpBtn and FastAutoBtn are stored in
        /// UpBtnHDI and FastAutoBtnHDI.
        /// </summary>
        [HideInInspector]
        public Image hD;
        /// <summary>
        /// Under condition_group, which is itself an Image, tick1_img is a child of condition1_img
        /// and tick2_img is a child of condition2_img, while both condition texts are direct
        /// children of the group.
        /// </summary>
        [HideInInspector]
        public Image condition2_img;
        [HideInInspector]
        public Image tick1_img;
        [HideInInspector]
        public Image condition1_img;
        [HideInInspector]
        public Image condition_group;
        [HideInInspector]
        public Image costicon;
        [HideInInspector]
        public Image searchIcon;
        [HideInInspector]
        public Image tick2_img;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image equipBg;
        /// <summary>
        /// Image nested at Di/EquipBg/MeridianTab/role, a sibling of the acupoints object.
        /// </summary>
        [HideInInspector]
        public Image role;
        [HideInInspector]
        public Image meridianShow_bg2;
        [HideInInspector]
        public Image meridianshow_bg;
        /// <summary>
        /// Parent image of both show backgrounds and of MeridianArrlist; the two level texts sit
        /// one under each background.
        /// </summary>
        [HideInInspector]
        public Image meridianShowAtt;
        [HideInInspector]
        public Image meridiantitle;
        [HideInInspector]
        public Image meridianBg;
        [HideInInspector]
        public Image TopContainerLineI;
        [HideInInspector]
        public Image UpBtnHDI;
        [HideInInspector]
        public Image FastAutoBtnHDI;
        [HideInInspector]
        public Text searchTxt;
        [HideInInspector]
        public Text up_txt;
        [HideInInspector]
        public Text stop_txt;
        [HideInInspector]
        public Text condition2_txt;
        [HideInInspector]
        public Text condition1_txt;
        [HideInInspector]
        public Text meridian_txt;
        [HideInInspector]
        public Text costnum;
        [HideInInspector]
        public Text meridiannextLevel_txt;
        [HideInInspector]
        public Text fastAuto_txt;
        [HideInInspector]
        public Text meridianLevel_txt;
        [HideInInspector]
        public Text cost_num_txt;
        [HideInInspector]
        public Text auto_txt;
        [HideInInspector]
        public Text maxtxt;
        [HideInInspector]
        public Text group_Txt;
        [HideInInspector]
        public GameObject meridianTab;
        [HideInInspector]
        public GameObject acupoints;
        [HideInInspector]
        public GameObject meridian;
        [HideInInspector]
        public GameObject tabInfo;
        [HideInInspector]
        public GameObject max;
        /// <summary>
        /// TabInfo/Content; this is a different object from VIewportContent, which is the Content
        /// under MeridianArrlist/VIewport.
        /// </summary>
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject meridianArrlist;
        /// <summary>
        /// The path spells the segment VIewport with a capital I, so it must keep that spelling to
        /// match the hierarchy.
        /// </summary>
        [HideInInspector]
        public GameObject vIewport;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject meridianBtns;
        [HideInInspector]
        public GameObject VIewportContent;
        /// <summary>
        /// Resolves all the view's fields from fixed paths; a missing object or component throws
        /// here, before any field is used.
        /// </summary>
        public MeridianViewComponent(Transform transform):base(transform)
        {
        cos_img=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/cos_img").GetComponent<S3Button>();
        fastAutoBtn=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/FastAutoBtn").GetComponent<S3Button>();
        // stopBtn and upBtn are direct children of Meridian, unlike the auto, fast-auto and cost
        // buttons, which sit inside MeridianBtns.
        stopBtn=mTransform.Find("TabInfo/Content/Meridian/StopBtn").GetComponent<S3Button>();
        upBtn=mTransform.Find("TabInfo/Content/Meridian/UpBtn").GetComponent<S3Button>();
        autoBtn=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/AutoBtn").GetComponent<S3Button>();
        cost_bg_img=mTransform.Find("TopContainer/cost_bg_img").GetComponent<S3Button>();
        searchBtn=mTransform.Find("TopContainer/SearchBtn").GetComponent<S3Button>();
        help_Btn=mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
        starMaxImg=mTransform.Find("TabInfo/Content/Meridian/Max/StarMaxImg").GetComponent<Image>();
        cost_icon_img=mTransform.Find("TopContainer/cost_bg_img/cost_icon_img").GetComponent<Image>();
        hD=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/AutoBtn/HD").GetComponent<Image>();
        condition2_img=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group/condition2_img").GetComponent<Image>();
        tick1_img=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group/condition1_img/tick1_img").GetComponent<Image>();
        condition1_img=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group/condition1_img").GetComponent<Image>();
        condition_group=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group").GetComponent<Image>();
        costicon=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/cos_img/costicon").GetComponent<Image>();
        searchIcon=mTransform.Find("TopContainer/SearchBtn/SearchIcon").GetComponent<Image>();
        tick2_img=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group/condition2_img/tick2_img").GetComponent<Image>();
        // Di is searched directly under mTransform and is the root of the equip background, role
        // and acupoint branch.
        di=mTransform.Find("Di").GetComponent<Image>();
        equipBg=mTransform.Find("Di/EquipBg").GetComponent<Image>();
        role=mTransform.Find("Di/EquipBg/MeridianTab/role").GetComponent<Image>();
        meridianShow_bg2=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/MeridianShow_bg2").GetComponent<Image>();
        meridianshow_bg=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/Meridianshow_bg").GetComponent<Image>();
        meridianShowAtt=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt").GetComponent<Image>();
        meridiantitle=mTransform.Find("TabInfo/Content/Meridian/Meridiantitle").GetComponent<Image>();
        meridianBg=mTransform.Find("TabInfo/Content/Meridian/MeridianBg").GetComponent<Image>();
        TopContainerLineI=mTransform.Find("TopContainer/Line").GetComponent<Image>();
        UpBtnHDI=mTransform.Find("TabInfo/Content/Meridian/UpBtn/HD").GetComponent<Image>();
        FastAutoBtnHDI=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/FastAutoBtn/HD").GetComponent<Image>();
        searchTxt=mTransform.Find("TopContainer/SearchBtn/SearchTxt").GetComponent<Text>();
        up_txt=mTransform.Find("TabInfo/Content/Meridian/UpBtn/Up_txt").GetComponent<Text>();
        stop_txt=mTransform.Find("TabInfo/Content/Meridian/StopBtn/Stop_txt").GetComponent<Text>();
        condition2_txt=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group/condition2_txt").GetComponent<Text>();
        condition1_txt=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/condition_group/condition1_txt").GetComponent<Text>();
        meridian_txt=mTransform.Find("TabInfo/Content/Meridian/Meridiantitle/Meridian_txt").GetComponent<Text>();
        costnum=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/cos_img/costnum").GetComponent<Text>();
        meridiannextLevel_txt=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/Meridianshow_bg/MeridiannextLevel_txt").GetComponent<Text>();
        fastAuto_txt=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/FastAutoBtn/FastAuto_txt").GetComponent<Text>();
        meridianLevel_txt=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/MeridianShow_bg2/MeridianLevel_txt").GetComponent<Text>();
        cost_num_txt=mTransform.Find("TopContainer/cost_bg_img/cost_num_txt").GetComponent<Text>();
        auto_txt=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns/AutoBtn/Auto_txt").GetComponent<Text>();
        maxtxt=mTransform.Find("TabInfo/Content/Meridian/Max/StarMaxImg/Maxtxt").GetComponent<Text>();
        group_Txt=mTransform.Find("TopContainer/Group_Txt").GetComponent<Text>();
        meridianTab=mTransform.Find("Di/EquipBg/MeridianTab").gameObject;
        acupoints=mTransform.Find("Di/EquipBg/MeridianTab/Acupoints").gameObject;
        meridian=mTransform.Find("TabInfo/Content/Meridian").gameObject;
        tabInfo=mTransform.Find("TabInfo").gameObject;
        max=mTransform.Find("TabInfo/Content/Meridian/Max").gameObject;
        content=mTransform.Find("TabInfo/Content").gameObject;
        meridianArrlist=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/MeridianArrlist").gameObject;
        vIewport=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/MeridianArrlist/VIewport").gameObject;
        topContainer=mTransform.Find("TopContainer").gameObject;
        meridianBtns=mTransform.Find("TabInfo/Content/Meridian/MeridianBtns").gameObject;
        // The last lookup reaches four levels under Meridian to the scroll list's Content.
        VIewportContent=mTransform.Find("TabInfo/Content/Meridian/MeridianShowAtt/MeridianArrlist/VIewport/Content").gameObject;
        }
    }

}
