using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HireHistoryComponent: ComponentBase
    {
        /// <summary>
        /// Field comments show paths from the node named Hire_History; the constructor omits that
        /// segment because Find resolves below the given transform.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Building
        public GameObject building;
        [HideInInspector] //Hire_History/Container/Top
        public GameObject top;
        /// <summary>
        /// btnGroup is kept as a GameObject while its Icon, Bg and Line children are kept as
        /// Images, so the whole group and each of its parts can be reached separately.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Actor/AddBtn/BtnGroup
        public GameObject btnGroup;
        [HideInInspector] //Hire_History/Container
        public GameObject container;
        /// <summary>
        /// Mask is the only widget outside Container, and it is fetched as an S3Button like
        /// UpgradeBtn and AddBtn.
        /// </summary>
        [HideInInspector] //Hire_History/Mask
        public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector] //Hire_History/Container/UpgradeBtn
        public HotUpdate.UIExtern.S3Button upgradeBtn;
        [HideInInspector] //Hire_History/Container/Actor/AddBtn
        public HotUpdate.UIExtern.S3Button addBtn;
        /// <summary>
        /// icon is the Icon under Actor/AddBtn/BtnGroup; the Icon under Tips is held by TipsIconI
        /// further down.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Actor/AddBtn/BtnGroup/Icon
        public Image icon;
        [HideInInspector] //Hire_History/Container/FullIma
        public Image fullIma;
        [HideInInspector] //Hire_History/Container/Prize
        public Image prize;
        [HideInInspector] //Hire_History/Container/Prize/Title
        public Image title;
        [HideInInspector] //Hire_History/Container/Prize/PrizeBg
        public Image prizeBg;
        [HideInInspector] //Hire_History/Container/Prize/PrizeBg/PrizeIcon
        public Image prizeIcon;
        /// <summary>
        /// Prize, Hire and Treasure each pair an Image section with its own icon and text children
        /// such as PrizeAddTxt, HireAddTxt and TreasureAddTxt, so changing one section's layout
        /// means updating every path that passes through it here.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Hire
        public Image hire;
        [HideInInspector] //Hire_History/Container/Hire/HireIcon
        public Image hireIcon;
        [HideInInspector] //Hire_History/Container/Treasure
        public Image treasure;
        [HideInInspector] //Hire_History/Container/Treasure/TreasureIcon
        public Image treasureIcon;
        [HideInInspector] //Hire_History/Container/Tips
        public Image tips;
        [HideInInspector] //Hire_History/Container/Cost
        public Image cost;
        [HideInInspector] //Hire_History/Container/Cost/CostIcon
        public Image costIcon;
        [HideInInspector] //Hire_History/Container/Actor/WuxingIma
        public Image wuxingIma;
        [HideInInspector] //Hire_History/Container/Actor/RaceIma
        public Image raceIma;
        [HideInInspector] //Hire_History/Container/Actor/HD
        public Image hD;
        /// <summary>
        /// star is an Image under Actor with its StarTxt label nested inside it, the same
        /// Star/StarTxt layout the hire list item uses.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Actor/Star
        public Image star;
        [HideInInspector] //Hire_History/Container/Top/Lv
        public Image lv;
        [HideInInspector] //Hire_History/Container/Current/CurrentIcon
        public Image currentIcon;
        [HideInInspector] //Hire_History/Container/Building/BuildIcon
        public Image buildIcon;
        [HideInInspector] //Hire_History/Container/Top/Line
        public Image line;
        [HideInInspector] //Hire_History/Container/Actor
        public Image actor;
        [HideInInspector] //Hire_History/Container/Current
        public Image current;
        [HideInInspector] //Hire_History/Container/Actor/ModelParent
        public Image modelParent;
        /// <summary>
        /// bg is Building/Bg; the Bg under AddBtn/BtnGroup goes into BtnGroupBgI, and likewise line
        /// is Top/Line while BtnGroupLineI is BtnGroup/Line, so nodes sharing a name still land in
        /// separate fields.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Building/Bg
        public Image bg;
        [HideInInspector] //Hire_History/Container/Actor/AddBtn/BtnGroup/Bg
        public Image BtnGroupBgI;
        [HideInInspector] //Hire_History/Container/Actor/AddBtn/BtnGroup/Line
        public Image BtnGroupLineI;
        [HideInInspector] //Hire_History/Container/Tips/Icon
        public Image TipsIconI;
        [HideInInspector] //Hire_History/Container/Cost/CostNum
        public Text costNum;
        [HideInInspector] //Hire_History/Container/Tips/TipsTxt
        public Text tipsTxt;
        [HideInInspector] //Hire_History/Container/Current/CurrentNum
        public Text currentNum;
        [HideInInspector] //Hire_History/Container/UpgradeBtn/UpgradeTxt
        public Text upgradeTxt;
        [HideInInspector] //Hire_History/Container/Treasure/TreasureAddTxt
        public Text treasureAddTxt;
        [HideInInspector] //Hire_History/Container/Treasure/TreasureExpTxt
        public Text treasureExpTxt;
        [HideInInspector] //Hire_History/Container/Hire/HireExpTxt
        public Text hireExpTxt;
        [HideInInspector] //Hire_History/Container/Actor/Star/StarTxt
        public Text starTxt;
        [HideInInspector] //Hire_History/Container/Top/Lv/LvTxt
        public Text lvTxt;
        [HideInInspector] //Hire_History/Container/Prize/PrizeAddTxt
        public Text prizeAddTxt;
        [HideInInspector] //Hire_History/Container/Prize/PrizeTxt
        public Text prizeTxt;
        [HideInInspector] //Hire_History/Container/Prize/Title/TitleTxt
        public Text titleTxt;
        [HideInInspector] //Hire_History/Container/Top/Name
        public Text name;
        [HideInInspector] //Hire_History/Container/Actor/QuaTxt
        public Text quaTxt;
        [HideInInspector] //Hire_History/Container/Hire/HireAddTxt
        public Text hireAddTxt;
        /// <summary>
        /// txt is the label inside FullIma, which is a direct child of Container beside the Prize
        /// and Hire sections.
        /// </summary>
        [HideInInspector] //Hire_History/Container/FullIma/Txt
        public Text txt;

        /// <summary>
        /// The base(transform) call runs before this body, and every lookup below goes through the
        /// inherited mTransform; a path absent from the hierarchy makes Find return null and the
        /// chained call throw, so construction stops at that line. A node present without the
        /// requested component leaves its field null instead.
        /// </summary>
        public HireHistoryComponent(Transform transform): base(transform)
        {
			// Find paths descend one child name per slash, so each string must match the node
			// names along the whole chain exactly.
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			upgradeBtn = mTransform.Find("Container/UpgradeBtn").GetComponent<S3Button>();
			addBtn = mTransform.Find("Container/Actor/AddBtn").GetComponent<S3Button>();
			icon = mTransform.Find("Container/Actor/AddBtn/BtnGroup/Icon").GetComponent<Image>();
			fullIma = mTransform.Find("Container/FullIma").GetComponent<Image>();
			prize = mTransform.Find("Container/Prize").GetComponent<Image>();
			title = mTransform.Find("Container/Prize/Title").GetComponent<Image>();
			prizeBg = mTransform.Find("Container/Prize/PrizeBg").GetComponent<Image>();
			prizeIcon = mTransform.Find("Container/Prize/PrizeBg/PrizeIcon").GetComponent<Image>();
			hire = mTransform.Find("Container/Hire").GetComponent<Image>();
			hireIcon = mTransform.Find("Container/Hire/HireIcon").GetComponent<Image>();
			treasure = mTransform.Find("Container/Treasure").GetComponent<Image>();
			treasureIcon = mTransform.Find("Container/Treasure/TreasureIcon").GetComponent<Image>();
			tips = mTransform.Find("Container/Tips").GetComponent<Image>();
			cost = mTransform.Find("Container/Cost").GetComponent<Image>();
			costIcon = mTransform.Find("Container/Cost/CostIcon").GetComponent<Image>();
			wuxingIma = mTransform.Find("Container/Actor/WuxingIma").GetComponent<Image>();
			raceIma = mTransform.Find("Container/Actor/RaceIma").GetComponent<Image>();
			hD = mTransform.Find("Container/Actor/HD").GetComponent<Image>();
			star = mTransform.Find("Container/Actor/Star").GetComponent<Image>();
			lv = mTransform.Find("Container/Top/Lv").GetComponent<Image>();
			currentIcon = mTransform.Find("Container/Current/CurrentIcon").GetComponent<Image>();
			buildIcon = mTransform.Find("Container/Building/BuildIcon").GetComponent<Image>();
			line = mTransform.Find("Container/Top/Line").GetComponent<Image>();
			actor = mTransform.Find("Container/Actor").GetComponent<Image>();
			current = mTransform.Find("Container/Current").GetComponent<Image>();
			modelParent = mTransform.Find("Container/Actor/ModelParent").GetComponent<Image>();
			bg = mTransform.Find("Container/Building/Bg").GetComponent<Image>();
			BtnGroupBgI = mTransform.Find("Container/Actor/AddBtn/BtnGroup/Bg").GetComponent<Image>();
			BtnGroupLineI = mTransform.Find("Container/Actor/AddBtn/BtnGroup/Line").GetComponent<Image>();
			TipsIconI = mTransform.Find("Container/Tips/Icon").GetComponent<Image>();
			costNum = mTransform.Find("Container/Cost/CostNum").GetComponent<Text>();
			tipsTxt = mTransform.Find("Container/Tips/TipsTxt").GetComponent<Text>();
			currentNum = mTransform.Find("Container/Current/CurrentNum").GetComponent<Text>();
			upgradeTxt = mTransform.Find("Container/UpgradeBtn/UpgradeTxt").GetComponent<Text>();
			treasureAddTxt = mTransform.Find("Container/Treasure/TreasureAddTxt").GetComponent<Text>();
			treasureExpTxt = mTransform.Find("Container/Treasure/TreasureExpTxt").GetComponent<Text>();
			hireExpTxt = mTransform.Find("Container/Hire/HireExpTxt").GetComponent<Text>();
			starTxt = mTransform.Find("Container/Actor/Star/StarTxt").GetComponent<Text>();
			lvTxt = mTransform.Find("Container/Top/Lv/LvTxt").GetComponent<Text>();
			prizeAddTxt = mTransform.Find("Container/Prize/PrizeAddTxt").GetComponent<Text>();
			prizeTxt = mTransform.Find("Container/Prize/PrizeTxt").GetComponent<Text>();
			titleTxt = mTransform.Find("Container/Prize/Title/TitleTxt").GetComponent<Text>();
			name = mTransform.Find("Container/Top/Name").GetComponent<Text>();
			quaTxt = mTransform.Find("Container/Actor/QuaTxt").GetComponent<Text>();
			hireAddTxt = mTransform.Find("Container/Hire/HireAddTxt").GetComponent<Text>();
			txt = mTransform.Find("Container/FullIma/Txt").GetComponent<Text>();
			// The bare GameObject lookups come last; they require only that the node exists, since
			// no component is requested.
			building = mTransform.Find("Container/Building").gameObject;
			top = mTransform.Find("Container/Top").gameObject;
			btnGroup = mTransform.Find("Container/Actor/AddBtn/BtnGroup").gameObject;
			// Every path above except Mask passes through Container, so if all earlier lookups
			// succeeded this one does too.
			container = mTransform.Find("Container").gameObject;
            
		}
    }
}
