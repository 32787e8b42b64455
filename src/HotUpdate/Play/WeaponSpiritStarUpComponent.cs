/*
 * Holds references to the star-up popup's widgets, looked up once by fixed child paths in the
 * constructor. Almost everything lives under MainArea; mask and EffectPoint sit directly under the
 * root, so they lie outside MainArea's layout and visibility. The fields are public for the window
 * code and hidden from the inspector.
 */
namespace HotUpdate.Play
{
    public class WeaponSpiritStarUpComponent : ComponentBase
    {
        /// <summary>
        /// Root-level button, separate from MainArea.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mask;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button info_btn;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject title_Grp;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject mainArea;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effectPoint;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject starInfo;
        /// <summary>
        /// Inner skill_group node nested inside the outer one; the Image field skill_group refers
        /// to the outer node.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject skill_groupSkill_group;
        /// <summary>
        /// Child of skill_txt and parent of skill_ad_txt, so hiding skill_txt also hides the arrow
        /// and its text.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image up_arrow_img;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image race_img;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image skill_group;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image starBg_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image arrow;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image light;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image topBg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image StarInfoStarBg_ImaI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image StarBg_ImaBgI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text title_Txt;
        /// <summary>
        /// Star1_Tm and Star2_Tm are siblings under StarBg_Ima/bg.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text star1_Tm;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text skill_ad_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text star2_Tm;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text skill_title_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text skill_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text closeTxt;
        /// <summary>
        /// Each path is resolved from mTransform; a missing node makes Find return null and the
        /// following GetComponent throw, so any prefab rename must be made here too.
        /// </summary>
        public WeaponSpiritStarUpComponent(UnityEngine.Transform transform) : base(transform)
        {
            mask = mTransform.Find("mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            info_btn = mTransform.Find("MainArea/skill_group/info_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            up_arrow_img = mTransform.Find("MainArea/skill_group/skill_group/skill_txt/up_arrow_img").GetComponent<UnityEngine.UI.Image>();
            race_img = mTransform.Find("MainArea/skill_group/race_bg_img/race_img").GetComponent<UnityEngine.UI.Image>();
            skill_group = mTransform.Find("MainArea/skill_group").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("MainArea/StarInfo/StarBg_Ima/bg").GetComponent<UnityEngine.UI.Image>();
            starBg_Ima = mTransform.Find("MainArea/StarInfo/StarBg_Ima").GetComponent<UnityEngine.UI.Image>();
            arrow = mTransform.Find("MainArea/StarInfo/Arrow").GetComponent<UnityEngine.UI.Image>();
            light = mTransform.Find("MainArea/Light").GetComponent<UnityEngine.UI.Image>();
            topBg = mTransform.Find("MainArea/TopBg").GetComponent<UnityEngine.UI.Image>();
            StarInfoStarBg_ImaI = mTransform.Find("MainArea/StarInfo/StarBg_Ima").GetComponent<UnityEngine.UI.Image>();
            StarBg_ImaBgI = mTransform.Find("MainArea/StarInfo/StarBg_Ima/bg").GetComponent<UnityEngine.UI.Image>();
            title_Txt = mTransform.Find("MainArea/Title_Grp/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            star1_Tm = mTransform.Find("MainArea/StarInfo/StarBg_Ima/bg/Star1_Tm").GetComponent<UnityEngine.UI.Text>();
            skill_ad_txt = mTransform.Find("MainArea/skill_group/skill_group/skill_txt/up_arrow_img/skill_ad_txt").GetComponent<UnityEngine.UI.Text>();
            star2_Tm = mTransform.Find("MainArea/StarInfo/StarBg_Ima/bg/Star2_Tm").GetComponent<UnityEngine.UI.Text>();
            skill_title_txt = mTransform.Find("MainArea/skill_group/skill_title_txt").GetComponent<UnityEngine.UI.Text>();
            skill_txt = mTransform.Find("MainArea/skill_group/skill_group/skill_txt").GetComponent<UnityEngine.UI.Text>();
            closeTxt = mTransform.Find("MainArea/closeTxt").GetComponent<UnityEngine.UI.Text>();
            // title_Grp and starInfo are parents of text and image fields above, so toggling them
            // also hides those children.
            title_Grp = mTransform.Find("MainArea/Title_Grp").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            // EffectPoint is looked up from the root, not from MainArea.
            effectPoint = mTransform.Find("EffectPoint").gameObject;
            starInfo = mTransform.Find("MainArea/StarInfo").gameObject;
            skill_groupSkill_group = mTransform.Find("MainArea/skill_group/skill_group").gameObject;
        }
    }
}
