/*
 * Binds a task-finished pop-up's background, two texts, their Text group, the container and an
 * effect anchor by fixed paths under Container. Each is looked up once, when the component is
 * built.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TaskFinishPopComponent : ComponentBase
	{

		public TaskFinishPopComponent(Transform transform) : base(transform)
		{
			bg = mTransform.Find("Container/Bg").GetComponent<Image>();
			text1 = mTransform.Find("Container/Text/Text1").GetComponent<Text>();
			text2 = mTransform.Find("Container/Text/Text2").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			effectPoint = mTransform.Find("Container/EffectPoint").gameObject;
			text = mTransform.Find("Container/Text").gameObject;
		}

		[HideInInspector] public Image bg;
		[HideInInspector] public Text text1;
		[HideInInspector] public Text text2;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject effectPoint;
		[HideInInspector] public GameObject text;

	}
}
