/*
 * Resolves the background, selection image, mask with its lock icon and the label of one stage
 * entry from fixed child paths, once, in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamLobbyStageItemComponent : ComponentBase
	{
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image selectIma;
		[HideInInspector]
		public Image mask;
		[HideInInspector]
		public Image lockIma;
		[HideInInspector]
		public Text txt;

		/// <summary>
		/// lockIma is a child of Mask, so it sits in the same branch of the hierarchy as mask.
		/// </summary>
		public TeamLobbyStageItemComponent(Transform transform) : base(transform)
		{
			bg = mTransform.Find("Bg").GetComponent<Image>();
			selectIma = mTransform.Find("SelectIma").GetComponent<Image>();
			mask = mTransform.Find("Mask").GetComponent<Image>();
			lockIma = mTransform.Find("Mask/LockIma").GetComponent<Image>();
			txt = mTransform.Find("Txt").GetComponent<Text>();
		}
	}
}
