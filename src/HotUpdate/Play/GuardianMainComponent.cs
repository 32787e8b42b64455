/*
 * Gathers the buttons, images, texts, group objects and tab toggle group of the guardian main
 * screen into public fields, each resolved by a fixed path under the constructor's transform. The
 * root holds a Left_Di panel with the help and cost controls and a BotContainer with the
 * two-toggle tab strip and the back button. It also holds a Model_Grp area, a FixBot role list
 * with a scroll viewport, and title_txt, TabInfoBg and tabinfo. Lookups happen once, in the
 * constructor; after that the fields are plain references for callers to configure.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using HotUpdate.UIExtern;

    public class GuardianMainComponent : ComponentBase
    {
        /// <summary>
        /// Hidden from Unity's Inspector; every field the constructor fills gets its value from a
        /// path lookup, not from Inspector wiring.
        /// </summary>
        [HideInInspector]
        public S3Button help_btn;
        /// <summary>
        /// Despite the _img suffix, this is the S3Button on Left_Di/cost_bg_img; the Image
        /// cost_icon_img and the Text cost_num_txt are its children.
        /// </summary>
        [HideInInspector]
        public S3Button cost_bg_img;
        [HideInInspector]
        public S3Button goBack_Btn;
        [HideInInspector]
        public S3Button pointResponser;
        [HideInInspector]
        public Image tabInfoBg;
        [HideInInspector]
        public Image slider_Ima;
        [HideInInspector]
        public Image bg_Di_Ima;
        [HideInInspector]
        public Image bg_Ima;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image roleListBg;
        /// <summary>
        /// Belongs to Toggle1: hD and txt are the HD image and Txt label under Toggle1, while
        /// Toggle2HDI and Toggle2TxtT are the matching pair under Toggle2.
        /// </summary>
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image bot_Bg;
        [HideInInspector]
        public Image goBack_icon;
        [HideInInspector]
        public Image cost_icon_img;
        [HideInInspector]
        public Image wuxing_biao_img;
        [HideInInspector]
        public Image name_bg_img;
        [HideInInspector]
        public Image Toggle2HDI;
        [HideInInspector]
        public Text cost_num_txt;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text name_left_txt;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text Toggle2TxtT;
        [HideInInspector]
        public GameObject toggle2;
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject slider;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject role_List;
        [HideInInspector]
        public GameObject modelParent;
        [HideInInspector]
        public GameObject model_Grp;
        [HideInInspector]
        public GameObject nonono;
        [HideInInspector]
        public GameObject toggle1;
        [HideInInspector]
        public GameObject tabinfo;
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        
        /// <summary>
        /// The base constructor runs first, so mTransform is available here. Each path is resolved
        /// on its own from mTransform, so the lookups can run in any order. If a path is missing,
        /// Find returns null and the following GetComponent or gameObject access throws, so the
        /// prefab layout must match these strings exactly.
        /// </summary>
        public GuardianMainComponent(Transform transform) : base(transform)
        {
            help_btn = mTransform.Find("Left_Di/help_btn").GetComponent<S3Button>();
            cost_bg_img = mTransform.Find("Left_Di/cost_bg_img").GetComponent<S3Button>();
            goBack_Btn = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
            // PointResponser is a sibling of ModelParent inside Model_Grp, so the button area and
            // the model container are separate objects.
            pointResponser = mTransform.Find("Model_Grp/PointResponser").GetComponent<S3Button>();
            tabInfoBg = mTransform.Find("TabInfoBg").GetComponent<Image>();
            slider_Ima = mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
            bg_Di_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
            bg_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent<Image>();
            viewport = mTransform.Find("FixBot/Role_List/Viewport").GetComponent<Image>();
            roleListBg = mTransform.Find("FixBot/RoleListBg").GetComponent<Image>();
            hD = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
            bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
            goBack_icon = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent<Image>();
            cost_icon_img = mTransform.Find("Left_Di/cost_bg_img/cost_icon_img").GetComponent<Image>();
            wuxing_biao_img = mTransform.Find("Left_Di/name_bg_img/wuxing_biao_img").GetComponent<Image>();
            name_bg_img = mTransform.Find("Left_Di/name_bg_img").GetComponent<Image>();
            Toggle2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
            cost_num_txt = mTransform.Find("Left_Di/cost_bg_img/cost_num_txt").GetComponent<Text>();
            title_txt = mTransform.Find("title_txt").GetComponent<Text>();
            name_left_txt = mTransform.Find("Left_Di/name_left_txt").GetComponent<Text>();
            txt = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
            Toggle2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
            toggle2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
            tab = mTransform.Find("BotContainer/Tab").gameObject;
            slider = mTransform.Find("BotContainer/Tab/Slider").gameObject;
            // Content is the child of Role_List/Viewport; viewport is held as an Image, while
            // content and role_List are held as GameObjects.
            content = mTransform.Find("FixBot/Role_List/Viewport/Content").gameObject;
            role_List = mTransform.Find("FixBot/Role_List").gameObject;
            modelParent = mTransform.Find("Model_Grp/ModelParent").gameObject;
            model_Grp = mTransform.Find("Model_Grp").gameObject;
            toggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
            tabinfo = mTransform.Find("tabinfo").gameObject;
            labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
