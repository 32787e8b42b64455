/*
 * Maps a two-sided versus view onto typed fields. The constructor resolves every Image, Text and
 * GameObject by a fixed path under the transform kept by ComponentBase. TopContainer holds a
 * TVsIcon plus mirrored TLeft and TRight halves, each with a head frame, an HP bar with its light
 * bar, and a bar text. MidContainer holds a VsIcon, an Effect node, and mirrored Left and Right
 * halves, each with a head frame, a name text and a score group. Field names mirror each other by
 * an l or r prefix, with an extra T for the top copies.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// ConquerDungeon组件基类
    /// </summary>
    public class ConquerDungeonComponent : ComponentBase
    {
        /// <summary>
        /// TVsIcon
        /// </summary>
        [HideInInspector]
        public Image tVsIcon;
        /// <summary>
        /// VsIcon
        /// </summary>
        [HideInInspector]
        public Image vsIcon;
        /// <summary>
        /// Left
        /// </summary>
        [HideInInspector]
        public Image left;
        /// <summary>
        /// LTitleIcon
        /// </summary>
        [HideInInspector]
        public Image lTitleIcon;
        /// <summary>
        /// RTitleIcon
        /// </summary>
        [HideInInspector]
        public Image rTitleIcon;
        /// <summary>
        /// LScoreIcon
        /// </summary>
        [HideInInspector]
        public Image lScoreIcon;
        /// <summary>
        /// Right
        /// </summary>
        [HideInInspector]
        public Image right;
        /// <summary>
        /// RTTitleIcon
        /// </summary>
        [HideInInspector]
        public Image rTTitleIcon;
        /// <summary>
        /// RTKuang
        /// </summary>
        [HideInInspector]
        public Image rTKuang;
        /// <summary>
        /// RTopHeadIcon
        /// </summary>
        [HideInInspector]
        public Image rTopHeadIcon;
        /// <summary>
        /// LHeadIcon
        /// </summary>
        [HideInInspector]
        public Image lHeadIcon;
        /// <summary>
        /// RLightBar
        /// </summary>
        [HideInInspector]
        public Image rLightBar;
        /// <summary>
        /// RScoreIcon
        /// </summary>
        [HideInInspector]
        public Image rScoreIcon;
        /// <summary>
        /// RHeadIcon
        /// </summary>
        [HideInInspector]
        public Image rHeadIcon;
        /// <summary>
        /// LTTitleIcon
        /// </summary>
        [HideInInspector]
        public Image lTTitleIcon;
        /// <summary>
        /// LTKuang
        /// </summary>
        [HideInInspector]
        public Image lTKuang;
        /// <summary>
        /// LTopHeadIcon
        /// </summary>
        [HideInInspector]
        public Image lTopHeadIcon;
        /// <summary>
        /// LLightBar
        /// </summary>
        [HideInInspector]
        public Image lLightBar;
        /// <summary>
        /// LHpBar
        /// </summary>
        [HideInInspector]
        public Image lHpBar;
        /// <summary>
        /// RKuang
        /// </summary>
        [HideInInspector]
        public Image rKuang;
        /// <summary>
        /// RHpBar
        /// </summary>
        [HideInInspector]
        public Image rHpBar;
        /// <summary>
        /// LKuang
        /// </summary>
        [HideInInspector]
        public Image lKuang;
        /// <summary>
        /// RightRHeadBgI
        /// </summary>
        [HideInInspector]
        public Image RightRHeadBgI;
        /// <summary>
        /// LeftLHeadBgI
        /// </summary>
        [HideInInspector]
        public Image LeftLHeadBgI;
        /// <summary>
        /// LTitle_Txt
        /// </summary>
        [HideInInspector]
        public Text lTitle_Txt;
        /// <summary>
        /// LNameTxt
        /// </summary>
        [HideInInspector]
        public Text lNameTxt;
        /// <summary>
        /// RNameTxt
        /// </summary>
        [HideInInspector]
        public Text rNameTxt;
        /// <summary>
        /// RBarTxt
        /// </summary>
        [HideInInspector]
        public Text rBarTxt;
        /// <summary>
        /// LScoreNum
        /// </summary>
        [HideInInspector]
        public Text lScoreNum;
        /// <summary>
        /// RTTitle_Txt
        /// </summary>
        [HideInInspector]
        public Text rTTitle_Txt;
        /// <summary>
        /// LBarTxt
        /// </summary>
        [HideInInspector]
        public Text lBarTxt;
        /// <summary>
        /// LTTitle_Txt
        /// </summary>
        [HideInInspector]
        public Text lTTitle_Txt;
        /// <summary>
        /// RScoreNum
        /// </summary>
        [HideInInspector]
        public Text rScoreNum;
        /// <summary>
        /// RTitle_Txt
        /// </summary>
        [HideInInspector]
        public Text rTitle_Txt;
        /// <summary>
        /// RScore
        /// </summary>
        [HideInInspector]
        public GameObject rScore;
        /// <summary>
        /// TopContainer
        /// </summary>
        [HideInInspector]
        public GameObject topContainer;
        /// <summary>
        /// MidContainer
        /// </summary>
        [HideInInspector]
        public GameObject midContainer;
        /// <summary>
        /// TRight
        /// </summary>
        [HideInInspector]
        public GameObject tRight;
        /// <summary>
        /// TLeft
        /// </summary>
        [HideInInspector]
        public GameObject tLeft;
        /// <summary>
        /// LScore
        /// </summary>
        [HideInInspector]
        public GameObject lScore;
        /// <summary>
        /// Effect
        /// </summary>
        [HideInInspector]
        public GameObject effect;
        /// <summary>
        /// ConquerDungeonComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public ConquerDungeonComponent(Transform transform) : base(transform)
        {
            // The top strip and the middle panel each have their own VS image, TVsIcon and VsIcon,
            // held in separate fields.
            tVsIcon = mTransform.Find("TopContainer/TVsIcon").GetComponent<Image>();
            vsIcon = mTransform.Find("MidContainer/VsIcon").GetComponent<Image>();
            // Left and Right are cached as Images, and each also parents the head, name and score
            // nodes of its side.
            left = mTransform.Find("MidContainer/Left").GetComponent<Image>();
            // TopContainer/TLeft and MidContainer/Left both contain a child named LHeadBg, and
            // only the full path tells them apart. Keep the container prefix when editing these
            // strings.
            lTitleIcon = mTransform.Find("MidContainer/Left/LHeadBg/LTitleIcon").GetComponent<Image>();
            rTitleIcon = mTransform.Find("MidContainer/Right/RHeadBg/RTitleIcon").GetComponent<Image>();
            lScoreIcon = mTransform.Find("MidContainer/Left/LScore/LScoreIcon").GetComponent<Image>();
            right = mTransform.Find("MidContainer/Right").GetComponent<Image>();
            // The top right half also uses a child named RHeadBg, the same name as in the middle
            // right half. Only the TopContainer/TRight prefix selects this one.
            rTTitleIcon = mTransform.Find("TopContainer/TRight/RHeadBg/RTTitleIcon").GetComponent<Image>();
            rTKuang = mTransform.Find("TopContainer/TRight/RHeadBg/RTKuang").GetComponent<Image>();
            rTopHeadIcon = mTransform.Find("TopContainer/TRight/RHeadBg/RTopHeadIcon").GetComponent<Image>();
            lHeadIcon = mTransform.Find("MidContainer/Left/LHeadBg/LHeadIcon").GetComponent<Image>();
            // Each light bar is found through its HP bar node, so an HP bar and its light bar must
            // move together in the hierarchy.
            rLightBar = mTransform.Find("TopContainer/TRight/RHpBar/RLightBar").GetComponent<Image>();
            rScoreIcon = mTransform.Find("MidContainer/Right/RScore/RScoreIcon").GetComponent<Image>();
            rHeadIcon = mTransform.Find("MidContainer/Right/RHeadBg/RHeadIcon").GetComponent<Image>();
            lTTitleIcon = mTransform.Find("TopContainer/TLeft/LHeadBg/LTTitleIcon").GetComponent<Image>();
            lTKuang = mTransform.Find("TopContainer/TLeft/LHeadBg/LTKuang").GetComponent<Image>();
            lTopHeadIcon = mTransform.Find("TopContainer/TLeft/LHeadBg/LTopHeadIcon").GetComponent<Image>();
            lLightBar = mTransform.Find("TopContainer/TLeft/LHpBar/LLightBar").GetComponent<Image>();
            lHpBar = mTransform.Find("TopContainer/TLeft/LHpBar").GetComponent<Image>();
            rKuang = mTransform.Find("MidContainer/Right/RHeadBg/RKuang").GetComponent<Image>();
            rHpBar = mTransform.Find("TopContainer/TRight/RHpBar").GetComponent<Image>();
            lKuang = mTransform.Find("MidContainer/Left/LHeadBg/LKuang").GetComponent<Image>();
            // The head background nodes are cached only for the middle halves, under these two
            // names. The top halves' LHeadBg and RHeadBg appear only as path segments.
            RightRHeadBgI = mTransform.Find("MidContainer/Right/RHeadBg").GetComponent<Image>();
            LeftLHeadBgI = mTransform.Find("MidContainer/Left/LHeadBg").GetComponent<Image>();
            // Each title text is nested inside its title icon, so renaming a title icon node also
            // breaks the text lookup below it.
            lTitle_Txt = mTransform.Find("MidContainer/Left/LHeadBg/LTitleIcon/LTitle_Txt").GetComponent<Text>();
            lNameTxt = mTransform.Find("MidContainer/Left/LNameTxt").GetComponent<Text>();
            rNameTxt = mTransform.Find("MidContainer/Right/RNameTxt").GetComponent<Text>();
            rBarTxt = mTransform.Find("TopContainer/TRight/RBarTxt").GetComponent<Text>();
            lScoreNum = mTransform.Find("MidContainer/Left/LScore/LScoreNum").GetComponent<Text>();
            rTTitle_Txt = mTransform.Find("TopContainer/TRight/RHeadBg/RTTitleIcon/RTTitle_Txt").GetComponent<Text>();
            lBarTxt = mTransform.Find("TopContainer/TLeft/LBarTxt").GetComponent<Text>();
            lTTitle_Txt = mTransform.Find("TopContainer/TLeft/LHeadBg/LTTitleIcon/LTTitle_Txt").GetComponent<Text>();
            rScoreNum = mTransform.Find("MidContainer/Right/RScore/RScoreNum").GetComponent<Text>();
            rTitle_Txt = mTransform.Find("MidContainer/Right/RHeadBg/RTitleIcon/RTitle_Txt").GetComponent<Text>();
            // GameObject fields read the Transform's gameObject property instead of calling
            // GetComponent, so they need no particular component. A missing node still makes the
            // access throw.
            rScore = mTransform.Find("MidContainer/Right/RScore").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            midContainer = mTransform.Find("MidContainer").gameObject;
            tRight = mTransform.Find("TopContainer/TRight").gameObject;
            tLeft = mTransform.Find("TopContainer/TLeft").gameObject;
            lScore = mTransform.Find("MidContainer/Left/LScore").gameObject;
            // Effect sits directly under MidContainer, beside Left and Right, not inside either
            // half.
            effect = mTransform.Find("MidContainer/Effect").gameObject;
        }
    }
}
