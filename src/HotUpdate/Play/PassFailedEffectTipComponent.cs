/*
 * Binds a failure tip's image, three text fields, container and effect anchor by fixed paths under
 * mTransform. Each child is looked up once, in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class PassFailedEffectTipComponent : ComponentBase
	{

		public PassFailedEffectTipComponent(Transform transform) : base(transform)
		{
			image = mTransform.Find("Container/Image").GetComponent<Image>();
			text1 = mTransform.Find("Container/Text1").GetComponent<Text>();
			text2 = mTransform.Find("Container/Text2").GetComponent<Text>();
			text3 = mTransform.Find("Container/Text3").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			// EffectPoint lies inside Container, so effects attached to it follow the container.
			effectPoint = mTransform.Find("Container/EffectPoint").gameObject;
		}

		[HideInInspector] public Image image;
		[HideInInspector] public Text text1;
		[HideInInspector] public Text text2;
		[HideInInspector] public Text text3;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject effectPoint;

	}
}
