/*
 * Caches four nested objects of a suit list, from MainArea down through the suit_group_scroll
 * scroll view's Viewport to its Content, each found once by path in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponSuitComponent:ComponentBase
	{
		[HideInInspector] public GameObject mainArea;
		[HideInInspector] public GameObject suit_group_scroll;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		public  MagicWeaponSuitComponent(Transform transform):base(transform)
		{
			mainArea = mTransform.Find("MainArea").gameObject;
			suit_group_scroll = mTransform.Find("MainArea/suit_group_scroll").gameObject;
			viewport = mTransform.Find("MainArea/suit_group_scroll/Viewport").gameObject;
			content = mTransform.Find("MainArea/suit_group_scroll/Viewport/Content").gameObject;
		}
	}
}
