/*
 * Caches the parts of a prize popup: a backdrop button named Mark, light and image art, title,
 * description and quit texts, a PrizeGroup scroll view, and an effect node, each found once by
 * path.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponTransformPrizePopComponent:ComponentBase
	{
		[HideInInspector] public S3Button mark;
		[HideInInspector] public Image light;
		[HideInInspector] public Image image;
		[HideInInspector] public Text titleTxt;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text quitTxt;
		/// <summary>
		/// Container and Effect are direct children of the root; everything else except Mark is
		/// under Container.
		/// </summary>
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject prizeGroup;
		/// <summary>
		/// viewport and content here belong to PrizeGroup, the prize list.
		/// </summary>
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject effect;
		public  MagicWeaponTransformPrizePopComponent(Transform transform):base(transform)
		{
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			light = mTransform.Find("Container/Light").GetComponent<Image>();
			image = mTransform.Find("Container/Image").GetComponent<Image>();
			titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
			desTxt = mTransform.Find("Container/DesTxt").GetComponent<Text>();
			quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<Text>();
			container = mTransform.Find("Container").gameObject;
			prizeGroup = mTransform.Find("Container/PrizeGroup").gameObject;
			viewport = mTransform.Find("Container/PrizeGroup/Viewport").gameObject;
			content = mTransform.Find("Container/PrizeGroup/Viewport/Content").gameObject;
			effect = mTransform.Find("Effect").gameObject;
		}
	}
}
