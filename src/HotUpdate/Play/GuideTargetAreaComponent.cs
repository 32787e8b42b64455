/*
 * Holds the finger image, the finger object and the highlight image, found under fixed child paths
 * of the given transform; a missing child makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class GuideTargetAreaComponent : ComponentBase
	{
		[HideInInspector]
		public Image fingerIma;
		[HideInInspector]
		public Image hlAnim;
		[HideInInspector]
		public GameObject finger;

		public GuideTargetAreaComponent(Transform transform) : base(transform)
		{
			fingerIma = mTransform.Find("Finger/FingerIma").GetComponent<Image>();
			hlAnim = mTransform.Find("HlAnim").GetComponent<Image>();
			finger = mTransform.Find("Finger").gameObject;
		}
	}
}
