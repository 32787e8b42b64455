/*
 * Looks up the widgets of a popup with close, buy and cancel buttons under fixed child paths,
 * once, when constructed, and holds them in public fields for the window code. If a child is
 * missing or renamed, Transform.Find returns null and the GetComponent call after it throws, so
 * the prefab hierarchy must match these paths.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{
    public class MysteriousRefreshPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public S3Button buyBtn;
        [HideInInspector]
        public S3Button cancelBtn;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Image costIcon;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public Text tips;
        [HideInInspector]
        public Text refreshCount;
        [HideInInspector]
        public Text costCount;
        [HideInInspector]
        public Text CancelBtnCostCountTM;
        public MysteriousRefreshPopComponent(Transform transform) : base(transform)
        {
            // Mask is the one lookup outside Container.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<S3Button>();
            buyBtn = mTransform.Find("Container/BuyBtn").GetComponent<S3Button>();
            cancelBtn = mTransform.Find("Container/CancelBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            costIcon = mTransform.Find("Container/BuyBtn/CostIcon").GetComponent<Image>();
            line = mTransform.Find("Container/Line").GetComponent<Image>();
            titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
            tips = mTransform.Find("Container/Tips").GetComponent<Text>();
            refreshCount = mTransform.Find("Container/RefreshCount").GetComponent<Text>();
            costCount = mTransform.Find("Container/BuyBtn/CostCount").GetComponent<Text>();
            // CancelBtn and BuyBtn each have a child called CostCount; this field reads the one
            // under CancelBtn, while costCount reads the one under BuyBtn.
            CancelBtnCostCountTM = mTransform.Find("Container/CancelBtn/CostCount").GetComponent<Text>();
        }
    }
}
