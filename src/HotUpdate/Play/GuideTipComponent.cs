/*
 * Binds a guide tip whose Finger image is nested inside MoveCenter_Ima, which is inside
 * MoveBg_Ima. Moving the outer images therefore moves the finger with them. Each part is found
 * once at construction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class GuideTipComponent : ComponentBase
	{

		public GuideTipComponent(Transform transform) : base(transform)
		{
			moveBg_Ima = mTransform.Find("Container/MoveBg_Ima").GetComponent<Image>();
			moveCenter_Ima = mTransform.Find("Container/MoveBg_Ima/MoveCenter_Ima").GetComponent<Image>();
			finger = mTransform.Find("Container/MoveBg_Ima/MoveCenter_Ima/Finger").GetComponent<Image>();
			container = mTransform.Find("Container").gameObject;
			effectPoint = mTransform.Find("Container/EffectPoint").gameObject;
		}

		[HideInInspector] public Image moveBg_Ima;
		[HideInInspector] public Image moveCenter_Ima;
		[HideInInspector] public Image finger;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject effectPoint;

	}
}
