/*
 * Finds the widgets of a bless-choosing panel once and stores them in typed fields for the window
 * that drives it. The fields cover the action buttons, the cost and decoration images, the labels
 * for refresh count, cost, tips and countdown, and the ToggleGroupEX that holds the bless options.
 * The constructor only resolves these references by path under mTransform. It wires no events and
 * holds no state, so all behaviour lives in the caller.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;

    public class DungeonBlessChooseComponent : ComponentBase
    {
        //可隐藏：MainArea/Container/AutoTips/AutoSelectBtn
        [HideInInspector] public S3Button autoSelectBtn;
        //可隐藏：MainArea/Container/Tips/TipsBtn
        [HideInInspector] public S3Button tipsBtn;
        //可隐藏：MainArea/Container/FreshBtn
        [HideInInspector] public S3Button freshBtn;
        //可隐藏：MainArea/Container/ChooseBtn
        [HideInInspector] public S3Button chooseBtn;
        //可隐藏：MainArea/Mask
        [HideInInspector] public Image mask;
        //可隐藏：MainArea/Container/BlessGroup/ArrowImage
        [HideInInspector] public Image arrowImage;
        //可隐藏：MainArea/Container/EquipGroup
        [HideInInspector] public Image equipGroup;
        //可隐藏：MainArea/Container/MaskGradual
        [HideInInspector] public Image maskGradual;
        //可隐藏：MainArea/Container/AutoTips/AutoSelectBtn/AutoSelectImg
        [HideInInspector] public Image autoSelectImg;
        //可隐藏：MainArea/Container/CostIcon
        [HideInInspector] public Image costIcon;
        //可隐藏：MainArea/Container/FreshBtn/RemainTxt
        [HideInInspector] public Text remainTxt;
        //可隐藏：MainArea/Container/AutoTips
        [HideInInspector] public Text autoTips;
        //可隐藏：MainArea/Container/CostIcon/CostTxt
        [HideInInspector] public Text costTxt;
        //可隐藏：MainArea/Container/FreshBtn/FreshTxt
        [HideInInspector] public Text freshTxt;
        //可隐藏：MainArea/Container/Tips/TipsTxt
        [HideInInspector] public Text tipsTxt;
        //可隐藏：MainArea/Container/CountDown/Time
        [HideInInspector] public Text time;
        //可隐藏：MainArea/Container/CountDown
        [HideInInspector] public Text countDown;
        //可隐藏：MainArea/Container/ChooseBtn/ChooseTxt
        [HideInInspector] public Text chooseTxt;
        //可隐藏：MainArea/Container
        [HideInInspector] public GameObject container;
        //可隐藏：MainArea
        [HideInInspector] public GameObject mainArea;
        //可隐藏：MainArea/Container/BlessGroup
        [HideInInspector] public ToggleGroupEX blessGroup;

        /// <summary>
        /// Nested paths depend on every node above them. For example, AutoSelectImg sits under
        /// AutoSelectBtn, which sits under AutoTips, so moving AutoTips breaks three of these
        /// lookups at once. A missing node makes Find return null, and the call after it throws
        /// inside this constructor.
        /// </summary>
        public DungeonBlessChooseComponent(Transform transform) : base(transform)
        {
            autoSelectBtn = mTransform.Find("MainArea/Container/AutoTips/AutoSelectBtn").GetComponent<S3Button>();
            tipsBtn = mTransform.Find("MainArea/Container/Tips/TipsBtn").GetComponent<S3Button>();
            freshBtn = mTransform.Find("MainArea/Container/FreshBtn").GetComponent<S3Button>();
            chooseBtn = mTransform.Find("MainArea/Container/ChooseBtn").GetComponent<S3Button>();
            mask = mTransform.Find("MainArea/Mask").GetComponent<Image>();
            // ArrowImage is a child of the BlessGroup node, so it moves and hides together with
            // the toggle group.
            arrowImage = mTransform.Find("MainArea/Container/BlessGroup/ArrowImage").GetComponent<Image>();
            equipGroup = mTransform.Find("MainArea/Container/EquipGroup").GetComponent<Image>();
            maskGradual = mTransform.Find("MainArea/Container/MaskGradual").GetComponent<Image>();
            autoSelectImg = mTransform.Find("MainArea/Container/AutoTips/AutoSelectBtn/AutoSelectImg").GetComponent<Image>();
            costIcon = mTransform.Find("MainArea/Container/CostIcon").GetComponent<Image>();
            remainTxt = mTransform.Find("MainArea/Container/FreshBtn/RemainTxt").GetComponent<Text>();
            // The AutoTips node is read as a Text, yet it is also the parent of AutoSelectBtn, so
            // one node carries both a label and child controls.
            autoTips = mTransform.Find("MainArea/Container/AutoTips").GetComponent<Text>();
            costTxt = mTransform.Find("MainArea/Container/CostIcon/CostTxt").GetComponent<Text>();
            freshTxt = mTransform.Find("MainArea/Container/FreshBtn/FreshTxt").GetComponent<Text>();
            tipsTxt = mTransform.Find("MainArea/Container/Tips/TipsTxt").GetComponent<Text>();
            time = mTransform.Find("MainArea/Container/CountDown/Time").GetComponent<Text>();
            // CountDown is likewise both a Text and the parent of the Time text, so the two labels
            // are laid out together.
            countDown = mTransform.Find("MainArea/Container/CountDown").GetComponent<Text>();
            chooseTxt = mTransform.Find("MainArea/Container/ChooseBtn/ChooseTxt").GetComponent<Text>();
            // container is a child of mainArea. Deactivating mainArea hides container too, while
            // deactivating container leaves the Mask image under mainArea visible.
            container = mTransform.Find("MainArea/Container").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            // The BlessGroup node must carry a ToggleGroupEX component, or this field is null.
            blessGroup = mTransform.Find("MainArea/Container/BlessGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
