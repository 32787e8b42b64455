/*
 * Binds a GodsFight dungeon view to typed fields in its constructor. It finds three S3Button
 * controls, several Images and Texts, and the scroll area nodes by fixed paths under the transform
 * held by ComponentBase. TopContainer carries the status texts, a timer background with its time
 * text, a ranknum text with a nested button, and a rank list with Viewport and Content.
 * BotContainer holds the rank and rule buttons. No state exists besides these references.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// GodsFightDungeon组件基类
    /// </summary>
    public class GodsFightDungeonComponent : ComponentBase
    {
        /// <summary>
        /// rankBtn
        /// </summary>
        [HideInInspector]
        public S3Button rankBtn;
        /// <summary>
        /// ruleBtn
        /// </summary>
        [HideInInspector]
        public S3Button ruleBtn;
        /// <summary>
        /// btn
        /// </summary>
        [HideInInspector]
        public S3Button btn;
        /// <summary>
        /// TopContainer
        /// </summary>
        [HideInInspector]
        public Image topContainer;
        /// <summary>
        /// timerbg
        /// </summary>
        [HideInInspector]
        public Image timerbg;
        /// <summary>
        /// icon
        /// </summary>
        [HideInInspector]
        public Image icon;
        /// <summary>
        /// rank
        /// </summary>
        [HideInInspector]
        public Image rank;
        /// <summary>
        /// RankBtnIconI
        /// </summary>
        [HideInInspector]
        public Image rankBtnIconI;
        /// <summary>
        /// RuleBtnIconI
        /// </summary>
        [HideInInspector]
        public Image ruleBtnIconI;
        /// <summary>
        /// life
        /// </summary>
        [HideInInspector]
        public Text life;
        /// <summary>
        /// surplus
        /// </summary>
        [HideInInspector]
        public Text surplus;
        /// <summary>
        /// Score
        /// </summary>
        [HideInInspector]
        public Text score;
        /// <summary>
        /// Title
        /// </summary>
        [HideInInspector]
        public Text title;
        /// <summary>
        /// time
        /// </summary>
        [HideInInspector]
        public Text time;
        /// <summary>
        /// tip
        /// </summary>
        [HideInInspector]
        public Text tip;
        /// <summary>
        /// txt
        /// </summary>
        [HideInInspector]
        public Text txt;
        /// <summary>
        /// ranknum
        /// </summary>
        [HideInInspector]
        public Text ranknum;
        /// <summary>
        /// RankBtnTxtT
        /// </summary>
        [HideInInspector]
        public Text rankBtnTxtT;
        /// <summary>
        /// viewport
        /// </summary>
        [HideInInspector]
        public GameObject viewport;
        /// <summary>
        /// BotContainer
        /// </summary>
        [HideInInspector]
        public GameObject botContainer;
        /// <summary>
        /// content
        /// </summary>
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// GodsFightDungeonComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public GodsFightDungeonComponent(Transform transform) : base(transform)
        {
            // S3Button is fetched with GetComponent like the other UI types, so each button node
            // must carry an S3Button component. If it does not, the field is left empty without an
            // error here.
            rankBtn = mTransform.Find("BotContainer/rankBtn").GetComponent<S3Button>();
            ruleBtn = mTransform.Find("BotContainer/ruleBtn").GetComponent<S3Button>();
            // This button is nested under the ranknum Text node, and the icon field is found
            // through the same path, so moving btn breaks two lookups.
            btn = mTransform.Find("TopContainer/ranknum/btn").GetComponent<S3Button>();
            // TopContainer is cached as an Image, while BotContainer below is kept only as a
            // GameObject.
            topContainer = mTransform.Find("TopContainer").GetComponent<Image>();
            timerbg = mTransform.Find("TopContainer/timerbg").GetComponent<Image>();
            icon = mTransform.Find("TopContainer/ranknum/btn/icon").GetComponent<Image>();
            rank = mTransform.Find("TopContainer/rank").GetComponent<Image>();
            // Both bottom buttons contain children named icon and txt, so only the rankBtn or
            // ruleBtn segment selects which one is found.
            rankBtnIconI = mTransform.Find("BotContainer/rankBtn/icon").GetComponent<Image>();
            ruleBtnIconI = mTransform.Find("BotContainer/ruleBtn/icon").GetComponent<Image>();
            life = mTransform.Find("TopContainer/life").GetComponent<Text>();
            surplus = mTransform.Find("TopContainer/surplus").GetComponent<Text>();
            score = mTransform.Find("TopContainer/score").GetComponent<Text>();
            title = mTransform.Find("TopContainer/title").GetComponent<Text>();
            time = mTransform.Find("TopContainer/timerbg/time").GetComponent<Text>();
            tip = mTransform.Find("TopContainer/tip").GetComponent<Text>();
            // This txt field belongs to ruleBtn, while the rank button's txt is stored as
            // rankBtnTxtT.
            txt = mTransform.Find("BotContainer/ruleBtn/txt").GetComponent<Text>();
            ranknum = mTransform.Find("TopContainer/ranknum").GetComponent<Text>();
            rankBtnTxtT = mTransform.Find("BotContainer/rankBtn/txt").GetComponent<Text>();
            // Viewport and Content are cached only as GameObjects. The rank node above them is
            // held separately as the Image field rank.
            viewport = mTransform.Find("TopContainer/rank/Viewport").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            content = mTransform.Find("TopContainer/rank/Viewport/Content").gameObject;
        }
    }
}
