/*
 * Caches the widgets of a popup that holds a tabbed ranking list. The constructor hands the root
 * transform to ComponentBase, then resolves each field once by a fixed path below the inherited
 * mTransform. Apart from the full-screen mask_btn, every path runs through PopArea. Each field
 * stores a component (S3Button, Image, Text or ToggleGroupEX) or a bare GameObject. Some nodes are
 * stored twice under different field names, so those pairs always refer to the same object.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{	
	public class ConquerRecordComponent : ComponentBase
	{
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 mask_btn;
		[HideInInspector]
		public UnityEngine.GameObject 	 rankingView;
		[HideInInspector]
		public UnityEngine.GameObject 	 content;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 close;
		[HideInInspector]
		public UnityEngine.UI.Image 	 line;
		[HideInInspector]
		public UnityEngine.GameObject 	 tab;
		[HideInInspector]
		public UnityEngine.UI.Image 	 viewport;
		[HideInInspector]
		public UnityEngine.UI.Image 	 bg_Di_Ima;
		[HideInInspector]
		public UnityEngine.GameObject 	 slider;
		[HideInInspector]
		public UnityEngine.UI.Image 	 slider_Ima;
		[HideInInspector]
		public UnityEngine.UI.Image 	 popArea;
		/// <summary>
		/// Parent node of bg_Di_Ima.
		/// </summary>
		[HideInInspector]
		public UnityEngine.UI.Image 	 bg_Ima;
		[HideInInspector]
		public UnityEngine.UI.Text 	 title_txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 txt;
		[HideInInspector]
		public UnityEngine.GameObject 	 toggle;
		/// <summary>
		/// Component on the LabelBtn_ToggleGroup node, the parent of the Toggle stored in toggle.
		/// </summary>
		[HideInInspector]
		public HotUpdate.UIExtern.ToggleGroupEX 	 labelBtn_ToggleGroup;
		[HideInInspector]
		public UnityEngine.UI.Text 	 ToggleTxtT;
		[HideInInspector]
		public UnityEngine.GameObject 	 LabelBtn_ToggleGroupToggle;
		public ConquerRecordComponent(Transform transform): base(transform)
		{
		       mask_btn = mTransform.Find("mask_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
		       // Lives under PopArea, while mask_btn sits at the root, outside the popup area.
		       close = mTransform.Find("PopArea/close").GetComponent<HotUpdate.UIExtern.S3Button>();
		       line = mTransform.Find("PopArea/title_txt/line").GetComponent<UnityEngine.UI.Image>();
		       viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<UnityEngine.UI.Image>();
		       bg_Di_Ima = mTransform.Find("PopArea/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<UnityEngine.UI.Image>();
		       slider_Ima = mTransform.Find("PopArea/Tab/Slider/Slider_Ima").GetComponent<UnityEngine.UI.Image>();
		       popArea = mTransform.Find("PopArea").GetComponent<UnityEngine.UI.Image>();
		       bg_Ima = mTransform.Find("PopArea/Tab/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
		       title_txt = mTransform.Find("PopArea/title_txt").GetComponent<UnityEngine.UI.Text>();
		       // txt and ToggleTxtT use the identical path, so both fields hold the same Text
		       // component. Changing the path means changing both lines.
		       txt = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
		       ToggleTxtT = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<UnityEngine.UI.Text>();
		       rankingView = mTransform.Find("PopArea/RankingView").gameObject;
		       content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
		       tab = mTransform.Find("PopArea/Tab").gameObject;
		       slider = mTransform.Find("PopArea/Tab/Slider").gameObject;
		       // toggle and LabelBtn_ToggleGroupToggle resolve the same node, so both fields refer
		       // to one GameObject.
		       toggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
		       LabelBtn_ToggleGroupToggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
		       // Resolved last, but the order has no effect because every lookup reads only the
		       // hierarchy. If the node lacks a ToggleGroupEX, this field is left null-equal and
		       // no error is raised here.
		       labelBtn_ToggleGroup = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
		}
	}
}
