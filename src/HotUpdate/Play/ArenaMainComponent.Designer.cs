namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.U2D;

	public class ArenaMainComponent : ComponentBase
	{
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button arenaItem2;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button arenaItem1;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button arenaItem3;
        [UnityEngine.HideInInspector]
        public Image bg;
        [UnityEngine.HideInInspector]
        public Image lockIma;
        [UnityEngine.HideInInspector]
        public Image hD;
        [UnityEngine.HideInInspector]
        public Image mask;
        [UnityEngine.HideInInspector]
        public Image arrow;
        [UnityEngine.HideInInspector]
        public Image attrIcon;
        [UnityEngine.HideInInspector]
        public Image ArenaItem2MaskI;
        [UnityEngine.HideInInspector]
        public Image AttrInfoAttrIconI;
        [UnityEngine.HideInInspector]
        public Image SmallTitleHDI;
        [UnityEngine.HideInInspector]
        public Image ArenaItem3MaskI;
        [UnityEngine.HideInInspector]
        public Image MaskLockImaI;
        [UnityEngine.HideInInspector]
        public Image AttrIconArrowI;
        [UnityEngine.HideInInspector]
        public Image SmallTitleHDI1;
        [UnityEngine.HideInInspector]
        public Image AttrInfoAttrIconI1;
        [UnityEngine.HideInInspector]
        public Image AttrIconArrowI1;
        [UnityEngine.HideInInspector]
        public Image MaskLockImaI1;
        [UnityEngine.HideInInspector]
        public Text rankTxt1;
        [UnityEngine.HideInInspector]
        public Text rankTxt2;
        [UnityEngine.HideInInspector]
        public Text countDown1;
        [UnityEngine.HideInInspector]
        public Text countDown;
        [UnityEngine.HideInInspector]
        public Text bigTitle;
        [UnityEngine.HideInInspector]
        public Text smallTitle;
        [UnityEngine.HideInInspector]
        public Text attrDes;
        [UnityEngine.HideInInspector]
        public Text timeTxt;
        [UnityEngine.HideInInspector]
        public Text scoreTxt;
        [UnityEngine.HideInInspector]
        public Text rankTxt;
        [UnityEngine.HideInInspector]
        public Text ArenaItem3ScoreTxtT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem3RankTxtT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem3CountDownT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem3BigTitleT;
        [UnityEngine.HideInInspector]
        public Text BigTitleSmallTitleT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem2CountDownT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem2ScoreTxtT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem2RankTxtT;
        [UnityEngine.HideInInspector]
        public Text CountDown1TimeTxtT;
        [UnityEngine.HideInInspector]
        public Text ArenaItem2BigTitleT;
        [UnityEngine.HideInInspector]
        public Text CountDownTimeTxtT;
        [UnityEngine.HideInInspector]
        public Text AttrInfoAttrDesT;
        [UnityEngine.HideInInspector]
        public Text BigTitleSmallTitleT1;
        [UnityEngine.HideInInspector]
        public Text CountDownTimeTxtT1;
        [UnityEngine.HideInInspector]
        public Text AttrInfoAttrDesT1;
        [UnityEngine.HideInInspector]
        public GameObject attrInfo;
        [UnityEngine.HideInInspector]
        public GameObject content;
        [UnityEngine.HideInInspector]
        public GameObject viewport;
        [UnityEngine.HideInInspector]
        public GameObject container;
        [UnityEngine.HideInInspector]
        public GameObject ArenaItem2AttrInfo;
        [UnityEngine.HideInInspector]
        public GameObject ArenaItem3AttrInfo;

        public ArenaMainComponent(Transform transform) : base(transform)
        {
            this.arenaItem2 = mTransform.Find("Container/Viewport/Content/ArenaItem2").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.arenaItem1 = mTransform.Find("Container/Viewport/Content/ArenaItem1").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.arenaItem3 = mTransform.Find("Container/Viewport/Content/ArenaItem3").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.bg = mTransform.Find("Container/Viewport/Content/ArenaItem2/bg").GetComponent<Image>();
            this.lockIma = mTransform.Find("Container/Viewport/Content/ArenaItem1/Mask/LockIma").GetComponent<Image>();
            this.hD = mTransform.Find("Container/Viewport/Content/ArenaItem1/BigTitle/SmallTitle/HD").GetComponent<Image>();
            this.mask = mTransform.Find("Container/Viewport/Content/ArenaItem1/Mask").GetComponent<Image>();
            this.arrow = mTransform.Find("Container/Viewport/Content/ArenaItem1/AttrInfo/AttrIcon/Arrow").GetComponent<Image>();
            this.attrIcon = mTransform.Find("Container/Viewport/Content/ArenaItem1/AttrInfo/AttrIcon").GetComponent<Image>();
            this.ArenaItem2MaskI = mTransform.Find("Container/Viewport/Content/ArenaItem2/Mask").GetComponent<Image>();
            this.AttrInfoAttrIconI = mTransform.Find("Container/Viewport/Content/ArenaItem2/AttrInfo/AttrIcon").GetComponent<Image>();
            this.SmallTitleHDI = mTransform.Find("Container/Viewport/Content/ArenaItem2/BigTitle/SmallTitle/HD").GetComponent<Image>();
            this.ArenaItem3MaskI = mTransform.Find("Container/Viewport/Content/ArenaItem3/Mask").GetComponent<Image>();
            this.MaskLockImaI = mTransform.Find("Container/Viewport/Content/ArenaItem2/Mask/LockIma").GetComponent<Image>();
            this.AttrIconArrowI = mTransform.Find("Container/Viewport/Content/ArenaItem2/AttrInfo/AttrIcon/Arrow").GetComponent<Image>();
            this.SmallTitleHDI1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/BigTitle/SmallTitle/HD").GetComponent<Image>();
            this.AttrInfoAttrIconI1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/AttrInfo/AttrIcon").GetComponent<Image>();
            this.AttrIconArrowI1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/AttrInfo/AttrIcon/Arrow").GetComponent<Image>();
            this.MaskLockImaI1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/Mask/LockIma").GetComponent<Image>();
            this.rankTxt1 = mTransform.Find("Container/Viewport/Content/ArenaItem2/RankTxt1").GetComponent<Text>();
            this.rankTxt2 = mTransform.Find("Container/Viewport/Content/ArenaItem2/RankTxt2").GetComponent<Text>();
            this.countDown1 = mTransform.Find("Container/Viewport/Content/ArenaItem2/CountDown1").GetComponent<Text>();
            this.countDown = mTransform.Find("Container/Viewport/Content/ArenaItem1/CountDown").GetComponent<Text>();
            this.bigTitle = mTransform.Find("Container/Viewport/Content/ArenaItem1/BigTitle").GetComponent<Text>();
            this.smallTitle = mTransform.Find("Container/Viewport/Content/ArenaItem1/BigTitle/SmallTitle").GetComponent<Text>();
            this.attrDes = mTransform.Find("Container/Viewport/Content/ArenaItem1/AttrInfo/AttrDes").GetComponent<Text>();
            this.timeTxt = mTransform.Find("Container/Viewport/Content/ArenaItem1/CountDown/TimeTxt").GetComponent<Text>();
            this.scoreTxt = mTransform.Find("Container/Viewport/Content/ArenaItem1/ScoreTxt").GetComponent<Text>();
            this.rankTxt = mTransform.Find("Container/Viewport/Content/ArenaItem1/RankTxt").GetComponent<Text>();
            this.ArenaItem3ScoreTxtT = mTransform.Find("Container/Viewport/Content/ArenaItem3/ScoreTxt").GetComponent<Text>();
            this.ArenaItem3RankTxtT = mTransform.Find("Container/Viewport/Content/ArenaItem3/RankTxt").GetComponent<Text>();
            this.ArenaItem3CountDownT = mTransform.Find("Container/Viewport/Content/ArenaItem3/CountDown").GetComponent<Text>();
            this.ArenaItem3BigTitleT = mTransform.Find("Container/Viewport/Content/ArenaItem3/BigTitle").GetComponent<Text>();
            this.BigTitleSmallTitleT = mTransform.Find("Container/Viewport/Content/ArenaItem2/BigTitle/SmallTitle").GetComponent<Text>();
            this.ArenaItem2CountDownT = mTransform.Find("Container/Viewport/Content/ArenaItem2/CountDown").GetComponent<Text>();
            this.ArenaItem2ScoreTxtT = mTransform.Find("Container/Viewport/Content/ArenaItem2/ScoreTxt").GetComponent<Text>();
            this.ArenaItem2RankTxtT = mTransform.Find("Container/Viewport/Content/ArenaItem2/RankTxt").GetComponent<Text>();
            this.CountDown1TimeTxtT = mTransform.Find("Container/Viewport/Content/ArenaItem2/CountDown1/TimeTxt").GetComponent<Text>();
            this.ArenaItem2BigTitleT = mTransform.Find("Container/Viewport/Content/ArenaItem2/BigTitle").GetComponent<Text>();
            this.CountDownTimeTxtT = mTransform.Find("Container/Viewport/Content/ArenaItem2/CountDown/TimeTxt").GetComponent<Text>();
            this.AttrInfoAttrDesT = mTransform.Find("Container/Viewport/Content/ArenaItem2/AttrInfo/AttrDes").GetComponent<Text>();
            this.BigTitleSmallTitleT1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/BigTitle/SmallTitle").GetComponent<Text>();
            this.CountDownTimeTxtT1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/CountDown/TimeTxt").GetComponent<Text>();
            this.AttrInfoAttrDesT1 = mTransform.Find("Container/Viewport/Content/ArenaItem3/AttrInfo/AttrDes").GetComponent<Text>();
            this.attrInfo = mTransform.Find("Container/Viewport/Content/ArenaItem1/AttrInfo").gameObject;
            this.content = mTransform.Find("Container/Viewport/Content").gameObject;
            this.viewport = mTransform.Find("Container/Viewport").gameObject;
            this.container = mTransform.Find("Container").gameObject;
            this.ArenaItem2AttrInfo = mTransform.Find("Container/Viewport/Content/ArenaItem2/AttrInfo").gameObject;
            this.ArenaItem3AttrInfo = mTransform.Find("Container/Viewport/Content/ArenaItem3/AttrInfo").gameObject;
        }

	}
}
