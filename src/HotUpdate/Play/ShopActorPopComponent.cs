// DONT EDIT THIS FOR AUTO GENERATE

using HotUpdate.UIExtern;
using UnityEngine;
using HotUpdate;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds references to the actor popup's UI parts, each found by a fixed hierarchy path under
    /// the root transform.
    /// </summary>
    public class ShopActorPopComponent : ComponentBase
    {
		[HideInInspector] public S3Button shopBuyBtn;
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public Image botContianer;
		[HideInInspector] public Image expIcon;
		[HideInInspector] public Image exp;
		[HideInInspector] public Image viewport;
		[HideInInspector] public Image tipsBg;
		[HideInInspector] public Image mask;
		[HideInInspector] public Image actorIma;
		[HideInInspector] public Image contentPanel;
		[HideInInspector] public Image ContentPanelTipsBgI;
		[HideInInspector] public Text tipsTxt;
		[HideInInspector] public Text qualityTxt;
		[HideInInspector] public Text rMBTxt;
		[HideInInspector] public Text titleTxt;
		[HideInInspector] public Text expValue;
		[HideInInspector] public Text actorName;
		[HideInInspector] public Text TipsBgTipsTxtT;
		[HideInInspector] public GameObject packGroup;
		[HideInInspector] public GameObject content;
		[HideInInspector] public ToggleGroupEX limitItemGroup;


        /// <summary>
        /// Looks up every child path once, at construction. Transform.Find returns null for a
        /// missing path, so renaming or moving a node in the prefab makes the GetComponent call
        /// that follows throw a NullReferenceException.
        /// </summary>
        public ShopActorPopComponent(Transform transform) : base(transform)
        {
			shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<S3Button>();
			closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
			botContianer = mTransform.Find("BotContianer").GetComponent<Image>();
			expIcon = mTransform.Find("ContentPanel/ShopBuyBtn/Exp/ExpIcon").GetComponent<Image>();
			exp = mTransform.Find("ContentPanel/ShopBuyBtn/Exp").GetComponent<Image>();
			viewport = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<Image>();
			tipsBg = mTransform.Find("ContentPanel/TipsBg").GetComponent<Image>();
			mask = mTransform.Find("Mask").GetComponent<Image>();
			actorIma = mTransform.Find("ContentPanel/ActorIma").GetComponent<Image>();
			contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			// Uses the same path as tipsBg, so both fields refer to one Image.
			ContentPanelTipsBgI = mTransform.Find("ContentPanel/TipsBg").GetComponent<Image>();
			tipsTxt = mTransform.Find("ContentPanel/TipsBg/TipsTxt").GetComponent<Text>();
			qualityTxt = mTransform.Find("ContentPanel/TitleTxt/QualityTxt").GetComponent<Text>();
			rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<Text>();
			titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
			expValue = mTransform.Find("ContentPanel/ShopBuyBtn/Exp/ExpValue").GetComponent<Text>();
			actorName = mTransform.Find("ContentPanel/TitleTxt/ActorName").GetComponent<Text>();
			// Uses the same path as tipsTxt, so both fields refer to one Text.
			TipsBgTipsTxtT = mTransform.Find("ContentPanel/TipsBg/TipsTxt").GetComponent<Text>();
			// packGroup and content are stored as GameObjects rather than components.
			packGroup = mTransform.Find("ContentPanel/PackGroup").gameObject;
			content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
			// This is the parent of the Viewport and Content nodes fetched above.
			limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<ToggleGroupEX>();


        }
    }
}
