/*
 * Binds the child widgets of an advertising pop-up prefab to public fields, so view code can set
 * its texts and images and hook up its buttons. The constructor finds each field once, by a fixed
 * path under the root transform given to the base class, and fetches its S3Button, Image or Text
 * component. Nothing is looked up again later.
 */
using HotUpdate.UIExtern;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class AdvertisingPopComponent : ComponentBase
	{ 
		[HideInInspector] public S3Button mark;
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public S3Button btn;
		[HideInInspector] public Image contentPanel;
		[HideInInspector] public Image title;
		[HideInInspector] public Image line;
		[HideInInspector] public Image prize;
		[HideInInspector] public Image prizeIcon;
		[HideInInspector] public Image cost;
		[HideInInspector] public Image img;
		[HideInInspector] public Image image;
		[HideInInspector] public Text nameTxt;
		[HideInInspector] public Text prizeNum;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text num;
		[HideInInspector] public Text text;

		/// <summary>
		/// Every path must exist in the prefab. Find returns null for a missing child and the
		/// chained GetComponent call then throws, so renaming or moving a node breaks construction.
		/// </summary>
		public AdvertisingPopComponent(Transform transform):base(transform)
		{
			// Mark sits directly under the root, outside ContentPanel.
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<S3Button>();
			btn = mTransform.Find("ContentPanel/Btn").GetComponent<S3Button>();
			contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			title = mTransform.Find("ContentPanel/Title").GetComponent<Image>();
			line = mTransform.Find("ContentPanel/Title/Line").GetComponent<Image>();
			prize = mTransform.Find("ContentPanel/Prize").GetComponent<Image>();
			prizeIcon = mTransform.Find("ContentPanel/Prize/PrizeIcon").GetComponent<Image>();
			cost = mTransform.Find("ContentPanel/Cost").GetComponent<Image>();
			img = mTransform.Find("ContentPanel/Cost/Img").GetComponent<Image>();
			image = mTransform.Find("ContentPanel/Btn/Image").GetComponent<Image>();
			nameTxt = mTransform.Find("ContentPanel/Title/NameTxt").GetComponent<Text>();
			prizeNum = mTransform.Find("ContentPanel/Prize/PrizeNum").GetComponent<Text>();
			desTxt = mTransform.Find("ContentPanel/DesTxt").GetComponent<Text>();
			num = mTransform.Find("ContentPanel/Cost/Num").GetComponent<Text>();
			text = mTransform.Find("ContentPanel/Btn/Text").GetComponent<Text>();
		}
	}
}
