/*
 * Caches the widgets of one reward slot by fixed paths. Most sit under the All child, including
 * the clickable PrizeIcon button, the quality background, the red-dot, and the count and grade
 * texts, while bg sits directly under the root. The constructor resolves every path once, so a
 * renamed or moved child makes it throw when the slot is created.
 */
namespace HotUpdate.Play
{
	using HotUpdate.UI;
	using UnityEngine;
	using UnityEngine.UI;
	using SuperScrollView;
	using TMPro;
	using DG.Tweening;

	public class AssistPrizeItemComponent : ComponentBase
	{
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button prizeIcon;
		[HideInInspector]
		public UnityEngine.UI.Image bg;
		[HideInInspector]
		public UnityEngine.UI.Image quaBg;
		[HideInInspector]
		public UnityEngine.UI.Image hD;
		/// <summary>
		/// mash is the claimed overlay toggled by SetMash; gou is its child, so it shows and hides
		/// together with mash.
		/// </summary>
		[HideInInspector]
		public UnityEngine.UI.Image mash;
		[HideInInspector]
		public UnityEngine.UI.Image gou;
		[HideInInspector]
		public UnityEngine.UI.Text prizeNum;
		[HideInInspector]
		public UnityEngine.UI.Text quaTxt;
		[HideInInspector]
		public UnityEngine.UI.Text actor_Qua;
		[HideInInspector]
		public UnityEngine.UI.Text jie;
		[HideInInspector]
		public UnityEngine.GameObject all;

		public AssistPrizeItemComponent(Transform transform) : base(transform)
		{
			prizeIcon = mTransform.Find("All/PrizeIcon").GetComponent<HotUpdate.UIExtern.S3Button>();
			bg = mTransform.Find("bg").GetComponent<UnityEngine.UI.Image>();
			quaBg = mTransform.Find("All/QuaBg").GetComponent<UnityEngine.UI.Image>();
			hD = mTransform.Find("All/HD").GetComponent<UnityEngine.UI.Image>();
			mash = mTransform.Find("All/mash").GetComponent<UnityEngine.UI.Image>();
			gou = mTransform.Find("All/mash/gou").GetComponent<UnityEngine.UI.Image>();
			prizeNum = mTransform.Find("All/PrizeNum").GetComponent<UnityEngine.UI.Text>();
			quaTxt = mTransform.Find("All/QuaTxt").GetComponent<UnityEngine.UI.Text>();
			actor_Qua = mTransform.Find("All/Actor_Qua").GetComponent<UnityEngine.UI.Text>();
			jie = mTransform.Find("All/jie").GetComponent<UnityEngine.UI.Text>();
			all = mTransform.Find("All").gameObject;
		}
	}
}
