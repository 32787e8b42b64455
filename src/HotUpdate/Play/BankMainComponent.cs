/*
 * Looks up the bank panel's child objects by fixed hierarchy paths once, in the constructor, and
 * exposes them as public fields for other code to fill in and wire up. Every path is resolved
 * relative to mTransform, which comes from ComponentBase. If a child is renamed or moved,
 * Transform.Find returns null and the GetComponent call after it throws, so the prefab hierarchy
 * and these path strings must change together.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BankMainComponent : ComponentBase
    {
		/// <summary>
		/// HideInInspector keeps these references out of the Unity inspector; the constructor below
		/// is what sets them.
		/// </summary>
		[HideInInspector] public S3Button mask;
		[HideInInspector] public S3Button costIcon;
		[HideInInspector] public S3Button rewardIcon;
		[HideInInspector] public S3Button get_Btn;
		[HideInInspector] public S3Button help_Btn;
		[HideInInspector] public Image progressBar;
		[HideInInspector] public Image progressbar;
		[HideInInspector] public Image box;
		[HideInInspector] public Image hD;
		[HideInInspector] public Image bg;
		[HideInInspector] public Text num;
		[HideInInspector] public Text tabBtnTxt;
		[HideInInspector] public Text time_Txt;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text des_Txt;
		[HideInInspector] public Text tips;
		[HideInInspector] public Text rewardNum;
		[HideInInspector] public Text barTxt;
		[HideInInspector] public Text costTile;
		[HideInInspector] public Text rewardTile;
		[HideInInspector] public GameObject mainArea;
		[HideInInspector] public GameObject cost;
		[HideInInspector] public GameObject reward;
        
        public BankMainComponent(Transform transform) : base(transform)
        {
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			costIcon = mTransform.Find("MainArea/Cost/CostIcon").GetComponent<S3Button>();
			rewardIcon = mTransform.Find("MainArea/Reward/RewardIcon").GetComponent<S3Button>();
			get_Btn = mTransform.Find("MainArea/Get_Btn").GetComponent<S3Button>();
			help_Btn = mTransform.Find("MainArea/Help_Btn").GetComponent<S3Button>();
			// progressBar is the child image "ProgressBar" under "MainArea/progressbar", while
			// progressbar on the next line is that parent's own image; the two fields differ only
			// by letter case.
			progressBar = mTransform.Find("MainArea/progressbar/ProgressBar").GetComponent<Image>();
			progressbar = mTransform.Find("MainArea/progressbar").GetComponent<Image>();
			box = mTransform.Find("MainArea/progressbar/Box").GetComponent<Image>();
			hD = mTransform.Find("MainArea/Get_Btn/HD").GetComponent<Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			num = mTransform.Find("MainArea/Cost/Num").GetComponent<Text>();
			tabBtnTxt = mTransform.Find("MainArea/Get_Btn/TabBtnTxt").GetComponent<Text>();
			time_Txt = mTransform.Find("MainArea/Time_Grp/Time_Txt").GetComponent<Text>();
			title_Txt = mTransform.Find("MainArea/Title_Txt").GetComponent<Text>();
			des_Txt = mTransform.Find("MainArea/Des_Txt").GetComponent<Text>();
			tips = mTransform.Find("MainArea/Tips").GetComponent<Text>();
			rewardNum = mTransform.Find("MainArea/Reward/RewardNum").GetComponent<Text>();
			barTxt = mTransform.Find("MainArea/progressbar/BarTxt").GetComponent<Text>();
			costTile = mTransform.Find("MainArea/Cost/CostTile").GetComponent<Text>();
			rewardTile = mTransform.Find("MainArea/Reward/RewardTile").GetComponent<Text>();
			// The last three entries hold GameObjects rather than components, so callers can
			// switch whole groups on or off, such as the cost and reward blocks.
			mainArea = mTransform.Find("MainArea").gameObject;
			cost = mTransform.Find("MainArea/Cost").gameObject;
			reward = mTransform.Find("MainArea/Reward").gameObject;
        }
    }
}
