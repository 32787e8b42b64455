/*
 * Caches the widgets of a purchase popup by looking up fixed child paths under the root transform
 * once, in the constructor, and exposing them as public fields for the window code to wire up.
 * Every path is relative to mTransform, and each lookup needs the child to exist with the right
 * component. If a node is renamed or moved, Transform.Find returns null and the GetComponent call
 * after it throws. The fields are plain references and hold no state of their own.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{
    public class MysteriousBuyPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public S3Button buyBtn;
        [HideInInspector]
        public S3Button prize;
        [HideInInspector]
        public S3Button maxBtn;
        [HideInInspector]
        public S3Button reduceBtn;
        [HideInInspector]
        public S3Button addBtn;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Image prizeIcon;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image buyCount;
        [HideInInspector]
        public Image costIma;
        /// <summary>
        /// Parent node of the quantity controls (MaxBtn, ReduceBtn, AddBtn and BuyCount), held as a
        /// GameObject since no component is fetched from it.
        /// </summary>
        [HideInInspector]
        public GameObject group;
        [HideInInspector]
        public Text buyCountTxt;
        [HideInInspector]
        public Text hasTxt;
        [HideInInspector]
        public Text prizeName;
        [HideInInspector]
        public Text maxTxt;
        [HideInInspector]
        public Text prizeNum;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public Text hasCount;
        [HideInInspector]
        public Text costCount;
        public MysteriousBuyPopComponent(Transform transform) : base(transform)
        {
            // Mask hangs directly off the root; every other widget here sits under Container.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<S3Button>();
            buyBtn = mTransform.Find("Container/BuyBtn").GetComponent<S3Button>();
            prize = mTransform.Find("Container/Prize").GetComponent<S3Button>();
            maxBtn = mTransform.Find("Container/Group/MaxBtn").GetComponent<S3Button>();
            reduceBtn = mTransform.Find("Container/Group/ReduceBtn").GetComponent<S3Button>();
            addBtn = mTransform.Find("Container/Group/AddBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            prizeIcon = mTransform.Find("Container/Prize/PrizeIcon").GetComponent<Image>();
            line = mTransform.Find("Container/Line").GetComponent<Image>();
            buyCount = mTransform.Find("Container/Group/BuyCount").GetComponent<Image>();
            // CostIma and CostCount are children of BuyBtn, so in the hierarchy they move and hide
            // together with that button.
            costIma = mTransform.Find("Container/BuyBtn/CostIma").GetComponent<Image>();
            group = mTransform.Find("Container/Group").gameObject;
            buyCountTxt = mTransform.Find("Container/Group/BuyCount/BuyCountTxt").GetComponent<Text>();
            hasTxt = mTransform.Find("Container/HasTxt").GetComponent<Text>();
            prizeName = mTransform.Find("Container/PrizeName").GetComponent<Text>();
            // MaxTxt is nested inside MaxBtn rather than beside it in Group.
            maxTxt = mTransform.Find("Container/Group/MaxBtn/MaxTxt").GetComponent<Text>();
            prizeNum = mTransform.Find("Container/Prize/PrizeNum").GetComponent<Text>();
            titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
            hasCount = mTransform.Find("Container/HasTxt/HasCount").GetComponent<Text>();
            costCount = mTransform.Find("Container/BuyBtn/CostCount").GetComponent<Text>();
        }
    }
}
