/*
 * Collects references to the skill screen's widgets. The constructor resolves each one once by a
 * child path under mTransform and stores it in a public field. The widgets fall into three groups:
 * TopContainer with the point and coin displays, BotContainer with the master button, HD images,
 * race toggle group and slider, and Skill_Grp at the root. No behavior lives here; screen logic
 * reads and updates these fields. If any path is missing from the prefab, Transform.Find returns
 * null and the chained GetComponent or gameObject access throws, which stops construction.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;

namespace HotUpdate.Play
{
    //界面UI细节
    public class SkillComponent : ComponentBase
    {
        /// <summary>
        /// point and coin are S3Buttons whose parts are found separately below. point_Ima, bg_Ima
        /// and pointTxt sit under Point, and coin_Ima, CoinBg_ImaI and coin_Txt sit under Coin.
        /// </summary>
        [HideInInspector]
        public S3Button point;
        [HideInInspector]
        public S3Button coin;
        [HideInInspector]
        public S3Button master_Btn;
        /// <summary>
        /// hD1 to hD6 are all children of BotContainer/HDGroup, so deactivating hDGroup hides all
        /// six at once.
        /// </summary>
        [HideInInspector]
        public Image hD6;
        [HideInInspector]
        public Image icon_Ima;
        [HideInInspector]
        public Image hD5;
        [HideInInspector]
        public Image skill_bg;
        [HideInInspector]
        public Image master_Btn_HD;
        [HideInInspector]
        public Image master_btn_icon;
        [HideInInspector]
        public Image icon_bg;
        [HideInInspector]
        public Image e_Ima;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image hD1;
        [HideInInspector]
        public Image hD2;
        [HideInInspector]
        public Image coin_Ima;
        [HideInInspector]
        public Image hD3;
        [HideInInspector]
        public Image hD4;
        [HideInInspector]
        public Image point_Ima;
        [HideInInspector]
        public Image bg_Ima;
        /// <summary>
        /// slider is read as a plain Image, not a Slider component, so only Image members can be
        /// reached through it.
        /// </summary>
        [HideInInspector]
        public Image slider;
        [HideInInspector]
        public Image kuang;
        /// <summary>
        /// Every numbered ToggleEx image field below is looked up with the same
        /// BotContainer/Race_ToggleGroup/ToggleEx path plus Kuang, Icon_Ima or E_Ima. The same path
        /// yields the same Transform each time, so each variant holds the same Image as kuang,
        /// icon_Ima or e_Ima, not one per toggle.
        /// </summary>
        [HideInInspector]
        public Image ToggleExKuangI;
        [HideInInspector]
        public Image ToggleExIcon_ImaI;
        [HideInInspector]
        public Image ToggleExE_ImaI;
        /// <summary>
        /// CoinBg_ImaI is the Bg_Ima found under Coin, while bg_Ima is the one under Point.
        /// </summary>
        [HideInInspector]
        public Image CoinBg_ImaI;
        [HideInInspector]
        public Image ToggleExIcon_ImaI1;
        [HideInInspector]
        public Image ToggleExE_ImaI1;
        [HideInInspector]
        public Image ToggleExKuangI1;
        [HideInInspector]
        public Image ToggleExE_ImaI2;
        [HideInInspector]
        public Image ToggleExKuangI2;
        [HideInInspector]
        public Image ToggleExIcon_ImaI2;
        [HideInInspector]
        public Image ToggleExKuangI3;
        [HideInInspector]
        public Image ToggleExIcon_ImaI3;
        [HideInInspector]
        public Image ToggleExE_ImaI3;
        [HideInInspector]
        public Image ToggleExIcon_ImaI4;
        [HideInInspector]
        public Image ToggleExE_ImaI4;
        [HideInInspector]
        public Image ToggleExKuangI4;
        [HideInInspector]
        public Text coin_Txt;
        [HideInInspector]
        public Text master_Btn_Txt;
        [HideInInspector]
        public Text pointTxt;
        /// <summary>
        /// Every path in this class except Skill_Grp starts under TopContainer or BotContainer, the
        /// nodes kept in topContainer and botContainer.
        /// </summary>
        [HideInInspector]
        public GameObject skill_Grp;
        [HideInInspector]
        public GameObject hDGroup;
        [HideInInspector]
        public GameObject botContainer;
        [HideInInspector]
        public GameObject toggleEx;
        [HideInInspector]
        public GameObject topContainer;
        /// <summary>
        /// toggleEx and all five Race_ToggleGroupToggleEx fields resolve one path and so hold the
        /// same GameObject; a SetActive through any of them affects what the others refer to.
        /// </summary>
        [HideInInspector]
        public GameObject Race_ToggleGroupToggleEx;
        [HideInInspector]
        public GameObject Race_ToggleGroupToggleEx1;
        [HideInInspector]
        public GameObject Race_ToggleGroupToggleEx2;
        [HideInInspector]
        public GameObject Race_ToggleGroupToggleEx3;
        [HideInInspector]
        public GameObject Race_ToggleGroupToggleEx4;
        /// <summary>
        /// race_ToggleGroup is the ToggleGroupEX on the toggle container, which is the parent of
        /// the ToggleEx node that the toggle fields point at.
        /// </summary>
        [HideInInspector]
        public ToggleGroupEX race_ToggleGroup;
        /// <summary>
        /// ComponentBase's constructor runs before this body, and every path below is resolved
        /// relative to mTransform.
        /// </summary>
        public SkillComponent(Transform transform) : base(transform)
        {
            this.point = this.mTransform.Find(@"TopContainer/Point").GetComponent<S3Button>();
            this.coin = this.mTransform.Find(@"TopContainer/Coin").GetComponent<S3Button>();
            this.master_Btn = this.mTransform.Find(@"BotContainer/Master_Btn").GetComponent<S3Button>();
            this.hD6 = this.mTransform.Find(@"BotContainer/HDGroup/HD6").GetComponent<Image>();
            this.icon_Ima = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Icon_Ima").GetComponent<Image>();
            this.hD5 = this.mTransform.Find(@"BotContainer/HDGroup/HD5").GetComponent<Image>();
            this.skill_bg = this.mTransform.Find(@"BotContainer/Skill_bg").GetComponent<Image>();
            // master_Btn_HD, Icon_bg and master_btn_icon are nested under Master_Btn, with
            // master_btn_icon one level deeper inside Icon_bg, so moving Icon_bg in the prefab
            // breaks two lookups.
            this.master_Btn_HD = this.mTransform.Find(@"BotContainer/Master_Btn/Master_Btn_HD").GetComponent<Image>();
            this.master_btn_icon = this.mTransform.Find(@"BotContainer/Master_Btn/Icon_bg/master_btn_icon").GetComponent<Image>();
            this.icon_bg = this.mTransform.Find(@"BotContainer/Master_Btn/Icon_bg").GetComponent<Image>();
            this.e_Ima = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/E_Ima").GetComponent<Image>();
            this.bg = this.mTransform.Find(@"BotContainer/Bg").GetComponent<Image>();
            this.hD1 = this.mTransform.Find(@"BotContainer/HDGroup/HD1").GetComponent<Image>();
            this.hD2 = this.mTransform.Find(@"BotContainer/HDGroup/HD2").GetComponent<Image>();
            this.coin_Ima = this.mTransform.Find(@"TopContainer/Coin/Coin_Ima").GetComponent<Image>();
            this.hD3 = this.mTransform.Find(@"BotContainer/HDGroup/HD3").GetComponent<Image>();
            this.hD4 = this.mTransform.Find(@"BotContainer/HDGroup/HD4").GetComponent<Image>();
            this.point_Ima = this.mTransform.Find(@"TopContainer/Point/Point_Ima").GetComponent<Image>();
            this.bg_Ima = this.mTransform.Find(@"TopContainer/Point/Bg_Ima").GetComponent<Image>();
            this.slider = this.mTransform.Find(@"BotContainer/Slider").GetComponent<Image>();
            this.kuang = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Kuang").GetComponent<Image>();
            // This uses the same path as the kuang lookup just above, so both fields get the same
            // Image.
            this.ToggleExKuangI = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Kuang").GetComponent<Image>();
            this.ToggleExIcon_ImaI = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Icon_Ima").GetComponent<Image>();
            this.ToggleExE_ImaI = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/E_Ima").GetComponent<Image>();
            this.CoinBg_ImaI = this.mTransform.Find(@"TopContainer/Coin/Bg_Ima").GetComponent<Image>();
            // From here the variants with suffixes 1 to 4 repeat the three ToggleEx paths used
            // earlier. No assignment reads another field, so the order of these lines does not
            // matter.
            this.ToggleExIcon_ImaI1 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Icon_Ima").GetComponent<Image>();
            this.ToggleExE_ImaI1 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/E_Ima").GetComponent<Image>();
            this.ToggleExKuangI1 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Kuang").GetComponent<Image>();
            this.ToggleExE_ImaI2 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/E_Ima").GetComponent<Image>();
            this.ToggleExKuangI2 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Kuang").GetComponent<Image>();
            this.ToggleExIcon_ImaI2 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Icon_Ima").GetComponent<Image>();
            this.ToggleExKuangI3 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Kuang").GetComponent<Image>();
            this.ToggleExIcon_ImaI3 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Icon_Ima").GetComponent<Image>();
            this.ToggleExE_ImaI3 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/E_Ima").GetComponent<Image>();
            this.ToggleExIcon_ImaI4 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Icon_Ima").GetComponent<Image>();
            this.ToggleExE_ImaI4 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/E_Ima").GetComponent<Image>();
            this.ToggleExKuangI4 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx/Kuang").GetComponent<Image>();
            this.coin_Txt = this.mTransform.Find(@"TopContainer/Coin/Coin_Txt").GetComponent<Text>();
            this.master_Btn_Txt = this.mTransform.Find(@"BotContainer/Master_Btn/Master_Btn_Txt").GetComponent<Text>();
            this.pointTxt = this.mTransform.Find(@"TopContainer/Point/PointTxt").GetComponent<Text>();
            // Skill_Grp is found at the root, not under either container, so deactivating
            // topContainer or botContainer does not affect it.
            this.skill_Grp = this.mTransform.Find(@"Skill_Grp").gameObject;
            this.hDGroup = this.mTransform.Find(@"BotContainer/HDGroup").gameObject;
            this.botContainer = this.mTransform.Find(@"BotContainer").gameObject;
            this.toggleEx = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx").gameObject;
            this.topContainer = this.mTransform.Find(@"TopContainer").gameObject;
            this.Race_ToggleGroupToggleEx = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx").gameObject;
            this.Race_ToggleGroupToggleEx1 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx").gameObject;
            this.Race_ToggleGroupToggleEx2 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx").gameObject;
            this.Race_ToggleGroupToggleEx3 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx").gameObject;
            this.Race_ToggleGroupToggleEx4 = this.mTransform.Find(@"BotContainer/Race_ToggleGroup/ToggleEx").gameObject;
            // The toggle group is fetched last, but each lookup is independent, so moving this
            // line earlier changes nothing.
            this.race_ToggleGroup = this.mTransform.Find(@"BotContainer/Race_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }

    
}
