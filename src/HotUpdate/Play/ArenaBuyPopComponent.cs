/*
 * Binds the arena purchase popup's controls once, so that window code can wire the buttons and
 * fill the texts without searching the hierarchy again. The constructor resolves each S3Button,
 * Image and Text by a fixed path under the popup root. The Advert and Buy branches are also kept
 * as GameObjects, so each branch can be switched on or off as a whole.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaBuyPopComponent : ComponentBase
    {
        /// <summary>
        /// Mask sits directly under the root, outside Container, so it is the only button here that
        /// is not nested in the popup body.
        /// </summary>
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button reduceBtn;
        [HideInInspector]
        public S3Button advertBtn;
        [HideInInspector]
        public S3Button prize;
        [HideInInspector]
        public S3Button addBtn;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public S3Button buyBtn;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image ima;
        [HideInInspector]
        public Image prizeIcon;
        [HideInInspector]
        public Image buyCount;
        [HideInInspector]
        public Image costIma;
        [HideInInspector]
        public Image count;
        [HideInInspector]
        public Image advertIma;
        [HideInInspector]
        public Image cost;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Text buyCountTxt;
        [HideInInspector]
        public Text costCount;
        [HideInInspector]
        public Text advertCount;
        [HideInInspector]
        public Text advertBtnTxt;
        [HideInInspector]
        public Text costBtnTxt;
        [HideInInspector]
        public Text prizeNum;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public Text historyCount;
        [HideInInspector]
        public GameObject advert;
        [HideInInspector]
        public GameObject buy;


        /// <summary>
        /// Every path hangs off Container except Mask. Transform.Find returns null when a node is
        /// missing, so a renamed or moved child in the prefab becomes an exception at construction
        /// time rather than a silent missing reference.
        /// </summary>
        public ArenaBuyPopComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            // ReduceBtn and AddBtn are both children of BuyCount, next to BuyCountTxt, so the
            // quantity stepper and its readout share one parent Image.
            reduceBtn = mTransform.Find("Container/Buy/BuyCount/ReduceBtn").GetComponent<S3Button>();
            advertBtn = mTransform.Find("Container/Advert/AdvertBtn").GetComponent<S3Button>();
            prize = mTransform.Find("Container/Prize").GetComponent<S3Button>();
            addBtn = mTransform.Find("Container/Buy/BuyCount/AddBtn").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<S3Button>();
            buyBtn = mTransform.Find("Container/Buy/BuyBtn").GetComponent<S3Button>();
            line = mTransform.Find("Container/Line").GetComponent<Image>();
            // ima is the image inside CloseBtn, not a standalone picture.
            ima = mTransform.Find("Container/CloseBtn/Ima").GetComponent<Image>();
            prizeIcon = mTransform.Find("Container/Prize/PrizeIcon").GetComponent<Image>();
            buyCount = mTransform.Find("Container/Buy/BuyCount").GetComponent<Image>();
            costIma = mTransform.Find("Container/Buy/Cost/CostIma").GetComponent<Image>();
            count = mTransform.Find("Container/Advert/Count").GetComponent<Image>();
            advertIma = mTransform.Find("Container/Advert/Count/AdvertIma").GetComponent<Image>();
            cost = mTransform.Find("Container/Buy/Cost").GetComponent<Image>();
            // Container is fetched as an Image, so the popup body must carry an Image component
            // and not only a RectTransform.
            container = mTransform.Find("Container").GetComponent<Image>();
            buyCountTxt = mTransform.Find("Container/Buy/BuyCount/BuyCountTxt").GetComponent<Text>();
            costCount = mTransform.Find("Container/Buy/Cost/CostCount").GetComponent<Text>();
            advertCount = mTransform.Find("Container/Advert/Count/AdvertCount").GetComponent<Text>();
            advertBtnTxt = mTransform.Find("Container/Advert/AdvertBtn/AdvertBtnTxt").GetComponent<Text>();
            costBtnTxt = mTransform.Find("Container/Buy/BuyBtn/CostBtnTxt").GetComponent<Text>();
            prizeNum = mTransform.Find("Container/Prize/PrizeNum").GetComponent<Text>();
            titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
            historyCount = mTransform.Find("Container/HistoryCount").GetComponent<Text>();
            // advert and buy are kept as GameObjects rather than components, so they can be
            // switched on and off as whole branches.
            advert = mTransform.Find("Container/Advert").gameObject;
            buy = mTransform.Find("Container/Buy").gameObject;

        }
    }
}
