/*
 * Caches the interactive and display elements of a full screen in public fields. These are five
 * S3Buttons, background and container images, a Map scroll area, rank, state and timer texts, and
 * a Situation block. The constructor is the only code here: it looks each node up by path under
 * mTransform once. Wiring button handlers and writing text are left to other code. Paths reach up
 * to three levels deep, so the fields depend on the exact hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdMainComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button ruleBtn;
        [HideInInspector]
        public S3Button perRankBtn;
        [HideInInspector]
        public S3Button curRankBtn;
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public S3Button signUpBtn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image topContainer;
        [HideInInspector]
        public Image rankBg;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image content;
        [HideInInspector]
        public Text guildRankTxt;
        [HideInInspector]
        public Text guildRank;
        [HideInInspector]
        public Text perRankTxt;
        [HideInInspector]
        public Text curRankTxt;
        [HideInInspector]
        public Text tips;
        [HideInInspector]
        public Text signUpBtnTxt;
        [HideInInspector]
        public Text state;
        [HideInInspector]
        public Text personRank;
        [HideInInspector]
        public Text timeTxt;
        [HideInInspector]
        public Text timeDownTxt;
        [HideInInspector]
        public Text situationTxt;
        [HideInInspector]
        public Text ruleTxt;
        [HideInInspector]
        public Text beginTxt;
        [HideInInspector]
        public Text signTxt;
        [HideInInspector]
        public Text title;
        [HideInInspector]
        public Text stateTxt;
        [HideInInspector]
        public Text personRankTxt;
        [HideInInspector]
        public GameObject map;
        [HideInInspector]
        public GameObject situation;
        public StrongholdMainComponent(Transform transform) : base(transform)
        {
            // RuleBtn lives under TopContainer alongside RuleTxt, BeginTxt, SignTxt and Title. The
            // other four buttons are direct children of the root.
            ruleBtn = mTransform.Find("TopContainer/RuleBtn").GetComponent<S3Button>();
            perRankBtn = mTransform.Find("PerRankBtn").GetComponent<S3Button>();
            curRankBtn = mTransform.Find("CurRankBtn").GetComponent<S3Button>();
            quitBtn = mTransform.Find("QuitBtn").GetComponent<S3Button>();
            signUpBtn = mTransform.Find("SignUpBtn").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            topContainer = mTransform.Find("TopContainer").GetComponent<Image>();
            rankBg = mTransform.Find("RankBg").GetComponent<Image>();
            // viewport and content are fetched as Image, so Map/Viewport and Map/Viewport/Content
            // must each carry an Image component. Otherwise GetComponent yields null, and the
            // failure shows up only when the field is used.
            viewport = mTransform.Find("Map/Viewport").GetComponent<Image>();
            content = mTransform.Find("Map/Viewport/Content").GetComponent<Image>();
            // guildRank and guildRankTxt are parent and child, and so are personRank and
            // personRankTxt. Both pairs have RankBg as their ancestor.
            guildRankTxt = mTransform.Find("RankBg/GuildRank/GuildRankTxt").GetComponent<Text>();
            guildRank = mTransform.Find("RankBg/GuildRank").GetComponent<Text>();
            perRankTxt = mTransform.Find("PerRankBtn/PerRankTxt").GetComponent<Text>();
            curRankTxt = mTransform.Find("CurRankBtn/CurRankTxt").GetComponent<Text>();
            tips = mTransform.Find("Tips").GetComponent<Text>();
            signUpBtnTxt = mTransform.Find("SignUpBtn/SignUpBtnTxt").GetComponent<Text>();
            state = mTransform.Find("State").GetComponent<Text>();
            personRank = mTransform.Find("RankBg/PersonRank").GetComponent<Text>();
            // timeTxt lives on a child node of timeDownTxt, so these are two separate Text
            // components on nested nodes.
            timeTxt = mTransform.Find("TimeDownTxt/TimeTxt").GetComponent<Text>();
            timeDownTxt = mTransform.Find("TimeDownTxt").GetComponent<Text>();
            situationTxt = mTransform.Find("Situation/SituationTxt").GetComponent<Text>();
            ruleTxt = mTransform.Find("TopContainer/RuleTxt").GetComponent<Text>();
            beginTxt = mTransform.Find("TopContainer/BeginTxt").GetComponent<Text>();
            signTxt = mTransform.Find("TopContainer/SignTxt").GetComponent<Text>();
            title = mTransform.Find("TopContainer/Title").GetComponent<Text>();
            stateTxt = mTransform.Find("State/StateTxt").GetComponent<Text>();
            personRankTxt = mTransform.Find("RankBg/PersonRank/PersonRankTxt").GetComponent<Text>();
            // Map and Situation are kept as GameObjects, so the scroll area and the situation
            // block can each be switched on or off as a unit.
            map = mTransform.Find("Map").gameObject;
            situation = mTransform.Find("Situation").gameObject;
        }
    }
}
