/*
 * Caches references to the nodes of the window prefab so the window code can use typed fields
 * instead of searching the hierarchy again. The constructor looks up each node by its
 * slash-separated path under the root transform and keeps either a component found there or the
 * node's GameObject. ChargeFirstWindow creates one instance in OnInited, once the prefab is
 * loaded, and from then on reads and writes only these fields.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds no behaviour beyond the lookups. The base constructor call runs before the body, so
    /// mTransform from ComponentBase can be used by the first Find.
    /// </summary>
    public class ChargeFirstComponent : ComponentBase
    {

    	    /// <summary>
    	    /// These fields are public but hidden from the Inspector, and nothing assigns them
    	    /// there. They are valid only after the constructor below has run.
    	    /// </summary>
    	    [HideInInspector]public HotUpdate.UIExtern.S3Button blackMask;
	[HideInInspector]public HotUpdate.UIExtern.S3Button closeBtn;
	[HideInInspector]public HotUpdate.UIExtern.S3Button buyBtn;
	[HideInInspector]public UnityEngine.UI.Image icon;
	[HideInInspector]public UnityEngine.UI.Image vipGroup;
	[HideInInspector]public UnityEngine.UI.Image toggleEx;
	[HideInInspector]public UnityEngine.UI.Image rewardPanel1;
	/// <summary>
	/// This is the indicator image under BuyBtn. The window shows it only while the selected offer
	/// has a prize that can be claimed.
	/// </summary>
	[HideInInspector]public UnityEngine.UI.Image hD;
	[HideInInspector]public UnityEngine.UI.Image mainArea;
	/// <summary>
	/// This is the highlight bar of the tab strip. The window sizes it to one tab's width and moves
	/// it to the first tab each time the tabs are rebuilt.
	/// </summary>
	[HideInInspector]public UnityEngine.UI.Image slider;
	[HideInInspector]public UnityEngine.UI.Text tip5Txt;
	[HideInInspector]public UnityEngine.UI.Text attrTxt;
	[HideInInspector]public UnityEngine.UI.Text tip4Txt;
	[HideInInspector]public UnityEngine.UI.Text quaTxt1;
	[HideInInspector]public UnityEngine.UI.Text quaTxt;
	[HideInInspector]public UnityEngine.UI.Text valueTxt;
	[HideInInspector]public UnityEngine.UI.Text titleTxt;
	[HideInInspector]public UnityEngine.UI.Text vip_Txt;
	[HideInInspector]public UnityEngine.UI.Text tip3Txt;
	[HideInInspector]public UnityEngine.UI.Text closeTipTxt;
	[HideInInspector]public UnityEngine.UI.Text tip2Txt;
	[HideInInspector]public UnityEngine.UI.Text tip1Txt;
	[HideInInspector]public UnityEngine.UI.Text buyTxt;
	[HideInInspector]public UnityEngine.UI.Text payTipTxt;
	/// <summary>
	/// These three point at Tip1Txt to Tip3Txt directly under MainArea. They are separate from
	/// tip1Txt to tip3Txt, which live inside the RewardGroupItem nodes of RewardPanel2.
	/// </summary>
	[HideInInspector]public UnityEngine.UI.Text MainAreaTip1TxtT;
	[HideInInspector]public UnityEngine.UI.Text MainAreaTip2TxtT;
	[HideInInspector]public UnityEngine.UI.Text MainAreaTip3TxtT;
	/// <summary>
	/// For these nodes only the GameObject is kept, because they serve as containers and effect
	/// parents rather than as drawn widgets.
	/// </summary>
	[HideInInspector]public UnityEngine.GameObject rewardPanel2;
	[HideInInspector]public UnityEngine.GameObject rewardGroupContent;
	[HideInInspector]public UnityEngine.GameObject toggleLayout;
	[HideInInspector]public UnityEngine.GameObject effectParent2;
	[HideInInspector]public UnityEngine.GameObject effectParent1;
	[HideInInspector]public UnityEngine.GameObject effectParent3;
	[HideInInspector]public HotUpdate.UIExtern.ToggleGroupEX labelBtn_ToggleGroup;


        public ChargeFirstComponent(Transform transform) : base(transform) 
        { 
            // Every path is relative to the root. If a node is renamed or moved, Find returns null
            // and the chained GetComponent or gameObject access throws a NullReferenceException,
            // which aborts the whole constructor.
            blackMask =  mTransform.Find("BlackMask").GetComponent<HotUpdate.UIExtern.S3Button>();
	closeBtn =  mTransform.Find("MainArea/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
	buyBtn =  mTransform.Find("MainArea/BuyBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
	icon =  mTransform.Find("MainArea/Icon").GetComponent<UnityEngine.UI.Image>();
	vipGroup =  mTransform.Find("MainArea/BuyBtn/VipGroup").GetComponent<UnityEngine.UI.Image>();
	// This is the template tab. The window keeps it as its first toggle and clones it when more
	// tabs are needed.
	toggleEx =  mTransform.Find("MainArea/LabelBtn_ToggleGroup/ToggleLayout/ToggleEx").GetComponent<UnityEngine.UI.Image>();
	rewardPanel1 =  mTransform.Find("MainArea/RewardPanel1").GetComponent<UnityEngine.UI.Image>();
	hD =  mTransform.Find("MainArea/BuyBtn/HD").GetComponent<UnityEngine.UI.Image>();
	mainArea =  mTransform.Find("MainArea").GetComponent<UnityEngine.UI.Image>();
	slider =  mTransform.Find("MainArea/LabelBtn_ToggleGroup/Slider").GetComponent<UnityEngine.UI.Image>();
	tip5Txt =  mTransform.Find("MainArea/Tip5Txt").GetComponent<UnityEngine.UI.Text>();
	attrTxt =  mTransform.Find("MainArea/AttrTxt").GetComponent<UnityEngine.UI.Text>();
	tip4Txt =  mTransform.Find("MainArea/Tip4Txt").GetComponent<UnityEngine.UI.Text>();
	quaTxt1 =  mTransform.Find("MainArea/QuaTxt1").GetComponent<UnityEngine.UI.Text>();
	quaTxt =  mTransform.Find("MainArea/QuaTxt").GetComponent<UnityEngine.UI.Text>();
	valueTxt =  mTransform.Find("MainArea/ValueTxt").GetComponent<UnityEngine.UI.Text>();
	titleTxt =  mTransform.Find("MainArea/TitleTxt").GetComponent<UnityEngine.UI.Text>();
	vip_Txt =  mTransform.Find("MainArea/BuyBtn/VipGroup/Vip_Txt").GetComponent<UnityEngine.UI.Text>();
	// These three labels sit inside the first three children of RewardPanel2. The window treats
	// those children as one group per day.
	tip3Txt =  mTransform.Find("MainArea/RewardPanel2/RewardGroupItem3/Tip3Txt").GetComponent<UnityEngine.UI.Text>();
	closeTipTxt =  mTransform.Find("MainArea/CloseTipTxt").GetComponent<UnityEngine.UI.Text>();
	tip2Txt =  mTransform.Find("MainArea/RewardPanel2/RewardGroupItem2/Tip2Txt").GetComponent<UnityEngine.UI.Text>();
	tip1Txt =  mTransform.Find("MainArea/RewardPanel2/RewardGroupItem1/Tip1Txt").GetComponent<UnityEngine.UI.Text>();
	buyTxt =  mTransform.Find("MainArea/BuyBtn/BuyTxt").GetComponent<UnityEngine.UI.Text>();
	payTipTxt =  mTransform.Find("MainArea/PayTipTxt").GetComponent<UnityEngine.UI.Text>();
	MainAreaTip1TxtT =  mTransform.Find("MainArea/Tip1Txt").GetComponent<UnityEngine.UI.Text>();
	MainAreaTip2TxtT =  mTransform.Find("MainArea/Tip2Txt").GetComponent<UnityEngine.UI.Text>();
	MainAreaTip3TxtT =  mTransform.Find("MainArea/Tip3Txt").GetComponent<UnityEngine.UI.Text>();
	rewardPanel2 =  mTransform.Find("MainArea/RewardPanel2").gameObject;
	// The window wraps each child of this node as one reward slot for offers that last a single
	// day.
	rewardGroupContent =  mTransform.Find("MainArea/RewardPanel1/RewardGroupContent").gameObject;
	toggleLayout =  mTransform.Find("MainArea/LabelBtn_ToggleGroup/ToggleLayout").gameObject;
	effectParent2 =  mTransform.Find("MainArea/EffectParent2").gameObject;
	effectParent1 =  mTransform.Find("MainArea/EffectParent1").gameObject;
	// Unlike effectParent1 and effectParent2, this parent sits under LeftGroup and not directly
	// under MainArea.
	effectParent3 =  mTransform.Find("MainArea/LeftGroup/EffectParent3").gameObject;
	// Only the GameObject matters to the window here, because it fetches a SliderToggleGroupEX
	// from this same node.
	labelBtn_ToggleGroup =  mTransform.Find("MainArea/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();

        }

        
    }
    

}
