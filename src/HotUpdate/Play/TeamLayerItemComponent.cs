/*
 * Reads the parts of one layer entry from fixed paths under Icon: connector images, a selection
 * marker with two arrows, a pass badge and two labels. The lookups run once in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamLayerItemComponent : ComponentBase
	{
		[HideInInspector]
		public Image icon;
		[HideInInspector]
		public Image connect1;
		[HideInInspector]
		public Image connect2;
		[HideInInspector]
		public Image connect3;
		[HideInInspector]
		public Image selected;
		[HideInInspector]
		public Image arrow1;
		[HideInInspector]
		public Image arrow2;
		[HideInInspector]
		public Image passIma;
		[HideInInspector]
		public Text layerTxt;
		[HideInInspector]
		public Text passTxt;
		[HideInInspector]
		public GameObject connect;

		/// <summary>
		/// Every path starts at Icon, so renaming that child makes every Find return null and the
		/// first GetComponent throw.
		/// </summary>
		public TeamLayerItemComponent(Transform transform) : base(transform)
		{
			icon = mTransform.Find("Icon").GetComponent<Image>();
			// connect1 to connect3 are children of the Connect node held in connect, and arrow1
			// and arrow2 are children of selected.
			connect1 = mTransform.Find("Icon/Connect/Connect1").GetComponent<Image>();
			connect2 = mTransform.Find("Icon/Connect/Connect2").GetComponent<Image>();
			connect3 = mTransform.Find("Icon/Connect/Connect3").GetComponent<Image>();
			selected = mTransform.Find("Icon/Selected").GetComponent<Image>();
			arrow1 = mTransform.Find("Icon/Selected/Arrow1").GetComponent<Image>();
			arrow2 = mTransform.Find("Icon/Selected/Arrow2").GetComponent<Image>();
			passIma = mTransform.Find("Icon/PassIma").GetComponent<Image>();
			layerTxt = mTransform.Find("Icon/LayerTxt").GetComponent<Text>();
			passTxt = mTransform.Find("Icon/PassIma/PassTxt").GetComponent<Text>();
			connect = mTransform.Find("Icon/Connect").gameObject;
		}
	}
}
