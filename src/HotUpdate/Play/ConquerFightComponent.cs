/*
 * Caches the widgets of a popup built under a PopArea node: a Tab strip with a toggle group and a
 * Slider node, a RankingView whose Viewport holds a Content object, a refresh button with a cost
 * display, and an ImpeachTips block with its own button. The constructor passes the transform to
 * ComponentBase and then fills every field once, in declaration order, from a path relative to the
 * inherited mTransform. Several fields resolve an identical path and so hold the same object, so a
 * change made through one of them shows through the others.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{



    public class ConquerFightComponent : ComponentBase
    {
        /// <summary>
        /// mask_btn is looked up at the root, outside PopArea, unlike every other field in this
        /// class.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mask_btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button refreshBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button close;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button toBtn;
        /// <summary>
        /// popArea is the Image on PopArea, the ancestor of every other node here except mask_btn.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image popArea;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image line;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image viewport;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image costIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg_Di_Ima;
        /// <summary>
        /// slider_Ima is the Image under the Tab/Slider node that the slider field holds as a
        /// GameObject.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image slider_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text impeachTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text costCount;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text refresh_txt;
        /// <summary>
        /// txt, ToggleTxtT and ToggleTxtT1 are all found with the same path, so all three refer to
        /// one Text, the Txt under the first Toggle child that Find reaches.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text title_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text btn_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text ToggleTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text ToggleTxtT1;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject slider;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject tab;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject cost;
        /// <summary>
        /// content is held as a GameObject rather than a component and sits under
        /// RankingView/Viewport, whose Image is cached separately as viewport.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject content;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject rankingView;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject impeachTips;
        /// <summary>
        /// toggle, LabelBtn_ToggleGroupToggle and LabelBtn_ToggleGroupToggle1 resolve the same path
        /// and therefore hold one GameObject.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject toggle;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject LabelBtn_ToggleGroupToggle;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject LabelBtn_ToggleGroupToggle1;
        /// <summary>
        /// labelBtn_ToggleGroup is the ToggleGroupEX on the parent node of that Toggle.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX labelBtn_ToggleGroup;



        /// <summary>
        /// Because GetComponent is chained onto Find, any path absent from the hierarchy throws
        /// NullReferenceException here and leaves the remaining fields unset. A present node
        /// lacking the component gives a field equal to null.
        /// </summary>
        public ConquerFightComponent(Transform transform) : base(transform)
        {
            mask_btn = mTransform.Find("mask_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            refreshBtn = mTransform.Find("PopArea/RefreshBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            close = mTransform.Find("PopArea/close").GetComponent<HotUpdate.UIExtern.S3Button>();
            toBtn = mTransform.Find("PopArea/ImpeachTips/ToBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            popArea = mTransform.Find("PopArea").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("PopArea/title_txt/line").GetComponent<UnityEngine.UI.Image>();
            viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<UnityEngine.UI.Image>();
            costIma = mTransform.Find("PopArea/RefreshBtn/Cost/CostIma").GetComponent<UnityEngine.UI.Image>();
            bg_Ima = mTransform.Find("PopArea/Tab/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
            bg_Di_Ima = mTransform.Find("PopArea/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<UnityEngine.UI.Image>();
            slider_Ima = mTransform.Find("PopArea/Tab/Slider/Slider_Ima").GetComponent<UnityEngine.UI.Image>();
            impeachTxt = mTransform.Find("PopArea/ImpeachTips/ImpeachTxt").GetComponent<UnityEngine.UI.Text>();
            costCount = mTransform.Find("PopArea/RefreshBtn/Cost/CostCount").GetComponent<UnityEngine.UI.Text>();
            refresh_txt = mTransform.Find("PopArea/RefreshBtn/Refresh_txt").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<UnityEngine.UI.Text>();
            btn_Txt = mTransform.Find("PopArea/ImpeachTips/ToBtn/Btn_Txt").GetComponent<UnityEngine.UI.Text>();
            ToggleTxtT = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            ToggleTxtT1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
            slider = mTransform.Find("PopArea/Tab/Slider").gameObject;
            tab = mTransform.Find("PopArea/Tab").gameObject;
            // cost is the Cost node under RefreshBtn and the parent of costIma and costCount, so
            // deactivating it hides both while RefreshBtn stays visible.
            cost = mTransform.Find("PopArea/RefreshBtn/Cost").gameObject;
            content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
            rankingView = mTransform.Find("PopArea/RankingView").gameObject;
            // impeachTips is the parent of toBtn and impeachTxt, so its active state governs both.
            impeachTips = mTransform.Find("PopArea/ImpeachTips").gameObject;
            toggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            LabelBtn_ToggleGroupToggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            LabelBtn_ToggleGroupToggle1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            labelBtn_ToggleGroup = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }

    }
}
