// Generate Id:fab6c3c0-c8a7-4750-bef3-f9ff0eae6ad1
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;

namespace HotUpdate.Play
{
	/// <summary>
	/// Holds references to the rebate prefab's widgets, each resolved once by a fixed child path
	/// under MainArea. The window builds this in OnInited and reads these fields to fill the view.
	/// </summary>
	public class AccumulativeRebateComponent : ComponentBase
	{
		/// <summary>
		/// HideInInspector hides these public fields in the Unity inspector; their values come only
		/// from the path lookups in the constructor.
		/// </summary>
		[HideInInspector] public S3Button quitBtn;
		[HideInInspector] public S3Button freeItem;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image activityGroup;
		[HideInInspector] public Image bottomBg;
		[HideInInspector] public Image get;
		[HideInInspector] public Image hD;
		[HideInInspector] public Image mask;
		[HideInInspector] public Image topBg;
		[HideInInspector] public GameObject giftBagGroup;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject ViewportContent;
		[HideInInspector] public Image freePrizeIcon;
		[HideInInspector] public Text numTxt;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text timeTxt;
		[HideInInspector] public Text tittleTxt;

		/// <summary>
		/// Each lookup calls Transform.Find with a slash-separated path relative to mTransform. If
		/// a node is renamed or moved in the prefab, Find returns null and the following
		/// GetComponent or .gameObject access throws a NullReferenceException.
		/// </summary>
		public AccumulativeRebateComponent(Transform transform) : base(transform)
		{
			quitBtn= mTransform.Find("MainArea/BottomContainer/QuitBtn").GetComponent<S3Button>();
			freeItem= mTransform.Find("MainArea/TopContainer/FreeItem").GetComponent<S3Button>();
			bg= mTransform.Find("MainArea/Bg").GetComponent<Image>();
			// activityGroup and giftBagGroup are the objects the window takes its
			// LoopScrollCellList components from: the entrance strip and the reward tier list
			// respectively.
			activityGroup= mTransform.Find("MainArea/BottomContainer/ActivityGroup").GetComponent<Image>();
			bottomBg= mTransform.Find("MainArea/BottomContainer/bottomBg").GetComponent<Image>();
			get= mTransform.Find("MainArea/TopContainer/FreeItem/Get").GetComponent<Image>();
			hD= mTransform.Find("MainArea/TopContainer/FreeItem/HD").GetComponent<Image>();
			mask= mTransform.Find("MainArea/TopContainer/FreeItem/Mask").GetComponent<Image>();
			topBg= mTransform.Find("MainArea/TopContainer/topBg").GetComponent<Image>();
			freePrizeIcon= mTransform.Find("MainArea/TopContainer/FreeItem/FreePrizeIcon").GetComponent<Image>();
			numTxt= mTransform.Find("MainArea/TopContainer/FreeItem/NumTxt").GetComponent<Text>();
			desTxt= mTransform.Find("MainArea/TopContainer/DesTxt").GetComponent<Text>();
			timeTxt= mTransform.Find("MainArea/TopContainer/TimeTxt").GetComponent<Text>();
			tittleTxt= mTransform.Find("MainArea/TopContainer/TittleTxt").GetComponent<Text>();
			giftBagGroup= mTransform.Find("MainArea/Container/GiftBagGroup").gameObject;
			// There are two separate scroll areas: viewport and content sit inside ActivityGroup
			// in the bottom container, while ViewportContent sits inside GiftBagGroup under
			// Container.
			viewport= mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport").gameObject;
			content= mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport/Content").gameObject;
			container= mTransform.Find("MainArea/Container").gameObject;
			ViewportContent= mTransform.Find("MainArea/Container/GiftBagGroup/Viewport/Content").gameObject;
		}
	}
}
