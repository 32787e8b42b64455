/*
 * Finds a background image, two text fields and their parent objects by fixed paths under
 * mTransform when constructed, and exposes them as public fields. If any path is missing, the
 * constructor throws.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class CommonPowerTipComponent : ComponentBase
	{

		public CommonPowerTipComponent(Transform transform) : base(transform)
		{
			bg1_Img = mTransform.Find("Container/bg1_Img").GetComponent<Image>();
			power_Txt = mTransform.Find("Container/txt/power_Txt").GetComponent<Text>();
			change_Txt = mTransform.Find("Container/txt/change_Txt").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			txt = mTransform.Find("Container/txt").gameObject;
		}

		[HideInInspector] public Image bg1_Img;
		[HideInInspector] public Text power_Txt;
		[HideInInspector] public Text change_Txt;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject txt;

	}
}
