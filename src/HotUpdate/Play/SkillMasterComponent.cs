/*
 * Caches the skill master screen's widgets in a single constructor pass, finding each one by a
 * fixed path under mTransform and keeping an S3Button, Image, Text or the bare GameObject. The
 * paths fall into two trees. MainArea holds the top bar, the Point display and SkillPack with its
 * Viewport and Content. BotContainer holds the Tip_Des detail panel and the back button. A path
 * that no longer matches a node makes Transform.Find return null, and the chained GetComponent or
 * gameObject access throws, so the paths must follow the prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class SkillMasterComponent: ComponentBase
    {
        /// <summary>
        /// skillUp_Btn, needPoint and skillInfoBtn live in Tip_Des, goBack_Btn in Bot_Bg, and
        /// help_Btn, point and reset_Btn in MainArea.
        /// </summary>
        [HideInInspector] public S3Button skillUp_Btn;
        [HideInInspector] public S3Button needPoint;
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public S3Button point;
        [HideInInspector] public S3Button skillInfoBtn;
        [HideInInspector] public S3Button goBack_Btn;
        [HideInInspector] public S3Button reset_Btn;
        /// <summary>
        /// This is the root-level Di; the separate Di under BotContainer is held by
        /// BotContainerDiI.
        /// </summary>
        [HideInInspector] public Image di;
        [HideInInspector] public Image bot_Bg;
        [HideInInspector] public Image tipsPointIma;
        [HideInInspector] public Image level_Ima;
        [HideInInspector] public Image icon_Ima;
        [HideInInspector] public Image bigBg;
        [HideInInspector] public Image zhuBg;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image goBack_icon;
        [HideInInspector] public Image top_Ima;
        [HideInInspector] public Image point_Ima;
        [HideInInspector] public Image line;
        /// <summary>
        /// This is MainArea/Point/Bg_Ima; the Bg_Ima under NeedPoint is kept apart as
        /// NeedPointBg_ImaI.
        /// </summary>
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image skillPack;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image BotContainerDiI;
        [HideInInspector] public Image NeedPointBg_ImaI;
        /// <summary>
        /// The Line inside Tip_Des, distinct from line, which is the one under TopContainer.
        /// </summary>
        [HideInInspector] public Image Tip_DesLineI;
        [HideInInspector] public Text name_Txt;
        [HideInInspector] public Text des_Txt;
        [HideInInspector] public Text tips_Txt;
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text num_Txt;
        [HideInInspector] public Text needPointTxt;
        [HideInInspector] public Text skillUp_Txt;
        [HideInInspector] public Text level_Txt;
        /// <summary>
        /// These six hold the GameObject itself rather than a component. icon is the Tip_Des Icon
        /// node that parents icon_Ima, level_Ima, bigBg and zhuBg.
        /// </summary>
        [HideInInspector] public GameObject icon;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject tip_Des;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject content;

        public SkillMasterComponent(Transform transform): base(transform)
        {
            skillUp_Btn = mTransform.Find("BotContainer/Tip_Des/SkillUp_Btn").GetComponent<S3Button>();
            needPoint = mTransform.Find("BotContainer/Tip_Des/NeedPoint").GetComponent<S3Button>();
            help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<S3Button>();
            point = mTransform.Find("MainArea/Point").GetComponent<S3Button>();
            skillInfoBtn = mTransform.Find("BotContainer/Tip_Des/SkillInfoBtn").GetComponent<S3Button>();
            goBack_Btn = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
            // reset_Btn is a child of Point, which is itself cached as the point button, so both
            // nodes carry S3Button components.
            reset_Btn = mTransform.Find("MainArea/Point/Reset_Btn").GetComponent<S3Button>();
            di = mTransform.Find("Di").GetComponent<Image>();
            bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
            tipsPointIma = mTransform.Find("BotContainer/Tip_Des/NeedPoint/TipsPointIma").GetComponent<Image>();
            level_Ima = mTransform.Find("BotContainer/Tip_Des/Icon/Level_Ima").GetComponent<Image>();
            icon_Ima = mTransform.Find("BotContainer/Tip_Des/Icon/Icon_Ima").GetComponent<Image>();
            bigBg = mTransform.Find("BotContainer/Tip_Des/Icon/BigBg").GetComponent<Image>();
            zhuBg = mTransform.Find("BotContainer/Tip_Des/Icon/ZhuBg").GetComponent<Image>();
            bg = mTransform.Find("BotContainer/Tip_Des/Bg").GetComponent<Image>();
            goBack_icon = mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn/GoBack_icon").GetComponent<Image>();
            top_Ima = mTransform.Find("MainArea/TopContainer/Top_Ima").GetComponent<Image>();
            point_Ima = mTransform.Find("MainArea/Point/Point_Ima").GetComponent<Image>();
            line = mTransform.Find("MainArea/TopContainer/Line").GetComponent<Image>();
            bg_Ima = mTransform.Find("MainArea/Point/Bg_Ima").GetComponent<Image>();
            skillPack = mTransform.Find("MainArea/SkillPack").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/SkillPack/Viewport").GetComponent<Image>();
            BotContainerDiI = mTransform.Find("BotContainer/Di").GetComponent<Image>();
            NeedPointBg_ImaI = mTransform.Find("BotContainer/Tip_Des/NeedPoint/Bg_Ima").GetComponent<Image>();
            Tip_DesLineI = mTransform.Find("BotContainer/Tip_Des/Line").GetComponent<Image>();
            name_Txt = mTransform.Find("BotContainer/Tip_Des/Name_Txt").GetComponent<Text>();
            des_Txt = mTransform.Find("BotContainer/Tip_Des/Des_Txt").GetComponent<Text>();
            tips_Txt = mTransform.Find("BotContainer/Tip_Des/Tips_Txt").GetComponent<Text>();
            group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<Text>();
            num_Txt = mTransform.Find("MainArea/Point/Num_Txt").GetComponent<Text>();
            needPointTxt = mTransform.Find("BotContainer/Tip_Des/NeedPoint/NeedPointTxt").GetComponent<Text>();
            skillUp_Txt = mTransform.Find("BotContainer/Tip_Des/SkillUp_Btn/SkillUp_Txt").GetComponent<Text>();
            level_Txt = mTransform.Find("BotContainer/Tip_Des/Icon/Level_Ima/Level_Txt").GetComponent<Text>();
            icon = mTransform.Find("BotContainer/Tip_Des/Icon").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            tip_Des = mTransform.Find("BotContainer/Tip_Des").gameObject;
            topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            // content is the deepest node found, MainArea/SkillPack/Viewport/Content; skillPack
            // and viewport above it are cached as Images.
            content = mTransform.Find("MainArea/SkillPack/Viewport/Content").gameObject;
        }
    }
}
