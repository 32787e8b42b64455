namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.U2D;

	public class ArenaPlayerItemComponent : ComponentBase
	{
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button challentBtn;
        [UnityEngine.HideInInspector]
        public Image hotIcon;
        [UnityEngine.HideInInspector]
        public Image hot;
        [UnityEngine.HideInInspector]
        public Image scoreIcon;
        [UnityEngine.HideInInspector]
        public Image score;
        [UnityEngine.HideInInspector]
        public Image viewport;
        [UnityEngine.HideInInspector]
        public Image kuang;
        [UnityEngine.HideInInspector]
        public Image headIcon;
        [UnityEngine.HideInInspector]
        public Image titleIcon;
        [UnityEngine.HideInInspector]
        public Image costIcon;
        [UnityEngine.HideInInspector]
        public Image cost;
        [UnityEngine.HideInInspector]
        public Image hD;
        [UnityEngine.HideInInspector]
        public Image arrow;
        [UnityEngine.HideInInspector]
        public Image info;
        [UnityEngine.HideInInspector]
        public Text costTxt;
        [UnityEngine.HideInInspector]
        public Text title_Txt;
        [UnityEngine.HideInInspector]
        public Text scoreNum;
        [UnityEngine.HideInInspector]
        public Text name;
        [UnityEngine.HideInInspector]
        public Text challentBtnTxt;
        [UnityEngine.HideInInspector]
        public Text hotNum;
        [UnityEngine.HideInInspector]
        public GameObject actorGroup;
        [UnityEngine.HideInInspector]
        public GameObject content;

        public ArenaPlayerItemComponent(Transform transform) : base(transform)
        {
            this.challentBtn = mTransform.Find("ChallentBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.hotIcon = mTransform.Find("Info/Hot/HotIcon").GetComponent<Image>();
            this.hot = mTransform.Find("Info/Hot").GetComponent<Image>();
            this.scoreIcon = mTransform.Find("Info/Score/ScoreIcon").GetComponent<Image>();
            this.score = mTransform.Find("Info/Score").GetComponent<Image>();
            this.viewport = mTransform.Find("Info/ActorGroup/Viewport").GetComponent<Image>();
            this.kuang = mTransform.Find("Info/HeadBg/Kuang").GetComponent<Image>();
            this.headIcon = mTransform.Find("Info/HeadBg/HeadIcon").GetComponent<Image>();
            this.titleIcon = mTransform.Find("Info/HeadBg/TitleIcon").GetComponent<Image>();
            this.costIcon = mTransform.Find("ChallentBtn/Cost/CostIcon").GetComponent<Image>();
            this.cost = mTransform.Find("ChallentBtn/Cost").GetComponent<Image>();
            this.hD = mTransform.Find("ChallentBtn/ChallentBtnTxt/HD").GetComponent<Image>();
            this.arrow = mTransform.Find("ChallentBtn/Arrow").GetComponent<Image>();
            this.info = mTransform.Find("Info").GetComponent<Image>();
            this.costTxt = mTransform.Find("ChallentBtn/Cost/CostTxt").GetComponent<Text>();
            this.title_Txt = mTransform.Find("Info/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            this.scoreNum = mTransform.Find("Info/Score/ScoreNum").GetComponent<Text>();
            this.name = mTransform.Find("Info/Name").GetComponent<Text>();
            this.challentBtnTxt = mTransform.Find("ChallentBtn/ChallentBtnTxt").GetComponent<Text>();
            this.hotNum = mTransform.Find("Info/Hot/HotNum").GetComponent<Text>();
            this.actorGroup = mTransform.Find("Info/ActorGroup").gameObject;
            this.content = mTransform.Find("Info/ActorGroup/Viewport/Content").gameObject;
        }

	}
}
