/*
 * Binds the rune screen's prefab children to typed fields, so other code can use them without
 * repeated lookups. The constructor resolves each child by a fixed slash-separated path below
 * mTransform. It fetches an S3Button, Image or Text for controls, and keeps the bare GameObject
 * for containers. Renaming or moving a node in the prefab therefore breaks construction.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds references only, with no state of its own: every field is assigned once in the
    /// constructor and left public so other classes can read and wire it.
    /// </summary>
    public class RuneComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; their values come
        /// from the constructor lookups below.
        /// </summary>
        [HideInInspector] public Text upgradeAllTxt;

        [HideInInspector] public Image bot;

        [HideInInspector] public S3Button upgradeAllBtn;

        [HideInInspector] public Image hD;

        [HideInInspector] public S3Button quiBtn;

        [HideInInspector] public Image QuiBtnIconI;

        [HideInInspector] public Text searchTxt;

        [HideInInspector] public Image searchIcon;

        [HideInInspector] public S3Button leftBtn;

        [HideInInspector] public Text name;

        [HideInInspector] public Image progressBar;

        [HideInInspector] public Text barTxt;

        [HideInInspector] public Image lightIma;

        [HideInInspector] public S3Button line;

        [HideInInspector] public Image icon;

        [HideInInspector] public S3Button rightBtn;

        [HideInInspector] public Image iconBg;

        [HideInInspector] public Image botIma;

        [HideInInspector] public S3Button help_Btn;

        [HideInInspector] public Text txt;

        [HideInInspector] public S3Button bg;

        [HideInInspector] public Image BgLineI;

        [HideInInspector] public S3Button advancBtn;

        [HideInInspector] public Text CallBtnTxtT;

        [HideInInspector] public S3Button callBtn;

        [HideInInspector] public S3Button searchBtn;

        [HideInInspector] public GameObject content;

        [HideInInspector] public Image ContainerBgI;

        [HideInInspector] public GameObject container;

        [HideInInspector] public GameObject effectPoint;

        [HideInInspector] public GameObject runeGroup;

        [HideInInspector] public Image viewport;

        [HideInInspector] public GameObject topContainer;

        /// <summary>
        /// Every path is resolved relative to mTransform, so the given Transform must be the root
        /// of the rune screen, the node that holds MainArea.
        /// </summary>
        public RuneComponent(Transform transform) : base(transform)
        {
            // If a node is missing, Find returns null and the chained GetComponent throws, which
            // aborts the constructor and leaves the remaining fields unassigned.
            bg = mTransform.Find("MainArea/TopContainer/Bg").GetComponent<S3Button>();
            line = mTransform.Find("MainArea/TopContainer/Line").GetComponent<S3Button>();
            upgradeAllBtn = mTransform.Find("MainArea/Container/Bot/UpgradeAllBtn").GetComponent<S3Button>();
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            leftBtn = mTransform.Find("MainArea/TopContainer/LeftBtn").GetComponent<S3Button>();
            rightBtn = mTransform.Find("MainArea/TopContainer/RightBtn").GetComponent<S3Button>();
            help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<S3Button>();
            advancBtn = mTransform.Find("MainArea/TopContainer/AdvancBtn").GetComponent<S3Button>();
            callBtn = mTransform.Find("MainArea/Container/Bot/CallBtn").GetComponent<S3Button>();
            searchBtn = mTransform.Find("MainArea/TopContainer/SearchBtn").GetComponent<S3Button>();
            // Some images sit under other controls, such as SearchIcon under SearchBtn and
            // LightIma under ProgressBar, so those parents must keep these children.
            progressBar = mTransform.Find("MainArea/TopContainer/ProgressBar").GetComponent<Image>();
            bot = mTransform.Find("MainArea/Container/Bot").GetComponent<Image>();
            searchIcon = mTransform.Find("MainArea/TopContainer/SearchBtn/SearchIcon").GetComponent<Image>();
            // The RuneGroup viewport is read as an Image component, so that node must carry one.
            viewport = mTransform.Find("MainArea/Container/RuneGroup/Viewport").GetComponent<Image>();
            lightIma = mTransform.Find("MainArea/TopContainer/ProgressBar/LightIma").GetComponent<Image>();
            icon = mTransform.Find("MainArea/TopContainer/IconBg/Icon").GetComponent<Image>();
            iconBg = mTransform.Find("MainArea/TopContainer/IconBg").GetComponent<Image>();
            botIma = mTransform.Find("MainArea/TopContainer/BotIma").GetComponent<Image>();
            hD = mTransform.Find("MainArea/Container/Bot/UpgradeAllBtn/HD").GetComponent<Image>();
            BgLineI = mTransform.Find("MainArea/Container/Bg/Line").GetComponent<Image>();
            ContainerBgI = mTransform.Find("MainArea/Container/Bg").GetComponent<Image>();
            QuiBtnIconI = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
            // CallBtnTxtT and txt both target a child named Txt, one under CallBtn and one under
            // AdvancBtn; only the full path tells them apart.
            upgradeAllTxt = mTransform.Find("MainArea/Container/Bot/UpgradeAllBtn/UpgradeAllTxt").GetComponent<Text>();
            searchTxt = mTransform.Find("MainArea/TopContainer/SearchBtn/SearchTxt").GetComponent<Text>();
            name = mTransform.Find("MainArea/TopContainer/Name").GetComponent<Text>();
            barTxt = mTransform.Find("MainArea/TopContainer/ProgressBar/BarTxt").GetComponent<Text>();
            txt = mTransform.Find("MainArea/TopContainer/AdvancBtn/Txt").GetComponent<Text>();
            CallBtnTxtT = mTransform.Find("MainArea/Container/Bot/CallBtn/Txt").GetComponent<Text>();
            // Containers are kept as GameObjects; content shares its parent path with the viewport
            // Image read above.
            content = mTransform.Find("MainArea/Container/RuneGroup/Viewport/Content").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
            effectPoint = mTransform.Find("MainArea/TopContainer/EffectPoint").gameObject;
            runeGroup = mTransform.Find("MainArea/Container/RuneGroup").gameObject;
            topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
        }
    }
}
