/*
 * Binds a prize pop-up that also has tip and description texts and a root-level image. The
 * constructor finds the Mark button, the Container images and texts, the PrizeGroup scroll chain
 * and the Effect object by fixed paths under mTransform. It keeps each one in a public field, and
 * a missing child throws here.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class FastKillPrizePopComponent : ComponentBase
	{

		public FastKillPrizePopComponent(Transform transform) : base(transform)
		{
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			light = mTransform.Find("Container/Light").GetComponent<Image>();
			image = mTransform.Find("Container/Image").GetComponent<Image>();
			// This "image" sits directly under the root and differs from Container/Image above.
			// The two paths differ in case and parent.
			FastKillPrizePopImageI = mTransform.Find("image").GetComponent<Image>();
			titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
			quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<Text>();
			tip = mTransform.Find("Container/tip").GetComponent<Text>();
			des = mTransform.Find("Container/des").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			prizeGroup = mTransform.Find("Container/PrizeGroup").gameObject;
			viewport = mTransform.Find("Container/PrizeGroup/Viewport").gameObject;
			content = mTransform.Find("Container/PrizeGroup/Viewport/Content").gameObject;
			// Effect is a sibling of Container, so effects are not clipped or moved with the
			// panel.
			effect = mTransform.Find("Effect").gameObject;
		}

		[HideInInspector] public S3Button mark;
		[HideInInspector] public Image light;
		[HideInInspector] public Image image;
		[HideInInspector] public Image FastKillPrizePopImageI;
		[HideInInspector] public Text titleTxt;
		[HideInInspector] public Text quitTxt;
		[HideInInspector] public Text tip;
		[HideInInspector] public Text des;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject prizeGroup;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject effect;

	}
}
