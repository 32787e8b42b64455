/*
 * Looks up the child widgets of one gift card by fixed relative paths when it is constructed. The
 * prefab must therefore contain every named child, because a missing one makes Find return null
 * and the chained call throw.
 */
using DG.Tweening;

using HotUpdate.UIExtern;

using Proto;

using UnityEngine;

namespace HotUpdate.Play
{
	public class AssistGiftItemComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button btn;
		[HideInInspector]
		public UnityEngine.UI.Image bg;
		[HideInInspector]
		public UnityEngine.UI.Image suo;
		[HideInInspector]
		public UnityEngine.UI.Image hD;
		[HideInInspector]
		public UnityEngine.UI.Image mash;
		[HideInInspector]
		public UnityEngine.UI.Text txt;
		[HideInInspector]
		public UnityEngine.UI.Text tip;
		[HideInInspector]
		public GameObject prize;
		public AssistGiftItemComponent(Transform transform) : base(transform)
		{
			btn = mTransform.Find("btn").GetComponent<S3Button>();
			bg = mTransform.Find("bg").GetComponent<UnityEngine.UI.Image>();
			suo = mTransform.Find("Suo").GetComponent<UnityEngine.UI.Image>();
			hD = mTransform.Find("HD").GetComponent<UnityEngine.UI.Image>();
			mash = mTransform.Find("mash").GetComponent<UnityEngine.UI.Image>();
			txt = mTransform.Find("Txt").GetComponent<UnityEngine.UI.Text>();
			// The tip text is nested inside the mash child, not directly under the card root.
			tip = mTransform.Find("mash/tip").GetComponent<UnityEngine.UI.Text>();
			prize = mTransform.Find("Prize").gameObject;
		}
	}
}
