/*
 * Resolves the rule popup's child nodes into public fields once, when the view is constructed. It
 * follows the same fixed-path pattern as the revive views, and adds no behavior of its own.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using Spine.Unity;
    using HotUpdate.UIExtern;
    using HotUpdate;

    /// <summary>
    /// Holds two buttons: Mark at the root and CloseBtn in the top bar. It also keeps a
    /// ContentPanel/Content/Viewport/Content chain.
    /// </summary>
    public class StrongholdRuleComponent : ComponentBase
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public Image container;
        [HideInInspector] public Image line;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject ViewportContent;
        /// <summary>
        /// Lookups run in field order relative to mTransform. A missing path throws from the
        /// chained call, while a node lacking the requested component leaves its field null.
        /// </summary>
        public StrongholdRuleComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/TopContainer/CloseBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
            contentPanel = mTransform.Find("Container/ContentPanel").GetComponent<Image>();
            viewport = mTransform.Find("Container/ContentPanel/Content/Viewport").GetComponent<Image>();
            titleTxt = mTransform.Find("Container/TopContainer/TitleTxt").GetComponent<Text>();
            topContainer = mTransform.Find("Container/TopContainer").gameObject;
            // Two nodes are named Content. content is the outer ContentPanel/Content, and
            // ViewportContent is the inner one under Viewport, so swapping them targets the wrong
            // level.
            content = mTransform.Find("Container/ContentPanel/Content").gameObject;
            ViewportContent = mTransform.Find("Container/ContentPanel/Content/Viewport/Content").gameObject;
        }
    }
}
