/*
 * Binds the revive panel and its per-entry item view to a prefab hierarchy. Each constructor
 * resolves fixed child paths once and stores the results in public fields for other code to read.
 * The classes only hold references and add no behavior or listeners. If a child node is renamed or
 * moved, its constructor throws, so these paths must match the prefab.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using Spine.Unity;
    using HotUpdate.UIExtern;
    using HotUpdate;

    /// <summary>
    /// View for the whole revive panel. It holds close, select-all and revive buttons, a cost icon
    /// and text, and a Group/Viewport/Content chain whose innermost node is kept as a GameObject.
    /// </summary>
    public class StrongholdReviveComponent : ComponentBase
    {
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button allSelectBtn;
        [HideInInspector] public S3Button reviveBtn;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image container;
        [HideInInspector] public Image line;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image costIcon;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text allSelectBtnTxt;
        [HideInInspector] public Text reviveBtnTxt;
        [HideInInspector] public Text costTxt;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject group;
        [HideInInspector] public GameObject content;
        /// <summary>
        /// Every lookup is relative to mTransform and runs in field order. When Find misses a path
        /// it returns null, so the chained GetComponent throws NullReferenceException and
        /// construction fails. A node that exists but lacks the requested component just leaves
        /// that field null.
        /// </summary>
        public StrongholdReviveComponent(Transform transform) : base(transform)
        {
            closeBtn = mTransform.Find("Container/TopContainer/CloseBtn").GetComponent<S3Button>();
            allSelectBtn = mTransform.Find("Container/ContentPanel/AllSelectBtn").GetComponent<S3Button>();
            reviveBtn = mTransform.Find("Container/ContentPanel/ReviveBtn").GetComponent<S3Button>();
            // Mask and Container sit directly under the root. Every other path descends from
            // Container, so all but Mask depend on that node existing.
            mask = mTransform.Find("Mask").GetComponent<Image>();
            container = mTransform.Find("Container").GetComponent<Image>();
            line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
            viewport = mTransform.Find("Container/ContentPanel/Group/Viewport").GetComponent<Image>();
            costIcon = mTransform.Find("Container/ContentPanel/Cost/CostIcon").GetComponent<Image>();
            titleTxt = mTransform.Find("Container/TopContainer/TitleTxt").GetComponent<Text>();
            allSelectBtnTxt = mTransform.Find("Container/ContentPanel/AllSelectBtn/AllSelectBtnTxt").GetComponent<Text>();
            reviveBtnTxt = mTransform.Find("Container/ContentPanel/ReviveBtn/ReviveBtnTxt").GetComponent<Text>();
            costTxt = mTransform.Find("Container/ContentPanel/Cost/CostTxt").GetComponent<Text>();
            // These three are stored as GameObjects, so no particular component is required on
            // those nodes.
            topContainer = mTransform.Find("Container/TopContainer").gameObject;
            group = mTransform.Find("Container/ContentPanel/Group").gameObject;
            content = mTransform.Find("Container/ContentPanel/Group/Viewport/Content").gameObject;
        }
    }

    /// <summary>
    /// Per-entry view that is built from an item Transform, with every path rooted at its Info
    /// child.
    /// </summary>
    public class StrongholdReviveItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button info;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image star;
        [HideInInspector] public Image gou;
        [HideInInspector] public Text starTxt;
        [HideInInspector] public Text quaTxt;
        [HideInInspector] public Text time;
        public StrongholdReviveItemComponent(Transform transform) : base(transform)
        {
            // Info is both the clickable S3Button and the parent of every other part, so a missing
            // Info node fails this first lookup before any later field is set.
            info = mTransform.Find("Info").GetComponent<S3Button>();
            icon = mTransform.Find("Info/icon").GetComponent<Image>();
            mask = mTransform.Find("Info/Mask").GetComponent<Image>();
            star = mTransform.Find("Info/Star").GetComponent<Image>();
            gou = mTransform.Find("Info/Gou").GetComponent<Image>();
            starTxt = mTransform.Find("Info/Star/StarTxt").GetComponent<Text>();
            quaTxt = mTransform.Find("Info/QuaTxt").GetComponent<Text>();
            time = mTransform.Find("Info/Time").GetComponent<Text>();
        }
    }
}
