/*
 * Resolves one score item's children (icon, mask, lock, get state, HD image, count, and a label
 * under Item) in its constructor, relative to the given transform. Each path must exist, or
 * GetComponent is called on null.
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
	public class TaskScoreItemComponent : ComponentBase
	{
	    [HideInInspector] public UnityEngine.UI.Image itemIcon;
	    [HideInInspector] public UnityEngine.UI.Image mask;
	    [HideInInspector] public UnityEngine.UI.Image lockIma;
	    /// <summary>
	    /// The @ prefix is C#'s verbatim identifier form, so the field's name is get.
	    /// </summary>
	    [HideInInspector] public UnityEngine.UI.Image @get;
	    [HideInInspector] public UnityEngine.UI.Image hD;
	    [HideInInspector] public UnityEngine.UI.Text itemNum;
	    [HideInInspector] public UnityEngine.UI.Text txt;

		public TaskScoreItemComponent(Transform transform)
			:base(transform)
		{
		    this.itemIcon = this.mTransform.Find("ItemIcon").GetComponent<UnityEngine.UI.Image>();
		    this.mask = this.mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
		    this.lockIma = this.mTransform.Find("LockIma").GetComponent<UnityEngine.UI.Image>();
		    this.@get = this.mTransform.Find("Get").GetComponent<UnityEngine.UI.Image>();
		    this.hD = this.mTransform.Find("HD").GetComponent<UnityEngine.UI.Image>();
		    this.itemNum = this.mTransform.Find("ItemNum").GetComponent<UnityEngine.UI.Text>();
		    this.txt = this.mTransform.Find("Item/Txt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}
