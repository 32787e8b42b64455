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
using System;
using UnityEngine.Playables;
using HotUpdate;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds the parts of one task entry in a season pass list. The constructor resolves fixed
	/// child paths and stores each result in a public field: a reward button with icon, text and HD
	/// image, a title, a description, a progress bar with text, a HasGetTip notice with arrow, and
	/// a BlackMask made of left and right halves. A missing node makes the constructor throw.
	/// </summary>
	public class SeasonTaskItemComponent : ComponentBase
	{
        
        /// <summary>
        /// rewardBg is both the clickable area and the parent of reward_Icon, hD and reward_Txt.
        /// </summary>
        [HideInInspector]
		public S3Button rewardBg;
        [HideInInspector]
		public Image reward_Icon;
        [HideInInspector]
		public Image hD;
        [HideInInspector]
		public Image title;
        [HideInInspector]
		public Image progress;
        [HideInInspector]
		public Image progressBar;
        [HideInInspector]
		public Image hasGetTip;
        [HideInInspector]
		public Image rMask;
        [HideInInspector]
		public Image lMask;
        [HideInInspector]
		public Image hasGetArrow;
        [HideInInspector]
		public Text reward_Txt;
        [HideInInspector]
		public Text title_Txt;
        [HideInInspector]
		public Text desc_Txt;
        [HideInInspector]
		public Text progress_Txt;
        [HideInInspector]
		public Text hasGetTxt;
        /// <summary>
        /// blackMask is stored as a GameObject, and rMask and lMask are its children, so they show
        /// or hide together with it.
        /// </summary>
        [HideInInspector]
		public GameObject blackMask;
		/// <summary>
		/// After the base constructor runs, each lookup resolves from mTransform on its own, and
		/// the first path that is missing throws.
		/// </summary>
		public SeasonTaskItemComponent(Transform transform) :base(transform)
		{
			this.rewardBg = mTransform.Find("RewardBg").GetComponent<S3Button>();
			this.reward_Icon = mTransform.Find("RewardBg/Reward_Icon").GetComponent<Image>();
			this.hD = mTransform.Find("RewardBg/HD").GetComponent<Image>();
			this.title = mTransform.Find("Title").GetComponent<Image>();
			this.progress = mTransform.Find("Progress").GetComponent<Image>();
			this.progressBar = mTransform.Find("Progress/ProgressBar").GetComponent<Image>();
			this.hasGetTip = mTransform.Find("HasGetTip").GetComponent<Image>();
			this.rMask = mTransform.Find("BlackMask/RMask").GetComponent<Image>();
			this.lMask = mTransform.Find("BlackMask/LMask").GetComponent<Image>();
			this.hasGetArrow = mTransform.Find("HasGetArrow").GetComponent<Image>();
			this.reward_Txt = mTransform.Find("RewardBg/Reward_Txt").GetComponent<Text>();
			this.title_Txt = mTransform.Find("Title/Title_Txt").GetComponent<Text>();
			this.desc_Txt = mTransform.Find("Desc_Txt").GetComponent<Text>();
			this.progress_Txt = mTransform.Find("Progress/Progress_Txt").GetComponent<Text>();
			this.hasGetTxt = mTransform.Find("HasGetTip/HasGetTxt").GetComponent<Text>();
			this.blackMask = mTransform.Find("BlackMask").gameObject;
		}
	}
}
