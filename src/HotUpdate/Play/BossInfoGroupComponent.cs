/*
 * Binds a boss info panel's UI hierarchy to typed fields. The constructor passes the root
 * transform to ComponentBase, then follows fixed child paths under mTransform and caches each
 * Image, Text or GameObject it finds. Every path starts at the child named Trans, which is itself
 * cached as trans, so the whole panel hangs beneath that one node. The class keeps no state
 * besides these references and defines no methods of its own. Because the base constructor runs
 * before this body, mTransform is ready for every lookup.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// BossInfoGroup组件基类
    /// </summary>
    public class BossInfoGroupComponent : ComponentBase
    {
        /// <summary>
        /// White_Bar
        /// </summary>
        [HideInInspector]
        public Image white_Bar;
        /// <summary>
        /// Name
        /// </summary>
        [HideInInspector]
        public Image name;
        /// <summary>
        /// WuxingImg
        /// </summary>
        [HideInInspector]
        public Image wuxingImg;
        /// <summary>
        /// BossHpBar
        /// </summary>
        [HideInInspector]
        public Image bossHpBar;
        /// <summary>
        /// Next_Bar
        /// </summary>
        [HideInInspector]
        public Image next_Bar;
        /// <summary>
        /// Trans_Bar
        /// </summary>
        [HideInInspector]
        public Image trans_Bar;
        /// <summary>
        /// Now_Bar
        /// </summary>
        [HideInInspector]
        public Image now_Bar;
        /// <summary>
        /// HeadIcon
        /// </summary>
        [HideInInspector]
        public Image headIcon;
        /// <summary>
        /// bossHead
        /// </summary>
        [HideInInspector]
        public Image bossHead;
        /// <summary>
        /// TimerBar
        /// </summary>
        [HideInInspector]
        public Image timerBar;
        /// <summary>
        /// TimerLightBar
        /// </summary>
        [HideInInspector]
        public Image timerLightBar;
        /// <summary>
        /// Icon
        /// </summary>
        [HideInInspector]
        public Image icon;
        /// <summary>
        /// LevelTxt
        /// </summary>
        [HideInInspector]
        public Text levelTxt;
        /// <summary>
        /// TimerTxt
        /// </summary>
        [HideInInspector]
        public Text timerTxt;
        /// <summary>
        /// HurtTxt
        /// </summary>
        [HideInInspector]
        public Text hurtTxt;
        /// <summary>
        /// Hurt
        /// </summary>
        [HideInInspector]
        public Text hurt;
        /// <summary>
        /// Hp_Bar_Txt
        /// </summary>
        [HideInInspector]
        public Text hp_Bar_Txt;
        /// <summary>
        /// Hp_Txt
        /// </summary>
        [HideInInspector]
        public Text hp_Txt;
        /// <summary>
        /// NameTxt
        /// </summary>
        [HideInInspector]
        public Text nameTxt;
        /// <summary>
        /// Timer
        /// </summary>
        [HideInInspector]
        public GameObject timer;
        /// <summary>
        /// Trans
        /// </summary>
        [HideInInspector]
        public GameObject trans;
        /// <summary>
        /// BossInfoGroupComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public BossInfoGroupComponent(Transform transform) : base(transform)
        {
            // Transform.Find takes a slash-separated path relative to mTransform, not a global
            // name. If any segment is renamed or moved, Find returns null and the chained
            // GetComponent throws, so construction stops at the first broken path.
            white_Bar = mTransform.Find("Trans/BossHpBar/White_Bar").GetComponent<Image>();
            // When the node exists but has no Image, GetComponent does not throw. It returns no
            // component, so this field stays empty and the problem only shows when the field is
            // used.
            name = mTransform.Find("Trans/Name").GetComponent<Image>();
            wuxingImg = mTransform.Find("Trans/Name/NameTxt/WuxingImg").GetComponent<Image>();
            // BossHpBar is cached as an Image and also parents White_Bar, Next_Bar, Trans_Bar,
            // Now_Bar, Hp_Bar_Txt and Hp_Txt. Renaming or moving it breaks seven lookups at once.
            bossHpBar = mTransform.Find("Trans/BossHpBar").GetComponent<Image>();
            next_Bar = mTransform.Find("Trans/BossHpBar/Next_Bar").GetComponent<Image>();
            trans_Bar = mTransform.Find("Trans/BossHpBar/Trans_Bar").GetComponent<Image>();
            now_Bar = mTransform.Find("Trans/BossHpBar/Now_Bar").GetComponent<Image>();
            headIcon = mTransform.Find("Trans/BossHead/HeadIcon").GetComponent<Image>();
            bossHead = mTransform.Find("Trans/BossHead").GetComponent<Image>();
            timerBar = mTransform.Find("Trans/TimerBar").GetComponent<Image>();
            timerLightBar = mTransform.Find("Trans/TimerBar/TimerLightBar").GetComponent<Image>();
            icon = mTransform.Find("Trans/Timer/Icon").GetComponent<Image>();
            levelTxt = mTransform.Find("Trans/LevelTxt").GetComponent<Text>();
            timerTxt = mTransform.Find("Trans/Timer/TimerTxt").GetComponent<Text>();
            hurtTxt = mTransform.Find("Trans/Hurt/HurtTxt").GetComponent<Text>();
            // Hurt is read as a Text even though it also parents HurtTxt, so both the node and its
            // child must carry a Text component.
            hurt = mTransform.Find("Trans/Hurt").GetComponent<Text>();
            hp_Bar_Txt = mTransform.Find("Trans/BossHpBar/Hp_Bar_Txt").GetComponent<Text>();
            hp_Txt = mTransform.Find("Trans/BossHpBar/Hp_Txt").GetComponent<Text>();
            nameTxt = mTransform.Find("Trans/Name/NameTxt").GetComponent<Text>();
            // Each lookup starts again from mTransform and does not depend on any earlier field,
            // so these assignments can be reordered freely.
            timer = mTransform.Find("Trans/Timer").gameObject;
            trans = mTransform.Find("Trans").gameObject;
        }
    }
}
