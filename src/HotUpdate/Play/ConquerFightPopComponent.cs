/*
 * Caches the widgets of a popup that shows a head section and a buy section. After passing the
 * transform to ComponentBase, the constructor resolves every field once through Find on the
 * inherited mTransform and GetComponent. The Head node groups the photo, frame, title and hot
 * indicator, while the Buy node groups the two buttons.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{



public class ConquerFightPopComponent : ComponentBase
	{
		/// <summary>
		/// mask is the only field found at the root rather than under Container.
		/// </summary>
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button mask;
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button buyBtn;
		/// <summary>
		/// closeBtn sits under Container/Buy beside buyBtn, so hiding the buy GameObject hides both
		/// buttons.
		/// </summary>
		[UnityEngine.HideInInspector]
		public HotUpdate.UIExtern.S3Button closeBtn;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image container;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image hot;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image titleIcon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image hotIcon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image kuang;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image headPhoto;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text name_Txt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text title_Txt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text content;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text costBtnTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text titleTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text hotTxt;
		/// <summary>
		/// CloseBtnCostBtnTxtT is the CostBtnTxt node under CloseBtn. It is a different Text from
		/// costBtnTxt, which is the node with the same name under BuyBtn.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text CloseBtnCostBtnTxtT;
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject buy;
		/// <summary>
		/// head is the parent of hot, hotIcon, hotTxt, name_Txt and the HeadBg subtree holding
		/// headPhoto, kuang, titleIcon and title_Txt.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject head;



		/// <summary>
		/// A path missing from the hierarchy makes Find return null, and the chained GetComponent
		/// then throws NullReferenceException, leaving later fields unset.
		/// </summary>
		public ConquerFightPopComponent(Transform transform) : base(transform)
		{
			        mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
                    buyBtn = mTransform.Find("Container/Buy/BuyBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
                    closeBtn = mTransform.Find("Container/Buy/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
                    container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
                    hot = mTransform.Find("Container/Head/Hot").GetComponent<UnityEngine.UI.Image>();
                    titleIcon = mTransform.Find("Container/Head/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
                    hotIcon = mTransform.Find("Container/Head/Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
                    kuang = mTransform.Find("Container/Head/HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
                    headPhoto = mTransform.Find("Container/Head/HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
                    name_Txt = mTransform.Find("Container/Head/Name_Txt").GetComponent<UnityEngine.UI.Text>();
                    title_Txt = mTransform.Find("Container/Head/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
                    content = mTransform.Find("Container/Content").GetComponent<UnityEngine.UI.Text>();
                    costBtnTxt = mTransform.Find("Container/Buy/BuyBtn/CostBtnTxt").GetComponent<UnityEngine.UI.Text>();
                    titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<UnityEngine.UI.Text>();
                    hotTxt = mTransform.Find("Container/Head/Hot/HotTxt").GetComponent<UnityEngine.UI.Text>();
                    CloseBtnCostBtnTxtT = mTransform.Find("Container/Buy/CloseBtn/CostBtnTxt").GetComponent<UnityEngine.UI.Text>();
                    buy = mTransform.Find("Container/Buy").gameObject;
                    head = mTransform.Find("Container/Head").gameObject;
		}
	
	}
}
