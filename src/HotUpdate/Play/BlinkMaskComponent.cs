/*
 * Fetches the Image on the root's Mask child once and exposes it as mask.
 */
using HotUpdate.UIExtern;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class BlinkMaskComponent : ComponentBase
	{ 
		[HideInInspector] public Image mask;

		public BlinkMaskComponent(Transform transform):base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<Image>();
		}
	}
}
