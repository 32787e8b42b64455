/*
 * Looks up every widget of the slot machine screen once, by its path under the root transform, and
 * keeps each one in a public field for the owning window. Nothing else runs here: no listeners, no
 * state and no later refresh, so the fields keep pointing at the objects found at construction.
 * Paths are absolute from the root, so renaming or moving a node in the prefab means changing
 * every path that passes through it.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Binds the slot machine screen's widgets by fixed child paths: the slot ring (group and
    /// special slots with the moving light), the luck bar, the one and ten draw buttons with their
    /// costs, the count-prize list and the activity list.
    /// </summary>
    public class SlotMachineComponent : ComponentBase
    {
        /// <summary>
        /// Filled only by the constructor below; this class never reassigns or clears them, so they
        /// stay bound to the first objects found.
        /// </summary>
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public S3Button anibtn;
        [HideInInspector] public S3Button lvUp_Btn;
        [HideInInspector] public S3Button starUp_Btn;
        [HideInInspector] public S3Button searchBtn;
        [HideInInspector] public S3Button cost_bg_img;
        [HideInInspector] public S3Button lvUpCost;
        [HideInInspector] public S3Button starValueGrp;
        /// <summary>
        /// Images are fetched with GetComponent&lt;Image&gt;; a node without an Image leaves its
        /// field null rather than failing here.
        /// </summary>
        [HideInInspector] public Image bg;
        [HideInInspector] public Image container;
        [HideInInspector] public Image mid;
        [HideInInspector] public Image BottomContainerBgI;
        [HideInInspector] public Image goldIcon_Ima;
        [HideInInspector] public Image starIcon_Ima;
        [HideInInspector] public Image cost_icon_img;
        [HideInInspector] public Image lvProgress;
        [HideInInspector] public Image lvMaxImg;
        [HideInInspector] public Image starMaxImg;
        [HideInInspector] public Image lvUp_HD;
        [HideInInspector] public Image starUp_HD;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image light;
        /// <summary>
        /// Text fields are found the same way; TimeTxt is a child of TimerRingTxt, so the two move
        /// together in the hierarchy.
        /// </summary>
        [HideInInspector] public Text hasName;
        [HideInInspector] public Text hasCount;
        [HideInInspector] public Text lvUptxt;
        [HideInInspector] public Text starUpTxt;
        [HideInInspector] public Text progressname;
        [HideInInspector] public Text progressTip;
        [HideInInspector] public Text pro_Txt;
        [HideInInspector] public Text tip;
        [HideInInspector] public Text searchTxt;
        [HideInInspector] public Text tittleTxt;
        [HideInInspector] public Text timerRingTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text matNeed_Txt;
        [HideInInspector] public Text starNeed_Txt;
        [HideInInspector] public Text cost_num_txt;
        /// <summary>
        /// These four are kept as GameObjects, not components, so they can be toggled or searched
        /// for children.
        /// </summary>
        [HideInInspector] public GameObject giftBagGroup;
        [HideInInspector] public GameObject specital;
        [HideInInspector] public GameObject cellgroup;
        [HideInInspector] public GameObject activityGroup;

        /// <summary>
        /// Every field is filled here once, so the window must build this only after its prefab
        /// transform exists.
        /// </summary>
        public SlotMachineComponent(Transform transform) : base(transform)
        {
            // Transform.Find returns null for a missing path, and calling GetComponent on that
            // null throws, so one renamed node stops the whole constructor and leaves every later
            // field unset.
            bg = mTransform.Find("Bg").GetComponent<Image>();
            // Top bar: quit button, title, and the timer text with its nested value.
            quitBtn = mTransform.Find("Top/QuitBtn").GetComponent<S3Button>();
            tittleTxt = mTransform.Find("Top/TittleTxt").GetComponent<Text>();
            timerRingTxt = mTransform.Find("Top/TimerRingTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("Top/TimerRingTxt/TimeTxt").GetComponent<Text>();
            // The cost group sits under Top and holds its icon and amount as children, so its path
            // prefix appears three times.
            cost_bg_img = mTransform.Find("Top/Cost_bg_img").GetComponent<S3Button>();
            cost_icon_img = mTransform.Find("Top/Cost_bg_img/Cost_icon_img").GetComponent<Image>();
            cost_num_txt = mTransform.Find("Top/Cost_bg_img/Cost_num_txt").GetComponent<Text>();
            // The slot ring: group slots and special slots are the children the window walks in
            // order; the light is moved between them.
            container = mTransform.Find("Container").GetComponent<Image>();
            // Mid is both a field and the parent of the name, count, progress and search widgets
            // below; their lookups all start with Container/Mid.
            mid = mTransform.Find("Container/Mid").GetComponent<Image>();
            giftBagGroup = mTransform.Find("Container/GiftBagGroup").gameObject;
            specital = mTransform.Find("Container/Specital").gameObject;
            // Light is a sibling of the slot groups under Container, not a child of them, so
            // moving it between slots leaves these paths unchanged.
            light = mTransform.Find("Container/Light").GetComponent<Image>();
            hasName = mTransform.Find("Container/Mid/HasName").GetComponent<Text>();
            hasCount = mTransform.Find("Container/Mid/HasCount").GetComponent<Text>();
            // Only the children of Progress are stored, not the Progress node itself.
            progressname = mTransform.Find("Container/Mid/Progress/Progressname").GetComponent<Text>();
            lvProgress = mTransform.Find("Container/Mid/Progress/LvProgress").GetComponent<Image>();
            pro_Txt = mTransform.Find("Container/Mid/Progress/Pro_Txt").GetComponent<Text>();
            progressTip = mTransform.Find("Container/Mid/Progress/ProgressTip").GetComponent<Text>();
            searchBtn = mTransform.Find("Container/Mid/SearchBtn").GetComponent<S3Button>();
            searchTxt = mTransform.Find("Container/Mid/SearchBtn/SearchTxt").GetComponent<Text>();
            // Draw buttons and their costs.
            BottomContainerBgI = mTransform.Find("BottomContainer/BottomContainerBgI").GetComponent<Image>();
            // Anibtn carries an S3Button with its icon and tip beneath it.
            anibtn = mTransform.Find("BottomContainer/Anibtn").GetComponent<S3Button>();
            icon = mTransform.Find("BottomContainer/Anibtn/Icon").GetComponent<Image>();
            tip = mTransform.Find("BottomContainer/Anibtn/Tip").GetComponent<Text>();
            // LvUp_Grp and StarUp_Grp have the same shape: a button with label and HD image, a max
            // image, and a cost group with icon and amount.
            lvUp_Btn = mTransform.Find("BottomContainer/LvUp_Grp/LvUp_Btn").GetComponent<S3Button>();
            lvUptxt = mTransform.Find("BottomContainer/LvUp_Grp/LvUp_Btn/LvUptxt").GetComponent<Text>();
            lvUp_HD = mTransform.Find("BottomContainer/LvUp_Grp/LvUp_Btn/LvUp_HD").GetComponent<Image>();
            lvMaxImg = mTransform.Find("BottomContainer/LvUp_Grp/LvMaxImg").GetComponent<Image>();
            // LvUpCost and StarValueGrp are fetched as S3Button, so both cost groups must keep
            // that component.
            lvUpCost = mTransform.Find("BottomContainer/LvUp_Grp/LvUpCost").GetComponent<S3Button>();
            goldIcon_Ima = mTransform.Find("BottomContainer/LvUp_Grp/LvUpCost/GoldIcon_Ima").GetComponent<Image>();
            matNeed_Txt = mTransform.Find("BottomContainer/LvUp_Grp/LvUpCost/MatNeed_Txt").GetComponent<Text>();
            starUp_Btn = mTransform.Find("BottomContainer/StarUp_Grp/StarUp_Btn").GetComponent<S3Button>();
            starUpTxt = mTransform.Find("BottomContainer/StarUp_Grp/StarUp_Btn/StarUpTxt").GetComponent<Text>();
            starUp_HD = mTransform.Find("BottomContainer/StarUp_Grp/StarUp_Btn/StarUp_HD").GetComponent<Image>();
            starMaxImg = mTransform.Find("BottomContainer/StarUp_Grp/StarMaxImg").GetComponent<Image>();
            starValueGrp = mTransform.Find("BottomContainer/StarUp_Grp/StarValueGrp").GetComponent<S3Button>();
            starIcon_Ima = mTransform.Find("BottomContainer/StarUp_Grp/StarValueGrp/StarIcon_Ima").GetComponent<Image>();
            starNeed_Txt = mTransform.Find("BottomContainer/StarUp_Grp/StarValueGrp/StarNeed_Txt").GetComponent<Text>();
            // Both lists carry a LoopScrollCellList that the window looks up on these objects.
            cellgroup = mTransform.Find("BottomContainer/Cellgroup").gameObject;
            // ActivityGroup hangs from the root, unlike Cellgroup under BottomContainer.
            activityGroup = mTransform.Find("ActivityGroup").gameObject;
        }
    }
}
