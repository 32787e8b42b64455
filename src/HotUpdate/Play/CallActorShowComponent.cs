/*
 * Collects the widgets of a display screen into public fields, resolved once by path when the
 * constructor runs. Besides the Mask button, the lookups reach into two branches. ShowPlane holds
 * tips text, side lines and its own background. MainPlane's MainArea holds the name, quality
 * images, a share icon and a Skill block with race images and a skill layout. Code using the
 * component reaches every piece through these fields instead of searching the hierarchy.
 */
namespace HotUpdate.Play
{
    public class CallActorShowComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mask;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image leftLine;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image sSSIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bgmark;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image botIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image rightLine;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image wuxingIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image raceIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image skillGroup;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image quaIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image shareIcon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image quaBg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image di;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image ShowPlaneBgI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text name;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text backTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject race;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject mainArea;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject tips;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject showPlane;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject botContainer;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject layout;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject skill;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject mainPlane;

        /// <summary>
        /// Lookups run relative to mTransform, inherited from ComponentBase. Any path missing from
        /// the hierarchy makes the chained GetComponent or gameObject call throw, so construction
        /// stops part way and no object is returned.
        /// </summary>
        public CallActorShowComponent(UnityEngine.Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            leftLine = mTransform.Find("ShowPlane/Tips/LeftLine").GetComponent<UnityEngine.UI.Image>();
            // SSSIma is a direct child of ShowPlane, not of Tips, so moving it inside Tips would
            // leave this path unresolved.
            sSSIma = mTransform.Find("ShowPlane/SSSIma").GetComponent<UnityEngine.UI.Image>();
            bgmark = mTransform.Find("ShowPlane/Bgmark").GetComponent<UnityEngine.UI.Image>();
            botIma = mTransform.Find("MainPlane/MainArea/Skill/BotIma").GetComponent<UnityEngine.UI.Image>();
            rightLine = mTransform.Find("ShowPlane/Tips/RightLine").GetComponent<UnityEngine.UI.Image>();
            // WuxingIma and RaceIma both sit under Skill/Race, whose GameObject is also held in
            // race, so deactivating race hides both images.
            wuxingIma = mTransform.Find("MainPlane/MainArea/Skill/Race/WuxingIma").GetComponent<UnityEngine.UI.Image>();
            raceIma = mTransform.Find("MainPlane/MainArea/Skill/Race/RaceIma").GetComponent<UnityEngine.UI.Image>();
            skillGroup = mTransform.Find("MainPlane/MainArea/Skill/SkillGroup").GetComponent<UnityEngine.UI.Image>();
            quaIma = mTransform.Find("MainPlane/MainArea/QuaIma").GetComponent<UnityEngine.UI.Image>();
            shareIcon = mTransform.Find("MainPlane/MainArea/ShareIcon").GetComponent<UnityEngine.UI.Image>();
            // Two nodes are named Bg: this field takes the one in MainPlane/MainArea, while
            // ShowPlane/Bg goes to ShowPlaneBgI below.
            bg = mTransform.Find("MainPlane/MainArea/Bg").GetComponent<UnityEngine.UI.Image>();
            quaBg = mTransform.Find("MainPlane/MainArea/QuaBg").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("MainPlane/MainArea/Di").GetComponent<UnityEngine.UI.Image>();
            ShowPlaneBgI = mTransform.Find("ShowPlane/Bg").GetComponent<UnityEngine.UI.Image>();
            // A node that exists but has no Text component leaves this field null rather than
            // throwing, so that failure only shows when the field is first used.
            name = mTransform.Find("MainPlane/MainArea/Name").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("ShowPlane/Tips/Txt").GetComponent<UnityEngine.UI.Text>();
            backTxt = mTransform.Find("MainPlane/BotContainer/BackTxt").GetComponent<UnityEngine.UI.Text>();
            race = mTransform.Find("MainPlane/MainArea/Skill/Race").gameObject;
            mainArea = mTransform.Find("MainPlane/MainArea").gameObject;
            tips = mTransform.Find("ShowPlane/Tips").gameObject;
            showPlane = mTransform.Find("ShowPlane").gameObject;
            botContainer = mTransform.Find("MainPlane/BotContainer").gameObject;
            // Layout is nested inside SkillGroup, whose Image is held separately in skillGroup, so
            // the two fields refer to different nodes.
            layout = mTransform.Find("MainPlane/MainArea/Skill/SkillGroup/Layout").gameObject;
            skill = mTransform.Find("MainPlane/MainArea/Skill").gameObject;
            mainPlane = mTransform.Find("MainPlane").gameObject;
        }
    }
}
