/*
 * Looks up the controls of a panel under MainArea by fixed paths relative to the inherited
 * mTransform and stores them in public fields. These are a help button and a group label in the
 * top area, a quit button, five icon buttons and five images, plus the two group GameObjects that
 * contain them. All lookups run once, in the constructor.
 */
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class DungeonWuxingComponent:ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button help_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button quitBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button icon1;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button icon2;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button icon3;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button icon4;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button icon5;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image hd1;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image hd2;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image hd3;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image hd4;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image hd5;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text group_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject wuxingGroup;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject hDGroup;
        /// <summary>
        /// A path that does not exist makes Find return null, and the following GetComponent or
        /// .gameObject throws NullReferenceException, so construction fails instead of leaving
        /// fields unset.
        /// </summary>
        public DungeonWuxingComponent(UnityEngine.Transform transform):base(transform)
        {
            this.help_Btn = this.mTransform.Find("MainArea/TopContainer/Top_Ima/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.quitBtn = this.mTransform.Find("MainArea/Container/QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // The five icons are separate fields rather than an array; adding a sixth needs a new
            // field and a new lookup line. IconN and hdN share an index but sit under different
            // parents.
            this.icon1 = this.mTransform.Find("MainArea/Container/WuxingGroup/Wuxing/Icon1").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.icon2 = this.mTransform.Find("MainArea/Container/WuxingGroup/Wuxing/Icon2").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.icon3 = this.mTransform.Find("MainArea/Container/WuxingGroup/Wuxing/Icon3").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.icon4 = this.mTransform.Find("MainArea/Container/WuxingGroup/Wuxing/Icon4").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.icon5 = this.mTransform.Find("MainArea/Container/WuxingGroup/Wuxing/Icon5").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.hd1 = this.mTransform.Find("MainArea/Container/HDGroup/hd1").GetComponent<UnityEngine.UI.Image>();
            this.hd2 = this.mTransform.Find("MainArea/Container/HDGroup/hd2").GetComponent<UnityEngine.UI.Image>();
            this.hd3 = this.mTransform.Find("MainArea/Container/HDGroup/hd3").GetComponent<UnityEngine.UI.Image>();
            this.hd4 = this.mTransform.Find("MainArea/Container/HDGroup/hd4").GetComponent<UnityEngine.UI.Image>();
            this.hd5 = this.mTransform.Find("MainArea/Container/HDGroup/hd5").GetComponent<UnityEngine.UI.Image>();
            this.group_Txt = this.mTransform.Find("MainArea/TopContainer/Top_Ima/Group_Txt").GetComponent<UnityEngine.UI.Text>();
            // wuxingGroup is the grandparent of the icon buttons, which sit under
            // WuxingGroup/Wuxing, while hDGroup is the direct parent of hd1 to hd5.
            this.wuxingGroup = this.mTransform.Find("MainArea/Container/WuxingGroup").gameObject;
            this.hDGroup = this.mTransform.Find("MainArea/Container/HDGroup").gameObject;
        }
    }
}
