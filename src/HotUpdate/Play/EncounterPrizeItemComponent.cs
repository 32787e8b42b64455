/*
 * Binds one prize entry's icon, amount text and quality text from fixed child names under its
 * transform; a missing child makes construction throw.
 */
using DG.Tweening;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class EncounterPrizeItemComponent:ComponentBase
	{
		[HideInInspector] public Image prizeIcon;
		[HideInInspector] public Text prizeNumTxt;
		[HideInInspector] public Text quaTxt;
		

		public EncounterPrizeItemComponent(Transform transform) : base(transform)
		{
			this.prizeIcon = mTransform.Find("prizeIcon").GetComponent<Image>();
			this.prizeNumTxt = mTransform.Find("prizeNumTxt").GetComponent<Text>();
			this.quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
		}
	}
}
