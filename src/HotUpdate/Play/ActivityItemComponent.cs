/*
 * Holds the Image and Text children of one activity list cell, found by path in the constructor,
 * for ActivityItem to fill. A missing path makes Find return null and the GetComponent call on it
 * throw, so the paths must match the cell prefab.
 */
namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
    using HotUpdate.UIExtern;
	public class ActivityItemComponent : ComponentBase
	{
		[HideInInspector]
		public Image hD;
		[HideInInspector]
		public Image mask;
		[HideInInspector]
		public Image lockIma;
		[HideInInspector]
		public Text title;
		[HideInInspector]
		public Text startTxt;
		[HideInInspector]
		public Text endTxt;
		[HideInInspector]
		public Text state;
		[HideInInspector]
		public Text stateTxt;
		[HideInInspector]
		public Text timeDownTxt;
		[HideInInspector]
		public Text timeTxt;

		public ActivityItemComponent(Transform transform) : base(transform)
		{
			hD = mTransform.Find("Title/HD").GetComponent<Image>();
			mask = mTransform.Find("Mask").GetComponent<Image>();
			lockIma = mTransform.Find("Mask/LockIma").GetComponent<Image>();
			title = mTransform.Find("Title").GetComponent<Text>();
			startTxt = mTransform.Find("StartTxt").GetComponent<Text>();
			endTxt = mTransform.Find("EndTxt").GetComponent<Text>();
			state = mTransform.Find("State").GetComponent<Text>();
			stateTxt = mTransform.Find("State/StateTxt").GetComponent<Text>();
			timeDownTxt = mTransform.Find("TimeDownTxt").GetComponent<Text>();
			// TimeTxt is a child of TimeDownTxt, just as StateTxt is a child of State.
			timeTxt = mTransform.Find("TimeDownTxt/TimeTxt").GetComponent<Text>();
		}
	}
}
