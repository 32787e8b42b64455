/*
 * Looks up and caches the widgets of the cost rebate panel under a given root transform, so the
 * window can reach its button, texts, images and scroll list roots through typed fields. All
 * lookups run once in the constructor, using fixed child paths below "Bg".
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CostRebateComponent : ComponentBase
    {
        /// <summary>
        /// Fields are public for code access but hidden in the Inspector; only the constructor
        /// fills them.
        /// </summary>
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image botIma;
        [HideInInspector]
        public Image ActivityGroupViewportI;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text time_txt;
        [HideInInspector]
        public Text tips_txt;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject activityGroup;
        [HideInInspector]
        public GameObject ViewportContent;

        /// <summary>
        /// Each path must exist in the prefab: Find returns null for a missing child, and the
        /// chained GetComponent or gameObject access would then throw, so a renamed node fails here
        /// at construction.
        /// </summary>
        public CostRebateComponent(Transform transform) : base(transform)
        {
            quitBtn = mTransform.Find("Bg/BotIma/QuitBtn").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            viewport = mTransform.Find("Bg/Container/Viewport").GetComponent<Image>();
            botIma = mTransform.Find("Bg/BotIma").GetComponent<Image>();
            ActivityGroupViewportI = mTransform.Find("Bg/BotIma/ActivityGroup/Viewport").GetComponent<Image>();
            title_txt = mTransform.Find("Bg/title_txt").GetComponent<Text>();
            time_txt = mTransform.Find("Bg/time_txt").GetComponent<Text>();
            tips_txt = mTransform.Find("Bg/tips_txt").GetComponent<Text>();
            container = mTransform.Find("Bg/Container").gameObject;
            content = mTransform.Find("Bg/Container/Viewport/Content").gameObject;
            activityGroup = mTransform.Find("Bg/BotIma/ActivityGroup").gameObject;
            ViewportContent = mTransform.Find("Bg/BotIma/ActivityGroup/Viewport/Content").gameObject;
        }
    }
}
