/*
 * Three view holders for the online gift window, a gift group cell and a single gift cell. Each
 * constructor resolves its widgets from the given transform by fixed child paths, once, so later
 * code reads fields instead of searching the hierarchy. Transform.Find returns null for a missing
 * path, so the chained GetComponent call fails if the prefab layout differs.
 */
using UnityEngine;
using UnityEngine.UI;

using HotUpdate;
using HotUpdate.UIExtern;


namespace HotUpdate.Play
{
    /// <summary>
    /// Window-level widgets. OnLineGiftWindow takes its LoopScrollCellList from the object that
    /// holds scrollView, writes the day countdown into timeTxt, and fills title and bottomTxt.
    /// </summary>
    public class OnLineGiftComponent : ComponentBase
    {
        [HideInInspector]
        public Image image ;
 
        [HideInInspector]
        public Image scrollView ;
 
        [HideInInspector]
        public Text title ;
 
        [HideInInspector]
        public Text timeTxt ;
  
        [HideInInspector]
        public Text titleTxt;
 
        [HideInInspector]
        public Text bottomTxt ;
 
        [HideInInspector]
        public GameObject mainArea ;
 


        /// <summary>
        /// The title text is under MainArea/Image, so it moves and hides together with the image.
        /// </summary>
        public OnLineGiftComponent(Transform transform) : base(transform)
        {

            image = mTransform.Find("MainArea/Image").GetComponent<Image>();
            scrollView = mTransform.Find("MainArea/ScrollView").GetComponent<Image>();
            title = mTransform.Find("MainArea/Image/title").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/TimeBg/TimeTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("MainArea/titleTxt").GetComponent<Text>();
            bottomTxt = mTransform.Find("MainArea/BottomTxt").GetComponent<Text>();
            mainArea = mTransform.Find("MainArea").gameObject;

        }
       
    }

    /// <summary>
    /// Widgets of one group cell. OnLineGiftGroupItem shows goBtn only for groups that have a jump
    /// target, and reads the inner list from scrollView.
    /// </summary>
    public class OnLineGiftGroupComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button goBtn;
 
        [HideInInspector]
        public Text titleTxt;
 
        [HideInInspector]
        public GameObject scrollView;


        /// <summary>
        /// scrollView is kept as a GameObject because only its LoopScrollCellList component is
        /// needed.
        /// </summary>
        public OnLineGiftGroupComponent(Transform transform) : base(transform)
        {

            goBtn = mTransform.Find("GoBtn").GetComponent<S3Button>();
            titleTxt = mTransform.Find("TitleTxt").GetComponent<Text>();
            scrollView = mTransform.Find("ScrollView").gameObject;

        }
       
    }

    /// <summary>
    /// Widgets of one gift cell. OnLineGiftItem toggles these according to whether the gift is
    /// locked, claimable or claimed.
    /// </summary>
    public class OnLineGiftItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button icon;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image getBtn;
        [HideInInspector]
        public Image finishImg;

        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image finish;

        [HideInInspector]
        public Text nameTxt ;
 
        [HideInInspector]
        public Text numTxt;
 
        [HideInInspector]
        public Text prizeTxt ;
 
        [HideInInspector]
        public Text timeTxt ;
 
        [HideInInspector]
        public Text finishTxt ;


        /// <summary>
        /// The cell root carries its own Image and S3Button, so OnLineGiftItem fetches those
        /// itself; only the children are found here.
        /// </summary>
        public OnLineGiftItemComponent(Transform transform) : base(transform)
        {

            icon = mTransform.Find("Icon").GetComponent<S3Button>();
            // hD is the object OnLineGiftItem registers with HDManager and turns on when its
            // countdown ends.
            hD = mTransform.Find("HD").GetComponent<Image>();
            getBtn = mTransform.Find("GetBtn").GetComponent<Image>();
            finishImg = mTransform.Find("FinishImg").GetComponent<Image>();
            mask = mTransform.Find("mask").GetComponent<Image>();
            finish = mTransform.Find("finish").GetComponent<Image>();
            nameTxt = mTransform.Find("NameTxt").GetComponent<Text>();
            numTxt = mTransform.Find("NumTxt").GetComponent<Text>();
            prizeTxt = mTransform.Find("PrizeTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("TimeTxt").GetComponent<Text>();
            finishTxt = mTransform.Find("FinishTxt").GetComponent<Text>();

        }
       
    }

}
