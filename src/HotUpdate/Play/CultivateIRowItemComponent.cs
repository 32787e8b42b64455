/*
 * Wraps a row Transform in ComponentBase and, in the constructor, stores one GameObject found via
 * mTransform.Find.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
	public class CultivateIRowItemComponent : ComponentBase
	{
		[HideInInspector] public GameObject cultivateIRowItem;

		public CultivateIRowItemComponent(Transform transform) : base(transform)
		{
			cultivateIRowItem = mTransform.Find("").gameObject;
		}
	}
}
