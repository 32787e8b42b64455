/*
 * Looks up the Container, Viewport and Content children of the activity list prefab once, in the
 * constructor, so ActivityWindow can reach the scroll list on Container.
 */
namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
    using HotUpdate.UIExtern;
	public class ActivityComponent : ComponentBase
	{
		[HideInInspector]
		public GameObject container;
		[HideInInspector]
		public GameObject viewport;
		[HideInInspector]
		public GameObject content;

		public ActivityComponent(Transform transform) : base(transform)
		{
			container = mTransform.Find("Container").gameObject;
			viewport = mTransform.Find("Container/Viewport").gameObject;
			content = mTransform.Find("Container/Viewport/Content").gameObject;
		}
	}
}
