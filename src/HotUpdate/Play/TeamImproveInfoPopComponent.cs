/*
 * Collects the popup's close button, mask, panel and its four text labels from fixed child paths
 * when the object is built, so callers can set text and hook the button without searching the
 * hierarchy again.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamImproveInfoPopComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button close_Btn;
		[HideInInspector]
		public Image mask;
		[HideInInspector]
		public Image contentPanel;
		[HideInInspector]
		public Text name_Txt;
		[HideInInspector]
		public Text text1;
		[HideInInspector]
		public Text text2;
		[HideInInspector]
		public Text text3;

		/// <summary>
		/// Any renamed or missing child makes Find return null, and the chained GetComponent then
		/// throws before the object is returned.
		/// </summary>
		public TeamImproveInfoPopComponent(Transform transform) : base(transform)
		{
			close_Btn = mTransform.Find("ContentPanel/Close_Btn").GetComponent<S3Button>();;
			mask = mTransform.Find("Mask").GetComponent<Image>();
			contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			name_Txt = mTransform.Find("ContentPanel/Name_Txt").GetComponent<Text>();
			text1 = mTransform.Find("ContentPanel/Text1").GetComponent<Text>();
			text2 = mTransform.Find("ContentPanel/Text2").GetComponent<Text>();
			text3 = mTransform.Find("ContentPanel/Text3").GetComponent<Text>();
		}
	}
}
