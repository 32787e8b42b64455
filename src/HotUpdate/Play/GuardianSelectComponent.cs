/*
 * Binds the widgets of the guardian select panel to public fields, each found once by a fixed path
 * below the constructor's transform. Top holds a records button, level and progress texts, and two
 * slider hierarchies, progress/SoundSlider and progressDi/SoundSliderDi. Midcultivate_bg_img holds
 * the usenum quantity controls (decrease, increase and max buttons plus an input area), a reward
 * item list and the do button. The constructor is the only place the fields are set, and it must
 * complete before any field is used.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using HotUpdate.UIExtern;

    public class GuardianSelectComponent : ComponentBase
    {
        /// <summary>
        /// The _img suffix aside, costbg_img is an S3Button; its child costicon_img holds the
        /// Image.
        /// </summary>
        [HideInInspector]
        public S3Button costbg_img;
        [HideInInspector]
        public S3Button recordsbg_btn;
        [HideInInspector]
        public S3Button do_btn;
        [HideInInspector]
        public S3Button costjian_btn;
        [HideInInspector]
        public S3Button costAdd_btn;
        [HideInInspector]
        public S3Button costMax_btn;
        [HideInInspector]
        public Image costicon_img;
        [HideInInspector]
        public Image lv;
        [HideInInspector]
        public Image rewards_bg_img;
        /// <summary>
        /// input_txt is the Image on Input_txt; its TextArea child holds the placeholder and text
        /// Text objects and is kept as textArea.
        /// </summary>
        [HideInInspector]
        public Image input_txt;
        /// <summary>
        /// fill comes from the progressDi/SoundSliderDi hierarchy, while FillAreaFillI and
        /// SoundSliderBackgroundI come from progress/SoundSlider. The two fills are different
        /// objects that share the local name Fill, so only the full path tells them apart.
        /// </summary>
        [HideInInspector]
        public Image fill;
        [HideInInspector]
        public Image record_img;
        [HideInInspector]
        public Image midcultivate_bg_img;
        [HideInInspector]
        public Image FillAreaFillI;
        [HideInInspector]
        public Image SoundSliderBackgroundI;
        [HideInInspector]
        public Text costmax_txt;
        [HideInInspector]
        public Text placeholder;
        [HideInInspector]
        public Text text;
        [HideInInspector]
        public Text do_txt;
        [HideInInspector]
        public Text reward_txt;
        [HideInInspector]
        public Text progressTxt;
        [HideInInspector]
        public Text lvTxt;
        [HideInInspector]
        public Text record_txt;
        [HideInInspector]
        public Text addstats_txt;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject rewarditem_List;
        [HideInInspector]
        public GameObject progressDi;
        [HideInInspector]
        public GameObject dosend_btn;
        [HideInInspector]
        public GameObject progress;
        [HideInInspector]
        public GameObject usenum;
        [HideInInspector]
        public GameObject textArea;
        [HideInInspector]
        public GameObject soundSlider;
        [HideInInspector]
        public GameObject soundSliderDi;
        [HideInInspector]
        public GameObject top;
        [HideInInspector]
        public GameObject SoundSliderFillArea;
        
        /// <summary>
        /// Runs after base(transform), so mTransform is set up by then. Paths are relative to
        /// mTransform and resolved one at a time, with no dependency between them. A missing path
        /// yields null from Find, and the chained call throws, ending construction.
        /// </summary>
        public GuardianSelectComponent(Transform transform) : base(transform)
        {
            costbg_img = mTransform.Find("Midcultivate_bg_img/usenum/costbg_img").GetComponent<S3Button>();
            recordsbg_btn = mTransform.Find("Top/Recordsbg_btn").GetComponent<S3Button>();
            // do_btn is nested inside dosend_btn, which is stored separately as a GameObject,
            // while do_txt sits directly under Midcultivate_bg_img rather than inside the button.
            do_btn = mTransform.Find("Midcultivate_bg_img/dosend_btn/do_btn").GetComponent<S3Button>();
            costjian_btn = mTransform.Find("Midcultivate_bg_img/usenum/costjian_btn").GetComponent<S3Button>();
            costAdd_btn = mTransform.Find("Midcultivate_bg_img/usenum/costAdd_btn").GetComponent<S3Button>();
            costMax_btn = mTransform.Find("Midcultivate_bg_img/usenum/costMax_btn").GetComponent<S3Button>();
            costicon_img = mTransform.Find("Midcultivate_bg_img/usenum/costbg_img/costicon_img").GetComponent<Image>();
            // lv is the Image at Top/progress/Lv inside the progress group, while lvTxt is the
            // Text at Top/LvTxt directly under Top.
            lv = mTransform.Find("Top/progress/Lv").GetComponent<Image>();
            rewards_bg_img = mTransform.Find("Midcultivate_bg_img/Rewards_bg_img").GetComponent<Image>();
            input_txt = mTransform.Find("Midcultivate_bg_img/usenum/Input_txt").GetComponent<Image>();
            fill = mTransform.Find("Top/progressDi/SoundSliderDi/FillArea/Fill").GetComponent<Image>();
            record_img = mTransform.Find("Top/Recordsbg_btn/record_img").GetComponent<Image>();
            midcultivate_bg_img = mTransform.Find("Midcultivate_bg_img").GetComponent<Image>();
            FillAreaFillI = mTransform.Find("Top/progress/SoundSlider/FillArea/Fill").GetComponent<Image>();
            SoundSliderBackgroundI = mTransform.Find("Top/progress/SoundSlider/Background").GetComponent<Image>();
            costmax_txt = mTransform.Find("Midcultivate_bg_img/usenum/costMax_btn/costmax_txt").GetComponent<Text>();
            placeholder = mTransform.Find("Midcultivate_bg_img/usenum/Input_txt/TextArea/Placeholder").GetComponent<Text>();
            text = mTransform.Find("Midcultivate_bg_img/usenum/Input_txt/TextArea/Text").GetComponent<Text>();
            do_txt = mTransform.Find("Midcultivate_bg_img/do_txt").GetComponent<Text>();
            reward_txt = mTransform.Find("Midcultivate_bg_img/reward_txt").GetComponent<Text>();
            progressTxt = mTransform.Find("Top/ProgressTxt").GetComponent<Text>();
            lvTxt = mTransform.Find("Top/LvTxt").GetComponent<Text>();
            record_txt = mTransform.Find("Top/record_txt").GetComponent<Text>();
            addstats_txt = mTransform.Find("Top/addstats_txt").GetComponent<Text>();
            // content, viewport and rewarditem_List are three nested levels of the same reward
            // list, stored as GameObjects from innermost to outermost.
            content = mTransform.Find("Midcultivate_bg_img/rewarditem_List/Viewport/Content").gameObject;
            viewport = mTransform.Find("Midcultivate_bg_img/rewarditem_List/Viewport").gameObject;
            rewarditem_List = mTransform.Find("Midcultivate_bg_img/rewarditem_List").gameObject;
            progressDi = mTransform.Find("Top/progressDi").gameObject;
            dosend_btn = mTransform.Find("Midcultivate_bg_img/dosend_btn").gameObject;
            progress = mTransform.Find("Top/progress").gameObject;
            usenum = mTransform.Find("Midcultivate_bg_img/usenum").gameObject;
            textArea = mTransform.Find("Midcultivate_bg_img/usenum/Input_txt/TextArea").gameObject;
            soundSlider = mTransform.Find("Top/progress/SoundSlider").gameObject;
            soundSliderDi = mTransform.Find("Top/progressDi/SoundSliderDi").gameObject;
            top = mTransform.Find("Top").gameObject;
            SoundSliderFillArea = mTransform.Find("Top/progress/SoundSlider/FillArea").gameObject;
        }
    }
}
