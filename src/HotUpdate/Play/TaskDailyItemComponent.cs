/*
 * Resolves the children of one daily task row prefab into typed fields once, in the constructor,
 * so TaskDailyItem can reach them without repeated lookups. Paths are relative to the transform
 * passed to ComponentBase and read back through mTransform. They follow three groups: Left for
 * title, progress and jump; Mid for the normal prize button; and Right for the advert prize
 * button. Every path must exist and carry the named component. Transform.Find returns null for a
 * missing path, so the GetComponent call that follows throws and the row cannot be built.
 */
using System;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
	public class TaskDailyItemComponent : ComponentBase
	{
	    /// <summary>
	    /// HideInInspector keeps these public fields out of the Unity Inspector; they are filled in
	    /// the constructor, not by serialization.
	    /// </summary>
	    [HideInInspector] public HotUpdate.UIExtern.S3Button right;
	    [HideInInspector] public HotUpdate.UIExtern.S3Button jumpBtn;
	    [HideInInspector] public HotUpdate.UIExtern.S3Button mid;
	    [HideInInspector] public UnityEngine.UI.Image lBgIma;
	    [HideInInspector] public UnityEngine.UI.Image rIcon;
	    [HideInInspector] public UnityEngine.UI.Image rIconBg;
	    [HideInInspector] public UnityEngine.UI.Image rBgOn;
	    /// <summary>
	    /// Object that TaskDailyItem registers with HDManager under an id built from the row's task
	    /// id.
	    /// </summary>
	    [HideInInspector] public UnityEngine.UI.Image mHD;
	    [HideInInspector] public UnityEngine.UI.Image mGetIma;
	    [HideInInspector] public UnityEngine.UI.Image mMask;
	    [HideInInspector] public UnityEngine.UI.Image mIcon;
	    [HideInInspector] public UnityEngine.UI.Image mIconBg;
	    [HideInInspector] public UnityEngine.UI.Image mBgOn;
	    [HideInInspector] public UnityEngine.UI.Image jumpImg;
	    [HideInInspector] public UnityEngine.UI.Image finishIma;
	    /// <summary>
	    /// Held as an Image. TaskDailyItem fetches the ProcessBar component from this same object
	    /// to set progress.
	    /// </summary>
	    [HideInInspector] public UnityEngine.UI.Image progressBar;
	    [HideInInspector] public UnityEngine.UI.Image rMask;
	    [HideInInspector] public UnityEngine.UI.Image rGet;
	    [HideInInspector] public UnityEngine.UI.Text mNum;
	    [HideInInspector] public UnityEngine.UI.Text jumpTxt;
	    [HideInInspector] public UnityEngine.UI.Text txt;
	    [HideInInspector] public UnityEngine.UI.Text titleTxt;
	    [HideInInspector] public UnityEngine.UI.Text progressTxt;
	    [HideInInspector] public UnityEngine.UI.Text rNum;

		public TaskDailyItemComponent(Transform transform)
			:base(transform)
		{
		    this.right = this.mTransform.Find("Right").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.jumpBtn = this.mTransform.Find("Left/JumpBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.mid = this.mTransform.Find("Mid").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.lBgIma = this.mTransform.Find("Left/LBgIma").GetComponent<UnityEngine.UI.Image>();
		    this.rIcon = this.mTransform.Find("Right/RIcon").GetComponent<UnityEngine.UI.Image>();
		    this.rIconBg = this.mTransform.Find("Right/RIconBg").GetComponent<UnityEngine.UI.Image>();
		    this.rBgOn = this.mTransform.Find("Right/RBgOn").GetComponent<UnityEngine.UI.Image>();
		    this.mHD = this.mTransform.Find("Mid/MHD").GetComponent<UnityEngine.UI.Image>();
		    this.mGetIma = this.mTransform.Find("Mid/MGetIma").GetComponent<UnityEngine.UI.Image>();
		    this.mMask = this.mTransform.Find("Mid/MMask").GetComponent<UnityEngine.UI.Image>();
		    this.mIcon = this.mTransform.Find("Mid/MIcon").GetComponent<UnityEngine.UI.Image>();
		    this.mIconBg = this.mTransform.Find("Mid/MIconBg").GetComponent<UnityEngine.UI.Image>();
		    this.mBgOn = this.mTransform.Find("Mid/MBgOn").GetComponent<UnityEngine.UI.Image>();
		    this.jumpImg = this.mTransform.Find("Left/JumpBtn/JumpImg").GetComponent<UnityEngine.UI.Image>();
		    this.finishIma = this.mTransform.Find("Left/FinishIma").GetComponent<UnityEngine.UI.Image>();
		    this.progressBar = this.mTransform.Find("Left/ProgressBar").GetComponent<UnityEngine.UI.Image>();
		    this.rMask = this.mTransform.Find("Right/RMask").GetComponent<UnityEngine.UI.Image>();
		    this.rGet = this.mTransform.Find("Right/RGet").GetComponent<UnityEngine.UI.Image>();
		    this.mNum = this.mTransform.Find("Mid/MNum").GetComponent<UnityEngine.UI.Text>();
		    this.jumpTxt = this.mTransform.Find("Left/JumpBtn/JumpTxt").GetComponent<UnityEngine.UI.Text>();
		    // Text inside the finish badge, filled once with a localized label in
		    // TaskDailyItem.Initialize.
		    this.txt = this.mTransform.Find("Left/FinishIma/Txt").GetComponent<UnityEngine.UI.Text>();
		    this.titleTxt = this.mTransform.Find("Left/TitleTxt").GetComponent<UnityEngine.UI.Text>();
		    this.progressTxt = this.mTransform.Find("Left/ProgressBar/ProgressTxt").GetComponent<UnityEngine.UI.Text>();
		    this.rNum = this.mTransform.Find("Right/RNum").GetComponent<UnityEngine.UI.Text>();
		}
	}
}
