/*
 * Caches the Image and Text children of one actor item, so callers can set its head icon, frame,
 * bars and label without searching the hierarchy again. Every lookup runs once, in the
 * constructor, against the transform given to the base class.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play{
	public class ActorItemComponent: ComponentBase {
		[HideInInspector]
		public Image lTopHeadIcon;

		[HideInInspector]
		public Image lTKuang;

		[HideInInspector]
		public Image lHpBar;

		[HideInInspector]
		public Image lLightBar;

		[HideInInspector]
		public Image mash;

		[HideInInspector]
		public Text lBarTxt;

		/// <summary>
		/// Each path is relative to the given transform. If a child is missing, Find returns null
		/// and the GetComponent call throws, so the prefab must contain all six paths.
		/// </summary>
		public ActorItemComponent(Transform transform) : base(transform) {
			lTopHeadIcon = mTransform.Find("LHeadBg/LTopHeadIcon").GetComponent<Image>();
			lTKuang = mTransform.Find("LHeadBg/LTKuang").GetComponent<Image>();
			lHpBar = mTransform.Find("LHpBar").GetComponent<Image>();
			lLightBar = mTransform.Find("LHpBar/LLightBar").GetComponent<Image>();
			mash = mTransform.Find("mash").GetComponent<Image>();
			lBarTxt = mTransform.Find("LBarTxt").GetComponent<Text>();
		}
	}
}
