/*
 * Binds a success tip: four images, two texts, the container and an effect anchor, all found under
 * Container. Every lookup runs in the constructor and throws if a child is missing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class PassedEffectTipComponent : ComponentBase
	{

		public PassedEffectTipComponent(Transform transform) : base(transform)
		{
			image = mTransform.Find("Container/Image").GetComponent<Image>();
			image1 = mTransform.Find("Container/Image1").GetComponent<Image>();
			image2 = mTransform.Find("Container/Image2").GetComponent<Image>();
			image3 = mTransform.Find("Container/Image3").GetComponent<Image>();
			text1 = mTransform.Find("Container/Text1").GetComponent<Text>();
			text2 = mTransform.Find("Container/Text2").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			// EffectPoint is a Container child, so effects placed on it move and hide with the
			// container.
			effectPoint = mTransform.Find("Container/EffectPoint").gameObject;
		}

		[HideInInspector] public Image image;
		[HideInInspector] public Image image1;
		[HideInInspector] public Image image2;
		[HideInInspector] public Image image3;
		[HideInInspector] public Text text1;
		[HideInInspector] public Text text2;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject effectPoint;

	}
}
