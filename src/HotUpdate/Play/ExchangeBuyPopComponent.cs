/*
 * Holds references to the parts of a purchase popup for one exchange entry. The constructor looks
 * up each child by its path under the given transform and caches its S3Button, Image or Text
 * component, plus the Group object that holds the quantity controls. Nothing here reads data or
 * wires clicks; a caller fills the texts and assigns the handlers. Transform.Find returns null for
 * a missing path, so renaming or moving any child in the prefab makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play 
{
	public class ExchangeBuyPopComponent : ComponentBase
	{
		/// <summary>
		/// HideInInspector keeps these public references out of the Unity inspector; they are set
		/// only in the constructor.
		/// </summary>
		[HideInInspector] public S3Button mask, closeBtn, buyBtn, prize, maxBtn, reduceBtn, addBtn;
		[HideInInspector] public Image container, prizeIcon, line, costIma, buyCount;
		[HideInInspector] public Text maxTxt, costCount, hasCount, hasTxt, prizeName, prizeNum, titleTxt, buyCountTxt;
		[HideInInspector] public GameObject group;


		public ExchangeBuyPopComponent(Transform transform) : base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<S3Button>();
			buyBtn = mTransform.Find("Container/BuyBtn").GetComponent<S3Button>();
			prize = mTransform.Find("Container/Prize").GetComponent<S3Button>();
			maxBtn = mTransform.Find("Container/Group/MaxBtn").GetComponent<S3Button>();
			reduceBtn = mTransform.Find("Container/Group/ReduceBtn").GetComponent<S3Button>();
			addBtn = mTransform.Find("Container/Group/AddBtn").GetComponent<S3Button>();
			container = mTransform.Find("Container").GetComponent<Image>();
			prizeIcon = mTransform.Find("Container/Prize/PrizeIcon").GetComponent<Image>();
			line = mTransform.Find("Container/Line").GetComponent<Image>();
			costIma = mTransform.Find("Container/BuyBtn/CostIma").GetComponent<Image>();
			buyCount = mTransform.Find("Container/Group/BuyCount").GetComponent<Image>();
			maxTxt = mTransform.Find("Container/Group/MaxBtn/MaxTxt").GetComponent<Text>();
			costCount = mTransform.Find("Container/BuyBtn/CostCount").GetComponent<Text>();
			hasCount = mTransform.Find("Container/HasTxt/HasCount").GetComponent<Text>();
			hasTxt = mTransform.Find("Container/HasTxt").GetComponent<Text>();
			prizeName = mTransform.Find("Container/PrizeName").GetComponent<Text>();
			prizeNum = mTransform.Find("Container/Prize/PrizeNum").GetComponent<Text>();
			titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
			buyCountTxt = mTransform.Find("Container/Group/BuyCount/BuyCountTxt").GetComponent<Text>();
			group = mTransform.Find("Container/Group").gameObject;
		}
	}
}
