/*
 * Binds a prize pop-up. The constructor finds the clickable Mark, the Container images and texts,
 * and the scrolling PrizeGroup chain down to Content by fixed paths. It stores them in public
 * fields for a window to fill and animate.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class CommonPrizePopComponent : ComponentBase
	{

		public CommonPrizePopComponent(Transform transform) : base(transform)
		{
			// Mark is an S3Button, so the backdrop itself can take a click.
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			light = mTransform.Find("Container/Light").GetComponent<Image>();
			image = mTransform.Find("Container/Image").GetComponent<Image>();
			titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
			quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			prizeGroup = mTransform.Find("Container/PrizeGroup").gameObject;
			viewport = mTransform.Find("Container/PrizeGroup/Viewport").gameObject;
			content = mTransform.Find("Container/PrizeGroup/Viewport/Content").gameObject;
			// Effect is looked up at the root, not under Container, so it is positioned apart from
			// the panel.
			effect = mTransform.Find("Effect").gameObject;
		}

		[HideInInspector] public S3Button mark;
		[HideInInspector] public Image light;
		[HideInInspector] public Image image;
		[HideInInspector] public Text titleTxt;
		[HideInInspector] public Text quitTxt;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject prizeGroup;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject effect;

	}
}
