/*
 * Caches the two fog_point children found directly under mTransform, so callers reach them without
 * searching again.
 */
using UnityEngine;

namespace HotUpdate.Play
{
	public class FullScreenMaskComponent : ComponentBase
	{

		public FullScreenMaskComponent(Transform transform) : base(transform)
		{
			fog_point1 = mTransform.Find("fog_point1").gameObject;
			fog_point2 = mTransform.Find("fog_point2").gameObject;
		}

		[HideInInspector] public GameObject fog_point1;
		[HideInInspector] public GameObject fog_point2;

	}
}
