/*
 * Caches the S3Button on the Button child of mTransform, for callers to attach a click handler.
 */
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
	public class HideButtonComponent : ComponentBase
	{

		public HideButtonComponent(Transform transform) : base(transform)
		{
			button = mTransform.Find("Button").GetComponent<S3Button>();
		}

		[HideInInspector] public S3Button button;

	}
}
