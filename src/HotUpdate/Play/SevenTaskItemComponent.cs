/*
 * Caches the widgets of one seven-day task row for SevenTaskItem. The constructor resolves each
 * child by a fixed path under mTransform. The prize button's overlays (masks, arrow, highlight,
 * icon, count) sit under RightGroup/ItemBg_Btn, the bar and its text under Progress, and the jump
 * button with its image and label under JumpBtn. SevenTaskItem builds one per row in Initialize
 * and afterwards only reads these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using HotUpdate.UIExtern;
using SuperScrollView;
using TMPro;

namespace HotUpdate.Play
{
    public class SevenTaskItemComponent : ComponentBase
    {

        [HideInInspector] public S3Button jumpBtn;
        [HideInInspector] public S3Button itemBg_Btn;
        [HideInInspector] public Image di;
        [HideInInspector] public Image hasGetIcon;
        [HideInInspector] public Image maskProgress;
        [HideInInspector] public Image blackMask;
        [HideInInspector] public Image arrow;
        [HideInInspector] public Image jumpImg;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image icon_Ima;
        [HideInInspector] public Image rightGroup;
        [HideInInspector] public Image progressBar;
        [HideInInspector] public Image progress;
        [HideInInspector] public Text progress_Txt;
        [HideInInspector] public Text desc_Txt;
        [HideInInspector] public Text hasGet_Txt;
        [HideInInspector] public Text num_Txt;
        [HideInInspector] public Text jumpTxt;

        /// <summary>
        /// A path missing from the row prefab makes Find return null and the chained GetComponent
        /// throw, so row creation fails instead of producing a partly bound row.
        /// </summary>
        public SevenTaskItemComponent(Transform transform) : base(transform)
        {
            jumpBtn = mTransform.Find("JumpBtn").GetComponent<S3Button>();
            itemBg_Btn = mTransform.Find("RightGroup/ItemBg_Btn").GetComponent<S3Button>();
            di = mTransform.Find("Di").GetComponent<Image>();
            hasGetIcon = mTransform.Find("HasGetIcon").GetComponent<Image>();
            // These overlays are children of the prize button, and SevenTaskItem toggles each one
            // by claim, completion and open state.
            maskProgress = mTransform.Find("RightGroup/ItemBg_Btn/MaskProgress").GetComponent<Image>();
            blackMask = mTransform.Find("RightGroup/ItemBg_Btn/BlackMask").GetComponent<Image>();
            arrow = mTransform.Find("RightGroup/ItemBg_Btn/Arrow").GetComponent<Image>();
            jumpImg = mTransform.Find("JumpBtn/JumpImg").GetComponent<Image>();
            mask = mTransform.Find("RightGroup/ItemBg_Btn/Mask").GetComponent<Image>();
            hD = mTransform.Find("RightGroup/ItemBg_Btn/HD").GetComponent<Image>();
            icon_Ima = mTransform.Find("RightGroup/ItemBg_Btn/Icon_Ima").GetComponent<Image>();
            rightGroup = mTransform.Find("RightGroup").GetComponent<Image>();
            // progressBar is the Image whose fillAmount SevenTaskItem sets to progress divided by
            // target; progress is its parent frame.
            progressBar = mTransform.Find("Progress/ProgressBar").GetComponent<Image>();
            progress = mTransform.Find("Progress").GetComponent<Image>();
            progress_Txt = mTransform.Find("Progress/Progress_Txt").GetComponent<Text>();
            desc_Txt = mTransform.Find("Desc_Txt").GetComponent<Text>();
            hasGet_Txt = mTransform.Find("HasGetIcon/HasGet_Txt").GetComponent<Text>();
            num_Txt = mTransform.Find("RightGroup/ItemBg_Btn/Num_Txt").GetComponent<Text>();
            jumpTxt = mTransform.Find("JumpBtn/JumpTxt").GetComponent<Text>();
        }
    }
}
