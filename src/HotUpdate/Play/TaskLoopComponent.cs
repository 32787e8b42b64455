/*
 * Resolves Container/LoopTask_Grp under the given transform and keeps its GameObject as the loop
 * task screen's group root.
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
	public class TaskLoopComponent : ComponentBase
	{
	    [HideInInspector] public UnityEngine.GameObject loopTask_Grp;

		public TaskLoopComponent(Transform transform)
			:base(transform)
		{
		    this.loopTask_Grp = this.mTransform.Find("Container/LoopTask_Grp").gameObject;
		}
	}
}
