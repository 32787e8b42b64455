/*
 * Resolves the task main window's children into typed fields in its constructor, relative to the
 * transform given to ComponentBase. MainArea holds the background, the help button, the group
 * label and the container. BotContainer holds the claim-all popup, the back button, and a
 * two-toggle tab group in which each toggle carries an HD image and a label. Any path missing from
 * the prefab makes Find return null and the GetComponent call throw.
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
	public class TaskMainComponent : ComponentBase
	{
	    [HideInInspector] public HotUpdate.UIExtern.S3Button help_Btn;
	    [HideInInspector] public HotUpdate.UIExtern.S3Button getAllBtn;
	    [HideInInspector] public HotUpdate.UIExtern.S3Button goBack_Btn;
	    [HideInInspector] public UnityEngine.UI.Image bigBg;
	    [HideInInspector] public UnityEngine.UI.Image pop;
	    [HideInInspector] public UnityEngine.UI.Image lock_Ima;
	    [HideInInspector] public UnityEngine.UI.Image ToggleEX1HDI;
	    [HideInInspector] public UnityEngine.UI.Image ToggleEX2HDI;
	    [HideInInspector] public UnityEngine.UI.Text group_Txt;
	    [HideInInspector] public UnityEngine.UI.Text txt;
	    [HideInInspector] public UnityEngine.UI.Text ToggleEX1TxtT;
	    [HideInInspector] public UnityEngine.UI.Text ToggleEX2TxtT;
	    [HideInInspector] public UnityEngine.GameObject container;
	    [HideInInspector] public HotUpdate.UIExtern.ToggleGroupEX labelBtn_ToggleGroup;

		public TaskMainComponent(Transform transform)
			:base(transform)
		{
		    this.help_Btn = this.mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.getAllBtn = this.mTransform.Find("BotContainer/Pop/GetAllBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.goBack_Btn = this.mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
		    this.bigBg = this.mTransform.Find("MainArea/BigBg").GetComponent<UnityEngine.UI.Image>();
		    this.pop = this.mTransform.Find("BotContainer/Pop").GetComponent<UnityEngine.UI.Image>();
		    // Only the second toggle has a lock image.
		    this.lock_Ima = this.mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX2/Lock_Ima").GetComponent<UnityEngine.UI.Image>();
		    this.ToggleEX1HDI = this.mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX1/HD").GetComponent<UnityEngine.UI.Image>();
		    this.ToggleEX2HDI = this.mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX2/HD").GetComponent<UnityEngine.UI.Image>();
		    this.group_Txt = this.mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<UnityEngine.UI.Text>();
		    this.txt = this.mTransform.Find("BotContainer/Pop/GetAllBtn/Txt").GetComponent<UnityEngine.UI.Text>();
		    this.ToggleEX1TxtT = this.mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX1/Txt").GetComponent<UnityEngine.UI.Text>();
		    this.ToggleEX2TxtT = this.mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/ToggleEX2/Txt").GetComponent<UnityEngine.UI.Text>();
		    // Kept as a GameObject; no component is fetched from it.
		    this.container = this.mTransform.Find("MainArea/Container").gameObject;
		    // Fetched from the group root, which is the parent of both ToggleEX children resolved
		    // above.
		    this.labelBtn_ToggleGroup = this.mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
		}
	}
}
