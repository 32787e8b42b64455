/*
 * Binds one prize cell's icon, count text and two quality texts. Each is found directly under
 * mTransform at construction and stored for callers to fill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class PrizeItemComponent : ComponentBase
	{

		public PrizeItemComponent(Transform transform) : base(transform)
		{
			prizeIcon = mTransform.Find("PrizeIcon").GetComponent<Image>();
			prizeNum = mTransform.Find("PrizeNum").GetComponent<Text>();
			quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
			actor_Qua = mTransform.Find("Actor_Qua").GetComponent<Text>();
		}

		[HideInInspector] public Image prizeIcon;
		[HideInInspector] public Text prizeNum;
		[HideInInspector] public Text quaTxt;
		[HideInInspector] public Text actor_Qua;

	}
}
