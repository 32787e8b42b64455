/*
 * Resolves the children of one loop task row prefab into typed fields when constructed, relative
 * to the transform given to ComponentBase. The row has a task icon holding a nested reward button,
 * icon and count; a progress bar with its label; a three-part count line under AccuCount/Layout;
 * and a finish button with its caption. A missing path makes Find return null and the following
 * GetComponent call throw, so the prefab layout and these path strings must change together.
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
	public class TaskLoopItemComponent : ComponentBase
	{
	    [HideInInspector] public HotUpdate.UIExtern.S3Button itemIconBg;
	    [HideInInspector] public HotUpdate.UIExtern.S3Button finshBtn;
	    [HideInInspector] public UnityEngine.UI.Image taskIcon;
	    [HideInInspector] public UnityEngine.UI.Image itemIcon;
	    [HideInInspector] public UnityEngine.UI.Image loopProgressBar;
	    [HideInInspector] public UnityEngine.UI.Text itemNum;
	    [HideInInspector] public UnityEngine.UI.Text loopTitleTxt;
	    [HideInInspector] public UnityEngine.UI.Text txt;
	    [HideInInspector] public UnityEngine.UI.Text txt1;
	    [HideInInspector] public UnityEngine.UI.Text countTxt;
	    [HideInInspector] public UnityEngine.UI.Text txt2;
	    [HideInInspector] public UnityEngine.UI.Text FinshBtnTxtT;

		public TaskLoopItemComponent(Transform transform)
			:base(transform)
		{
		    // itemIconBg is a button nested under TaskIcon, which gives it a click target separate
		    // from finshBtn.
		    this.itemIconBg = this.mTransform.Find("TaskIcon/ItemIconBg").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.finshBtn = this.mTransform.Find("FinshBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.taskIcon = this.mTransform.Find("TaskIcon").GetComponent<UnityEngine.UI.Image>();
		    this.itemIcon = this.mTransform.Find("TaskIcon/ItemIcon").GetComponent<UnityEngine.UI.Image>();
		    this.loopProgressBar = this.mTransform.Find("LoopProgressBar").GetComponent<UnityEngine.UI.Image>();
		    this.itemNum = this.mTransform.Find("TaskIcon/ItemNum").GetComponent<UnityEngine.UI.Text>();
		    this.loopTitleTxt = this.mTransform.Find("LoopTitleTxt").GetComponent<UnityEngine.UI.Text>();
		    this.txt = this.mTransform.Find("LoopProgressBar/Txt").GetComponent<UnityEngine.UI.Text>();
		    // Txt1, CountTxt and Txt2 are siblings under one layout object.
		    this.txt1 = this.mTransform.Find("AccuCount/Layout/Txt1").GetComponent<UnityEngine.UI.Text>();
		    this.countTxt = this.mTransform.Find("AccuCount/Layout/CountTxt").GetComponent<UnityEngine.UI.Text>();
		    this.txt2 = this.mTransform.Find("AccuCount/Layout/Txt2").GetComponent<UnityEngine.UI.Text>();
		    this.FinshBtnTxtT = this.mTransform.Find("FinshBtn/Txt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}
