//------------------------------------------------------------------
//  Title: 通行证界面
//------------------------------------------------------------------
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;
using Google.Protobuf.Collections;
using UnityEngine.Playables;
using HotUpdate;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds the parts of one reward row in a season pass list. The constructor resolves fixed
	/// paths under the row's root and stores each result in a public field. A row has four areas.
	/// LeftGroup shows the level, MidGroup and RightGroup each show a reward with its own masks,
	/// lock, got icon and Red image, and TaskProgress and TaskProgressLast each hold a bar, with
	/// lines above and below. Every row prefab must share this exact hierarchy, because a missing
	/// node makes Find return null and the constructor throws.
	/// </summary>
	public class SeasonRewardItemComponent : ComponentBase
	{
        
        /// <summary>
        /// midRewardItem and rightRewardItem are the clickable reward slots; search_Btn sits beside
        /// them in RightGroup rather than inside RightRewardItem.
        /// </summary>
        [HideInInspector]
		public S3Button midRewardItem;
        [HideInInspector]
		public S3Button search_Btn;
        [HideInInspector]
		public S3Button rightRewardItem;
        [HideInInspector]
		public Image leftGroup;
        /// <summary>
        /// taskProgressBar is the child of taskProgress, and taskProgressBarLast is the child of
        /// taskProgressLast, giving two separate bar-and-background pairs per row.
        /// </summary>
        [HideInInspector]
		public Image taskProgressBar;
        [HideInInspector]
		public Image taskProgress;
        [HideInInspector]
		public Image topLine;
        [HideInInspector]
		public Image bottomLine;
        [HideInInspector]
		public Image rightRewardRed;
        [HideInInspector]
		public Image rightRewardLock;
        [HideInInspector]
		public Image rightRewardHasGetIcon;
        /// <summary>
        /// The Right reward images (Red, Lock, HasGetIcon, BigMask, GetMask) are siblings of
        /// RightRewardItem under RightGroup, not its children, so they stack over the button by
        /// sibling order rather than moving with it.
        /// </summary>
        [HideInInspector]
		public Image rightRewardBigMask;
        [HideInInspector]
		public Image rightRewardGetMask;
        [HideInInspector]
		public Image taskProgressLast;
        [HideInInspector]
		public Image rightRewardIcon_Ima;
        [HideInInspector]
		public Image taskProgressBarLast;
        /// <summary>
        /// image is the node named Image directly inside RightRewardItem, unlike the
        /// RightRewardItem2ImageI fields, which come from RightRewardItem2.
        /// </summary>
        [HideInInspector]
		public Image image;
        [HideInInspector]
		public Image levelItem;
        [HideInInspector]
		public Image midGroup;
        [HideInInspector]
		public Image midRewardIcon;
        /// <summary>
        /// The Mid overlays (GetMask, BigMask, HasGetIcon, RewardRed, RewardLock) are likewise
        /// children of MidGroup, siblings of MidRewardItem.
        /// </summary>
        [HideInInspector]
		public Image midRewardGetMask;
        [HideInInspector]
		public Image midRewardBigMask;
        [HideInInspector]
		public Image midRewardHasGetIcon;
        [HideInInspector]
		public Image rightRewardQua_Ima;
        [HideInInspector]
		public Image midRewardRewardRed;
        [HideInInspector]
		public Image midRewardRewardLock;
        [HideInInspector]
		public Image rightGroup;
        /// <summary>
        /// The four RightRewardItem2ImageI fields are read from the same path, so all of them hold
        /// one Image object.
        /// </summary>
        [HideInInspector]
		public Image RightRewardItem2ImageI;
        [HideInInspector]
		public Image RightRewardItem2ImageI1;
        [HideInInspector]
		public Image RightRewardItem2ImageI2;
        [HideInInspector]
		public Image RightRewardItem2ImageI3;
        [HideInInspector]
		public Text midRewardCount_Txt;
        [HideInInspector]
		public Text level_Txt;
        [HideInInspector]
		public Text rightRewardCount_Txt;
        /// <summary>
        /// rightRewardItem_Txt sits under RightRewardItem2/Image, so it shows or hides together
        /// with rightRewardItem2.
        /// </summary>
        [HideInInspector]
		public Text rightRewardItem_Txt;
        [HideInInspector]
		public Text rightRewardQua_Txt;
        [HideInInspector]
		public GameObject rightRewardItem2;
		/// <summary>
		/// The base constructor runs first; the lookups then use mTransform and stand alone, so
		/// their order is free, but the first missing path throws.
		/// </summary>
		public SeasonRewardItemComponent(Transform transform) :base(transform)
		{
			this.midRewardItem = mTransform.Find("MidGroup/MidRewardItem").GetComponent<S3Button>();
			this.search_Btn = mTransform.Find("RightGroup/Search_Btn").GetComponent<S3Button>();
			this.rightRewardItem = mTransform.Find("RightGroup/RightRewardItem").GetComponent<S3Button>();
			this.leftGroup = mTransform.Find("LeftGroup").GetComponent<Image>();
			this.taskProgressBar = mTransform.Find("TaskProgress/TaskProgressBar").GetComponent<Image>();
			this.taskProgress = mTransform.Find("TaskProgress").GetComponent<Image>();
			this.topLine = mTransform.Find("TopLine").GetComponent<Image>();
			this.bottomLine = mTransform.Find("BottomLine").GetComponent<Image>();
			this.rightRewardRed = mTransform.Find("RightGroup/RightRewardRed").GetComponent<Image>();
			this.rightRewardLock = mTransform.Find("RightGroup/RightRewardLock").GetComponent<Image>();
			this.rightRewardHasGetIcon = mTransform.Find("RightGroup/RightRewardHasGetIcon").GetComponent<Image>();
			this.rightRewardBigMask = mTransform.Find("RightGroup/RightRewardBigMask").GetComponent<Image>();
			this.rightRewardGetMask = mTransform.Find("RightGroup/RightRewardGetMask").GetComponent<Image>();
			// TaskProgressLast is a direct child of the row root, a sibling of TaskProgress, not
			// nested inside it.
			this.taskProgressLast = mTransform.Find("TaskProgressLast").GetComponent<Image>();
			this.rightRewardIcon_Ima = mTransform.Find("RightGroup/RightRewardItem/RightRewardIcon_Ima").GetComponent<Image>();
			this.taskProgressBarLast = mTransform.Find("TaskProgressLast/TaskProgressBarLast").GetComponent<Image>();
			this.image = mTransform.Find("RightGroup/RightRewardItem/Image").GetComponent<Image>();
			this.levelItem = mTransform.Find("LeftGroup/LevelItem").GetComponent<Image>();
			this.midGroup = mTransform.Find("MidGroup").GetComponent<Image>();
			this.midRewardIcon = mTransform.Find("MidGroup/MidRewardItem/MidRewardIcon").GetComponent<Image>();
			this.midRewardGetMask = mTransform.Find("MidGroup/MidRewardGetMask").GetComponent<Image>();
			this.midRewardBigMask = mTransform.Find("MidGroup/MidRewardBigMask").GetComponent<Image>();
			this.midRewardHasGetIcon = mTransform.Find("MidGroup/MidRewardHasGetIcon").GetComponent<Image>();
			this.rightRewardQua_Ima = mTransform.Find("RightGroup/RightRewardItem/RightRewardQua_Ima").GetComponent<Image>();
			this.midRewardRewardRed = mTransform.Find("MidGroup/MidRewardRewardRed").GetComponent<Image>();
			this.midRewardRewardLock = mTransform.Find("MidGroup/MidRewardRewardLock").GetComponent<Image>();
			this.rightGroup = mTransform.Find("RightGroup").GetComponent<Image>();
			this.RightRewardItem2ImageI = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<Image>();
			this.RightRewardItem2ImageI1 = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<Image>();
			this.RightRewardItem2ImageI2 = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<Image>();
			this.RightRewardItem2ImageI3 = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<Image>();
			this.midRewardCount_Txt = mTransform.Find("MidGroup/MidRewardItem/MidRewardCount_Txt").GetComponent<Text>();
			this.level_Txt = mTransform.Find("LeftGroup/LevelItem/Level_Txt").GetComponent<Text>();
			this.rightRewardCount_Txt = mTransform.Find("RightGroup/RightRewardItem/RightRewardCount_Txt").GetComponent<Text>();
			this.rightRewardItem_Txt = mTransform.Find("RightGroup/RightRewardItem2/Image/RightRewardItem_Txt").GetComponent<Text>();
			this.rightRewardQua_Txt = mTransform.Find("RightGroup/RightRewardItem/RightRewardQua_Txt").GetComponent<Text>();
			// Stored as a GameObject, so only the node's existence is required, not any component
			// on it.
			this.rightRewardItem2 = mTransform.Find("RightGroup/RightRewardItem2").gameObject;
		}
	}
}
