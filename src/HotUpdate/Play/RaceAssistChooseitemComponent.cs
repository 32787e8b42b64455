/*
 * Caches a race image and a nested actors, viewprot, content chain for one race row, resolving
 * each path once at construction.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class RaceAssistChooseitemComponent: ComponentBase
	{
		[HideInInspector] public Image raceIma;
		[HideInInspector] public GameObject actors;
		[HideInInspector] public GameObject viewprot;
		[HideInInspector] public GameObject content;
		public RaceAssistChooseitemComponent(Transform transform) : base(transform)
		{
			this.raceIma = this.mTransform.Find("RaceIma").GetComponent<Image>();
			this.actors = this.mTransform.Find("actors").gameObject;
			this.viewprot = this.mTransform.Find("actors/viewprot").gameObject;
			// content is the innermost node, under actors/viewprot.
			this.content = this.mTransform.Find("actors/viewprot/content").gameObject;
		}
		
	}
}
