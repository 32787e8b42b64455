/*
 * Binds a card suit info popup's hierarchy to typed fields. The constructor finds each child by
 * path under mTransform and stores its S3Button, Image or Text component, or, for suitInfoGroup,
 * the GameObject itself. OutsideArea at the root and Close_Btn inside InfoGroup are only fetched
 * here, with no click handling attached. Fields suffixed I, I1, T or T1 repeat earlier paths, so
 * pairs such as highlight and SuitInfoItemHighlightI hold the same component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class CardSuitInfoPanelComponent : ComponentBase
	{
		[HideInInspector]
		public UIExtern.S3Button outsideArea;
		[HideInInspector]
		public UIExtern.S3Button close_Btn;
		[HideInInspector]
		public Image cardInfoMask;
		[HideInInspector]
		public Image infoGroup;
		[HideInInspector]
		public Image line;
		[HideInInspector]
		public Image image;
		[HideInInspector]
		public Image icon_Ima;
		[HideInInspector]
		public Image suitInfoItem;
		[HideInInspector]
		public Image highlight;
		[HideInInspector]
		public Image SuitInfoItemHighlightI;
		[HideInInspector]
		public Image SuitInfoGroupSuitInfoItemI;
		[HideInInspector]
		public Image SuitInfoItemHighlightI1;
		[HideInInspector]
		public Image SuitInfoGroupSuitInfoItemI1;
		[HideInInspector]
		public Text suitDes_Txt;
		[HideInInspector]
		public Text tip_Txt;
		[HideInInspector]
		public Text name_Txt;
		[HideInInspector]
		public Text SuitInfoItemSuitDes_TxtT;
		[HideInInspector]
		public Text TipTip_TxtT;
		[HideInInspector]
		public Text TipTip_TxtT1;
		[HideInInspector]
		public Text SuitInfoItemSuitDes_TxtT1;
		[HideInInspector]
		public GameObject suitInfoGroup;

		/// <summary>
		/// Transform.Find returns null for a path that does not match, and the chained call then
		/// throws, so a missing node stops construction and leaves the later fields unset.
		/// </summary>
		public CardSuitInfoPanelComponent(Transform transform): base(transform)
		{
			outsideArea = mTransform.Find("OutsideArea").GetComponent<UIExtern.S3Button>();
			close_Btn = mTransform.Find("InfoGroup/Close_Btn").GetComponent<UIExtern.S3Button>();
			cardInfoMask = mTransform.Find("CardInfoMask").GetComponent<Image>();
			infoGroup = mTransform.Find("InfoGroup").GetComponent<Image>();
			line = mTransform.Find("InfoGroup/Line").GetComponent<Image>();
			image = mTransform.Find("InfoGroup/Image").GetComponent<Image>();
			icon_Ima = mTransform.Find("InfoGroup/Image/Icon_Ima").GetComponent<Image>();
			// If SuitInfoGroup holds several SuitInfoItem children, Find binds only the first, so
			// this field and its Highlight, SuitDes_Txt and Tip_Txt lookups all point into that
			// one item.
			suitInfoItem = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem").GetComponent<Image>();
			highlight = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/Highlight").GetComponent<Image>();
			SuitInfoItemHighlightI = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/Highlight").GetComponent<Image>();
			SuitInfoGroupSuitInfoItemI = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem").GetComponent<Image>();
			SuitInfoItemHighlightI1 = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/Highlight").GetComponent<Image>();
			SuitInfoGroupSuitInfoItemI1 = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem").GetComponent<Image>();
			suitDes_Txt = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/SuitDes_Txt").GetComponent<Text>();
			tip_Txt = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/Tip/Tip_Txt").GetComponent<Text>();
			name_Txt = mTransform.Find("InfoGroup/Name_Txt").GetComponent<Text>();
			SuitInfoItemSuitDes_TxtT = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/SuitDes_Txt").GetComponent<Text>();
			TipTip_TxtT = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/Tip/Tip_Txt").GetComponent<Text>();
			TipTip_TxtT1 = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/Tip/Tip_Txt").GetComponent<Text>();
			SuitInfoItemSuitDes_TxtT1 = mTransform.Find("InfoGroup/SuitInfoGroup/SuitInfoItem/SuitDes_Txt").GetComponent<Text>();
			// suitInfoGroup is the parent of the SuitInfoItem nodes bound above.
			suitInfoGroup = mTransform.Find("InfoGroup/SuitInfoGroup").gameObject;
		}
	}
}
