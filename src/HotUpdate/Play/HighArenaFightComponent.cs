/*
 * Binds a popup's UI hierarchy to typed fields so other code can reach its buttons, texts, images
 * and nodes without searching the hierarchy again. The constructor hands the root transform to
 * ComponentBase, then resolves every reference by path from mTransform, mostly under the PopArea
 * node. Paths cover the title, a tab strip with a slider and a toggle group, a ranking scroll
 * view, a refresh button with a cost display, and an impeach tip with its own button. All lookups
 * run once, at construction, and nothing here updates them later.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaFightComponent : ComponentBase
    {
        /// <summary>
        /// Public so the owning view can set text, sprites and visibility directly; each is null
        /// until the constructor assigns it.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image bg_Di_Ima;
        [HideInInspector]
        public UnityEngine.UI.Image popArea;
        [HideInInspector]
        public UnityEngine.UI.Image line;
        [HideInInspector]
        public UnityEngine.UI.Image bg_Ima;
        [HideInInspector]
        public UnityEngine.UI.Text name;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.UI.Text title_txt;
        [HideInInspector]
        public UnityEngine.UI.Text btn_Txt;
        [HideInInspector]
        public UnityEngine.UI.Text refresh_txt;
        [HideInInspector]
        public UnityEngine.UI.Text costCount;
        [HideInInspector]
        public UnityEngine.UI.Text impeachTxt;
        [HideInInspector]
        public UnityEngine.UI.Text ToggleTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text ToggleTxtT1;
        /// <summary>
        /// These fields keep the node itself rather than one of its components, so callers can call
        /// SetActive on it or search its children, as with content under the scroll viewport.
        /// </summary>
        [HideInInspector]
        public UnityEngine.GameObject slider;
        [HideInInspector]
        public UnityEngine.GameObject cost;
        [HideInInspector]
        public UnityEngine.GameObject toggle;
        [HideInInspector]
        public UnityEngine.GameObject content;
        [HideInInspector]
        public UnityEngine.GameObject rankingView;
        [HideInInspector]
        public UnityEngine.GameObject tab;
        [HideInInspector]
        public UnityEngine.GameObject impeachTips;
        [HideInInspector]
        public UnityEngine.GameObject LabelBtn_ToggleGroupToggle;
        [HideInInspector]
        public UnityEngine.GameObject LabelBtn_ToggleGroupToggle1;
        [HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Each Find takes a slash-separated path relative to mTransform and returns null when no
        /// child matches. GetComponent on that null throws, so a renamed or moved node stops
        /// construction at the failing line and leaves the later fields unset.
        /// </summary>
        public HighArenaFightComponent(UnityEngine.Transform transform) : base(transform)
        {
            // mask_btn is the only button outside PopArea; it is looked up directly under the
            // root.
            mask_btn = mTransform.Find("mask_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            toBtn = mTransform.Find("PopArea/ImpeachTips/ToBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            close = mTransform.Find("PopArea/close").GetComponent<HotUpdate.UIExtern.S3Button>();
            refreshBtn = mTransform.Find("PopArea/RefreshBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<UnityEngine.UI.Image>();
            slider_Ima = mTransform.Find("PopArea/Tab/Slider/Slider_Ima").GetComponent<UnityEngine.UI.Image>();
            costIma = mTransform.Find("PopArea/RefreshBtn/Cost/CostIma").GetComponent<UnityEngine.UI.Image>();
            bg_Di_Ima = mTransform.Find("PopArea/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<UnityEngine.UI.Image>();
            popArea = mTransform.Find("PopArea").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("PopArea/title_txt/line").GetComponent<UnityEngine.UI.Image>();
            bg_Ima = mTransform.Find("PopArea/Tab/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
            name = mTransform.Find("PopArea/title_txt/name").GetComponent<UnityEngine.UI.Text>();
            // txt, ToggleTxtT and ToggleTxtT1 use the identical path, so all three hold the same
            // Text object. Transform.Find follows the first child named Toggle, so a sibling with
            // the same name is never reached.
            txt = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<UnityEngine.UI.Text>();
            btn_Txt = mTransform.Find("PopArea/ImpeachTips/ToBtn/Btn_Txt").GetComponent<UnityEngine.UI.Text>();
            refresh_txt = mTransform.Find("PopArea/RefreshBtn/Refresh_txt").GetComponent<UnityEngine.UI.Text>();
            costCount = mTransform.Find("PopArea/RefreshBtn/Cost/CostCount").GetComponent<UnityEngine.UI.Text>();
            impeachTxt = mTransform.Find("PopArea/ImpeachTips/ImpeachTxt").GetComponent<UnityEngine.UI.Text>();
            ToggleTxtT = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            ToggleTxtT1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            slider = mTransform.Find("PopArea/Tab/Slider").gameObject;
            cost = mTransform.Find("PopArea/RefreshBtn/Cost").gameObject;
            toggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
            rankingView = mTransform.Find("PopArea/RankingView").gameObject;
            tab = mTransform.Find("PopArea/Tab").gameObject;
            impeachTips = mTransform.Find("PopArea/ImpeachTips").gameObject;
            // Like the Text fields above, toggle, LabelBtn_ToggleGroupToggle and
            // LabelBtn_ToggleGroupToggle1 all resolve to the same first Toggle node.
            LabelBtn_ToggleGroupToggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            LabelBtn_ToggleGroupToggle1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            // The ToggleGroupEX sits on the parent of those Toggle nodes.
            labelBtn_ToggleGroup = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }
        /// <summary>
        /// These fields come after the constructor in the source but are still assigned by it,
        /// because C# does not tie assignment to the order of declaration.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mask_btn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button toBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button close;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button refreshBtn;
        [HideInInspector]
        public UnityEngine.UI.Image viewport;
        [HideInInspector]
        public UnityEngine.UI.Image slider_Ima;
        [HideInInspector]
        public UnityEngine.UI.Image costIma;
    }
}
