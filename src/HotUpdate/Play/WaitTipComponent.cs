/*
 * Caches a wait tip's mask and icon images and its description text, each found directly under
 * mTransform in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class WaitTipComponent : ComponentBase
	{

		public WaitTipComponent(Transform transform) : base(transform)
		{
			mask_img = mTransform.Find("mask_img").GetComponent<Image>();
			icon_img = mTransform.Find("icon_img").GetComponent<Image>();
			desc_txt = mTransform.Find("desc_txt").GetComponent<Text>();
		}

		[HideInInspector] public Image mask_img;
		[HideInInspector] public Image icon_img;
		[HideInInspector] public Text desc_txt;

	}
}
