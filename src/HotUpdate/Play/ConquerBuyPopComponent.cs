/*
 * Caches the widgets of a buy popup so other code can read and set them without searching the
 * hierarchy again. The constructor hands the transform to ComponentBase. It then resolves every
 * field once, using Find on the inherited mTransform with paths relative to that root, and stores
 * the button, Image, Text or GameObject found there. Nothing in this class reassigns the fields
 * after construction.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{



public class ConquerBuyPopComponent : ComponentBase
	{
		/// <summary>
		/// mask is the only field found directly under the root rather than under Container, so it
		/// is not affected by anything done to the Container node.
		/// </summary>
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button mask;
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button buyBtn;
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button maxBtn;
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button reduceBtn;
		/// <summary>
		/// prize is the button on Container/Prize, and prizeIcon and prizeNum are children of that
		/// same node.
		/// </summary>
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button prize;
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button addBtn;
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button closeBtn;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image prizeIcon;
		/// <summary>
		/// buyCount is the Image on the BuyCount node, which is also the parent of maxBtn,
		/// reduceBtn, addBtn and buyCountTxt.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image buyCount;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image ima;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image cost;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image costIma;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image container;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text prizeNum;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text costBtnTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text maxTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text buyCountTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text costCount;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text titleTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text historyCount;
		/// <summary>
		/// buy is the parent of buyBtn, the BuyCount controls and Cost, so deactivating this
		/// GameObject hides all of them together.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject buy;



		/// <summary>
		/// Each lookup chains GetComponent onto Transform.Find, so a path missing from the
		/// hierarchy makes Find return null and the constructor throws NullReferenceException
		/// before the later fields are set. A node that exists but lacks the component leaves its
		/// field equal to null instead.
		/// </summary>
		public ConquerBuyPopComponent(Transform transform) : base(transform)
		{
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            buyBtn = mTransform.Find("Container/Buy/BuyBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            maxBtn = mTransform.Find("Container/Buy/BuyCount/MaxBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            reduceBtn = mTransform.Find("Container/Buy/BuyCount/ReduceBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            prize = mTransform.Find("Container/Prize").GetComponent<HotUpdate.UIExtern.S3Button>();
            addBtn = mTransform.Find("Container/Buy/BuyCount/AddBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            prizeIcon = mTransform.Find("Container/Prize/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
            buyCount = mTransform.Find("Container/Buy/BuyCount").GetComponent<UnityEngine.UI.Image>();
            // ima is the Image nested inside CloseBtn, not a separate control.
            ima = mTransform.Find("Container/CloseBtn/Ima").GetComponent<UnityEngine.UI.Image>();
            cost = mTransform.Find("Container/Buy/Cost").GetComponent<UnityEngine.UI.Image>();
            costIma = mTransform.Find("Container/Buy/Cost/CostIma").GetComponent<UnityEngine.UI.Image>();
            container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
            prizeNum = mTransform.Find("Container/Prize/PrizeNum").GetComponent<UnityEngine.UI.Text>();
            costBtnTxt = mTransform.Find("Container/Buy/BuyBtn/CostBtnTxt").GetComponent<UnityEngine.UI.Text>();
            maxTxt = mTransform.Find("Container/Buy/BuyCount/MaxBtn/MaxTxt").GetComponent<UnityEngine.UI.Text>();
            buyCountTxt = mTransform.Find("Container/Buy/BuyCount/BuyCountTxt").GetComponent<UnityEngine.UI.Text>();
            costCount = mTransform.Find("Container/Buy/Cost/CostCount").GetComponent<UnityEngine.UI.Text>();
            titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<UnityEngine.UI.Text>();
            historyCount = mTransform.Find("Container/HistoryCount").GetComponent<UnityEngine.UI.Text>();
            buy = mTransform.Find("Container/Buy").gameObject;
		}
	
	}
}
