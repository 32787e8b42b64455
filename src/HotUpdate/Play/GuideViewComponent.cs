/*
 * Looks up the parts of the guide panel once, by fixed child paths under the given transform: the
 * mask image, and the content panel with its background, arrow, name plate, texts and Spain
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class GuideViewComponent : ComponentBase
	{
		[HideInInspector]
		public Image mask;
		[HideInInspector]
		public Image contentBg;
		[HideInInspector]
		public Image arrow;
		[HideInInspector]
		public Image ima;
		[HideInInspector]
		public Image name;
		[HideInInspector]
		public Text contentTxt;
		[HideInInspector]
		public Text nextTxt;
		[HideInInspector]
		public Text nameTxt;
		[HideInInspector]
		public GameObject content;
		[HideInInspector]
		public GameObject spain;

		/// <summary>
		/// Every path must exist under the transform. For a missing child, Find returns null, and
		/// the GetComponent call then throws.
		/// </summary>
		public GuideViewComponent(Transform transform) : base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<Image>();
			contentBg = mTransform.Find("Content/ContentBg").GetComponent<Image>();
			arrow = mTransform.Find("Content/Arrow").GetComponent<Image>();
			ima = mTransform.Find("Content/Arrow/Ima").GetComponent<Image>();
			name = mTransform.Find("Content/Name").GetComponent<Image>();
			contentTxt = mTransform.Find("Content/ContentTxt").GetComponent<Text>();
			nextTxt = mTransform.Find("Content/NextTxt").GetComponent<Text>();
			nameTxt = mTransform.Find("Content/Name/NameTxt").GetComponent<Text>();
			content = mTransform.Find("Content").gameObject;
			spain = mTransform.Find("Content/Spain").gameObject;
		}
	}
}
