/*
 * Finds the rebate panel's buttons, images, texts and container objects once, in the constructor,
 * by fixed child paths under the root transform, and exposes them as public fields for other code
 * to fill and toggle. HideInInspector keeps these code-assigned fields out of the Unity inspector,
 * so nothing set there is used. Every path is relative to the root, so the prefab hierarchy and
 * these strings must change together.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class SingleChargeRebateComponent : ComponentBase {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quitBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button prizeItem;
        [HideInInspector]
        public UnityEngine.UI.Image bg;
        [HideInInspector]
        public UnityEngine.UI.Image botIma;
        [HideInInspector]
        public UnityEngine.UI.Image viewport;
        [HideInInspector]
        public UnityEngine.UI.Image gou;
        [HideInInspector]
        public UnityEngine.UI.Image hD;
        [HideInInspector]
        public UnityEngine.UI.Image mask;
        [HideInInspector]
        public UnityEngine.UI.Image prizeIcon;
        [HideInInspector]
        public UnityEngine.UI.Text tips_txt;
        [HideInInspector]
        public UnityEngine.UI.Text time_txt;
        [HideInInspector]
        public UnityEngine.UI.Text title_txt;
        [HideInInspector]
        public UnityEngine.UI.Text numTxt;
        [HideInInspector]
        public UnityEngine.GameObject container;
        [HideInInspector]
        public UnityEngine.GameObject content;
        [HideInInspector]
        public UnityEngine.GameObject activityGroup;
        [HideInInspector]
        public UnityEngine.GameObject ActivityGroupViewport;
        [HideInInspector]
        public UnityEngine.GameObject ViewportContent;

        /// <summary>
        /// mTransform is read from the base class, and this code relies on the base(transform) call
        /// having set it before the body runs. If any path no longer exists in the prefab,
        /// Transform.Find returns null and the chained GetComponent throws NullReferenceException,
        /// failing the whole constructor.
        /// </summary>
        public SingleChargeRebateComponent(Transform transform) : base(transform) {
            quitBtn = mTransform.Find("Bg/BotIma/QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            prizeItem = mTransform.Find("Bg/PrizeItem").GetComponent<HotUpdate.UIExtern.S3Button>();
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            botIma = mTransform.Find("Bg/BotIma").GetComponent<UnityEngine.UI.Image>();
            viewport = mTransform.Find("Bg/Container/Viewport").GetComponent<UnityEngine.UI.Image>();
            // Gou is a child of Mask, so in Unity it only shows while Mask is active as well.
            gou = mTransform.Find("Bg/PrizeItem/Mask/Gou").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("Bg/PrizeItem/HD").GetComponent<UnityEngine.UI.Image>();
            mask = mTransform.Find("Bg/PrizeItem/Mask").GetComponent<UnityEngine.UI.Image>();
            prizeIcon = mTransform.Find("Bg/PrizeItem/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
            tips_txt = mTransform.Find("Bg/tips_txt").GetComponent<UnityEngine.UI.Text>();
            time_txt = mTransform.Find("Bg/time_txt").GetComponent<UnityEngine.UI.Text>();
            title_txt = mTransform.Find("Bg/title_txt").GetComponent<UnityEngine.UI.Text>();
            numTxt = mTransform.Find("Bg/PrizeItem/NumTxt").GetComponent<UnityEngine.UI.Text>();
            // These nodes are kept as GameObjects through .gameObject, so they need no particular
            // component to be found.
            container = mTransform.Find("Bg/Container").gameObject;
            content = mTransform.Find("Bg/Container/Viewport/Content").gameObject;
            activityGroup = mTransform.Find("Bg/BotIma/ActivityGroup").gameObject;
            ActivityGroupViewport = mTransform.Find("Bg/BotIma/ActivityGroup/Viewport").gameObject;
            ViewportContent = mTransform.Find("Bg/BotIma/ActivityGroup/Viewport/Content").gameObject;
        }
    }
}
