/*
 * Binds the season purchase panel's UI to fields. The constructor looks up each child by a fixed
 * path and caches its S3Button, Image or Text component, plus the Panel GameObject itself. Nothing
 * here sets text or sprites or adds listeners. The paths follow one hierarchy: Panel holds two buy
 * buttons, a close button, two top bars, three tips and a Content area with Item1 to Item4. Any
 * rename in that hierarchy has to be matched here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	/// <summary>
	/// The constructor assigns every field exactly once, and nothing else in this class writes
	/// them.
	/// </summary>
	public class SeasonBuyComponent: ComponentBase
	{
		/// <summary>
		/// The three buttons sit directly under Panel. The Image, Prize_Txt and BuyDes_Txt children
		/// of buy1_Btn and buy2_Btn are bound further down.
		/// </summary>
		[HideInInspector] public HotUpdate.UIExtern.S3Button buy2_Btn;
		[HideInInspector] public HotUpdate.UIExtern.S3Button closeBtn;
		[HideInInspector] public HotUpdate.UIExtern.S3Button buy1_Btn;
		/// <summary>
		/// image, itemIcon_Ima and the later name_Txt are Item1's children. The children of Item2
		/// to Item4 use the parent-prefixed names further down.
		/// </summary>
		[HideInInspector] public Image image;
		[HideInInspector] public Image item3;
		[HideInInspector] public Image item4;
		[HideInInspector] public Image item2;
		[HideInInspector] public Image itemIcon_Ima;
		[HideInInspector] public Image item1;
		[HideInInspector] public Image content;
		[HideInInspector] public Image tip3;
		[HideInInspector] public Image topBar1;
		[HideInInspector] public Image tip1;
		[HideInInspector] public Image tip2;
		[HideInInspector] public Image topBar2;
		/// <summary>
		/// These three are TopBar1's children. TopBar2's matching images are TopBar2Image1I to
		/// TopBar2Image3I.
		/// </summary>
		[HideInInspector] public Image image3;
		[HideInInspector] public Image image2;
		[HideInInspector] public Image image1;
		/// <summary>
		/// Prefixed names start with the parent node and end in I, I1, I2 or I3. Several of them
		/// resolve to the same node as another field, as traced in the constructor.
		/// </summary>
		[HideInInspector] public Image TopBar2Image2I;
		[HideInInspector] public Image Item3ImageI;
		[HideInInspector] public Image ImageImageI;
		[HideInInspector] public Image Item4ImageI;
		[HideInInspector] public Image Item2ItemIcon_ImaI;
		[HideInInspector] public Image Item2ImageI;
		[HideInInspector] public Image Item4ItemIcon_ImaI;
		[HideInInspector] public Image TopBar2Image1I;
		[HideInInspector] public Image Item1ImageI;
		[HideInInspector] public Image Buy2_BtnImageI;
		[HideInInspector] public Image Buy1_BtnImageI;
		[HideInInspector] public Image TopBar2Image3I;
		[HideInInspector] public Image Item3ItemIcon_ImaI;
		[HideInInspector] public Image Item4ImageI1;
		[HideInInspector] public Image Item2ImageI1;
		[HideInInspector] public Image Item3ImageI1;
		[HideInInspector] public Image Buy2_BtnImageI1;
		[HideInInspector] public Image ImageImageI1;
		[HideInInspector] public Image Item1ImageI1;
		[HideInInspector] public Image Buy1_BtnImageI1;
		[HideInInspector] public Image ImageImageI2;
		[HideInInspector] public Image Item2ImageI2;
		[HideInInspector] public Image Item4ImageI2;
		[HideInInspector] public Image Item3ImageI2;
		[HideInInspector] public Image ImageImageI3;
		/// <summary>
		/// Unprefixed texts belong to Buy1_Btn, the tips, Item1, Item2 (num_Txt) and TopBar1.
		/// Prefixed ones cover Item2 to Item4, Buy2_Btn and TopBar2.
		/// </summary>
		[HideInInspector] public Text add_Txt;
		[HideInInspector] public Text tip1_Txt;
		[HideInInspector] public Text tip2_Txt;
		[HideInInspector] public Text tip3_Txt;
		[HideInInspector] public Text buyDes_Txt;
		[HideInInspector] public Text num_Txt;
		[HideInInspector] public Text name_Txt;
		[HideInInspector] public Text tip_Txt;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text prize_Txt;
		[HideInInspector] public Text Item4Name_TxtT;
		[HideInInspector] public Text Item3Num_TxtT;
		[HideInInspector] public Text Item3Name_TxtT;
		[HideInInspector] public Text Buy2_BtnBuyDes_TxtT;
		[HideInInspector] public Text Buy2_BtnPrize_TxtT;
		[HideInInspector] public Text Item2Name_TxtT;
		/// <summary>
		/// This is the Add_Txt under Panel/Buy2_Btn/Image, the Buy2 counterpart of add_Txt.
		/// </summary>
		[HideInInspector] public Text ImageAdd_TxtT;
		[HideInInspector] public Text TopBar2Tip_TxtT;
		[HideInInspector] public Text TopBar2Title_TxtT;
		/// <summary>
		/// A GameObject rather than a component, so the whole panel can be shown or hidden with
		/// SetActive.
		/// </summary>
		[HideInInspector] public GameObject panel;

		/// <summary>
		/// The base constructor runs first, so every lookup uses the mTransform that ComponentBase
		/// holds. Transform.Find returns null for a missing path, and the chained GetComponent call
		/// then throws NullReferenceException, so a missing node fails construction. A node that
		/// exists but lacks the requested component gives a null field instead.
		/// </summary>
		public SeasonBuyComponent(Transform transform) : base(transform)
		{
			// Paths are relative to mTransform, and each '/' descends one level. For example,
			// Panel/Buy2_Btn is the Buy2_Btn child of the Panel child.
			buy2_Btn = mTransform.Find("Panel/Buy2_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
			closeBtn = mTransform.Find("Panel/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
			buy1_Btn = mTransform.Find("Panel/Buy1_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
			// image, Item1ImageI and Item1ImageI1 all look up Panel/Content/Item1/Image, so all
			// three hold the same Image component.
			image = mTransform.Find("Panel/Content/Item1/Image").GetComponent<Image>();
			item3 = mTransform.Find("Panel/Content/Item3").GetComponent<Image>();
			item4 = mTransform.Find("Panel/Content/Item4").GetComponent<Image>();
			item2 = mTransform.Find("Panel/Content/Item2").GetComponent<Image>();
			itemIcon_Ima = mTransform.Find("Panel/Content/Item1/ItemIcon_Ima").GetComponent<Image>();
			item1 = mTransform.Find("Panel/Content/Item1").GetComponent<Image>();
			content = mTransform.Find("Panel/Content").GetComponent<Image>();
			tip3 = mTransform.Find("Panel/Tip3").GetComponent<Image>();
			topBar1 = mTransform.Find("Panel/TopBar1").GetComponent<Image>();
			tip1 = mTransform.Find("Panel/Tip1").GetComponent<Image>();
			tip2 = mTransform.Find("Panel/Tip2").GetComponent<Image>();
			topBar2 = mTransform.Find("Panel/TopBar2").GetComponent<Image>();
			image3 = mTransform.Find("Panel/TopBar1/Image3").GetComponent<Image>();
			image2 = mTransform.Find("Panel/TopBar1/Image2").GetComponent<Image>();
			image1 = mTransform.Find("Panel/TopBar1/Image1").GetComponent<Image>();
			TopBar2Image2I = mTransform.Find("Panel/TopBar2/Image2").GetComponent<Image>();
			Item3ImageI = mTransform.Find("Panel/Content/Item3/Image").GetComponent<Image>();
			// ImageImageI and ImageImageI1 both resolve the nested Panel/Buy1_Btn/Image/Image.
			// ImageImageI2 and ImageImageI3 resolve the Buy2_Btn equivalent.
			ImageImageI = mTransform.Find("Panel/Buy1_Btn/Image/Image").GetComponent<Image>();
			Item4ImageI = mTransform.Find("Panel/Content/Item4/Image").GetComponent<Image>();
			Item2ItemIcon_ImaI = mTransform.Find("Panel/Content/Item2/ItemIcon_Ima").GetComponent<Image>();
			// Item2ImageI, Item2ImageI1 and Item2ImageI2 share Panel/Content/Item2/Image. Item3
			// and Item4 follow the same three-field pattern.
			Item2ImageI = mTransform.Find("Panel/Content/Item2/Image").GetComponent<Image>();
			Item4ItemIcon_ImaI = mTransform.Find("Panel/Content/Item4/ItemIcon_Ima").GetComponent<Image>();
			TopBar2Image1I = mTransform.Find("Panel/TopBar2/Image1").GetComponent<Image>();
			Item1ImageI = mTransform.Find("Panel/Content/Item1/Image").GetComponent<Image>();
			// Buy2_BtnImageI and Buy2_BtnImageI1 share Panel/Buy2_Btn/Image. Buy1_BtnImageI and
			// Buy1_BtnImageI1 do the same for Buy1_Btn.
			Buy2_BtnImageI = mTransform.Find("Panel/Buy2_Btn/Image").GetComponent<Image>();
			Buy1_BtnImageI = mTransform.Find("Panel/Buy1_Btn/Image").GetComponent<Image>();
			TopBar2Image3I = mTransform.Find("Panel/TopBar2/Image3").GetComponent<Image>();
			Item3ItemIcon_ImaI = mTransform.Find("Panel/Content/Item3/ItemIcon_Ima").GetComponent<Image>();
			Item4ImageI1 = mTransform.Find("Panel/Content/Item4/Image").GetComponent<Image>();
			Item2ImageI1 = mTransform.Find("Panel/Content/Item2/Image").GetComponent<Image>();
			Item3ImageI1 = mTransform.Find("Panel/Content/Item3/Image").GetComponent<Image>();
			Buy2_BtnImageI1 = mTransform.Find("Panel/Buy2_Btn/Image").GetComponent<Image>();
			ImageImageI1 = mTransform.Find("Panel/Buy1_Btn/Image/Image").GetComponent<Image>();
			Item1ImageI1 = mTransform.Find("Panel/Content/Item1/Image").GetComponent<Image>();
			Buy1_BtnImageI1 = mTransform.Find("Panel/Buy1_Btn/Image").GetComponent<Image>();
			ImageImageI2 = mTransform.Find("Panel/Buy2_Btn/Image/Image").GetComponent<Image>();
			Item2ImageI2 = mTransform.Find("Panel/Content/Item2/Image").GetComponent<Image>();
			Item4ImageI2 = mTransform.Find("Panel/Content/Item4/Image").GetComponent<Image>();
			Item3ImageI2 = mTransform.Find("Panel/Content/Item3/Image").GetComponent<Image>();
			ImageImageI3 = mTransform.Find("Panel/Buy2_Btn/Image/Image").GetComponent<Image>();
			add_Txt = mTransform.Find("Panel/Buy1_Btn/Image/Add_Txt").GetComponent<Text>();
			tip1_Txt = mTransform.Find("Panel/Tip1/Tip1_Txt").GetComponent<Text>();
			tip2_Txt = mTransform.Find("Panel/Tip2/Tip2_Txt").GetComponent<Text>();
			tip3_Txt = mTransform.Find("Panel/Tip3/Tip3_Txt").GetComponent<Text>();
			buyDes_Txt = mTransform.Find("Panel/Buy1_Btn/BuyDes_Txt").GetComponent<Text>();
			// num_Txt is Item2's count text despite having no prefix; Item3's count text is
			// Item3Num_TxtT.
			num_Txt = mTransform.Find("Panel/Content/Item2/Num_Txt").GetComponent<Text>();
			name_Txt = mTransform.Find("Panel/Content/Item1/Name_Txt").GetComponent<Text>();
			tip_Txt = mTransform.Find("Panel/TopBar1/Tip_Txt").GetComponent<Text>();
			title_Txt = mTransform.Find("Panel/TopBar1/Title_Txt").GetComponent<Text>();
			prize_Txt = mTransform.Find("Panel/Buy1_Btn/Prize_Txt").GetComponent<Text>();
			Item4Name_TxtT = mTransform.Find("Panel/Content/Item4/Name_Txt").GetComponent<Text>();
			Item3Num_TxtT = mTransform.Find("Panel/Content/Item3/Num_Txt").GetComponent<Text>();
			Item3Name_TxtT = mTransform.Find("Panel/Content/Item3/Name_Txt").GetComponent<Text>();
			Buy2_BtnBuyDes_TxtT = mTransform.Find("Panel/Buy2_Btn/BuyDes_Txt").GetComponent<Text>();
			Buy2_BtnPrize_TxtT = mTransform.Find("Panel/Buy2_Btn/Prize_Txt").GetComponent<Text>();
			Item2Name_TxtT = mTransform.Find("Panel/Content/Item2/Name_Txt").GetComponent<Text>();
			ImageAdd_TxtT = mTransform.Find("Panel/Buy2_Btn/Image/Add_Txt").GetComponent<Text>();
			TopBar2Tip_TxtT = mTransform.Find("Panel/TopBar2/Tip_Txt").GetComponent<Text>();
			TopBar2Title_TxtT = mTransform.Find("Panel/TopBar2/Title_Txt").GetComponent<Text>();
			// Every earlier path starts with Panel, so a missing Panel node already throws at the
			// first lookup, before this line is reached.
			panel = mTransform.Find("Panel").gameObject;
		}
	}
}
