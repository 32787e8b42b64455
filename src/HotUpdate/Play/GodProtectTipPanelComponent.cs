/*
 * Binds the tip popup's widgets, all of which sit under popArea: close, confirm and cancel
 * buttons, a title, the content text and two quality texts. Lookups happen once, in the
 * constructor, and each path must match the prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;



namespace HotUpdate.Play
{
		public class GodProtectTipPanelComponent :  ComponentBase
		{
			[HideInInspector] public HotUpdate.UIExtern.S3Button closeTip_Btn;
			[HideInInspector] public HotUpdate.UIExtern.S3Button confirm_Btn;
			[HideInInspector] public HotUpdate.UIExtern.S3Button cancel_Btn;
			[HideInInspector] public Image popArea;
			[HideInInspector] public Text txt;
			[HideInInspector] public Text quaTxt1;
			[HideInInspector] public Text quaTxt2;
			[HideInInspector] public Text title_Txt;
			[HideInInspector] public Text content_Txt;
			[HideInInspector] public Text Cancel_BtnTxtT;
			public GodProtectTipPanelComponent(Transform transform):base(transform)
			{
				closeTip_Btn = mTransform.Find("popArea/CloseTip_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
				confirm_Btn = mTransform.Find("popArea/Confirm_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
				cancel_Btn = mTransform.Find("popArea/Cancel_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
				popArea = mTransform.Find("popArea").GetComponent<Image>();
				// This is the Confirm button's label; the Cancel button's child of the same name
				// is bound to Cancel_BtnTxtT.
				txt = mTransform.Find("popArea/Confirm_Btn/Txt").GetComponent<Text>();
				quaTxt1 = mTransform.Find("popArea/QuaTxt1").GetComponent<Text>();
				quaTxt2 = mTransform.Find("popArea/QuaTxt2").GetComponent<Text>();
				title_Txt = mTransform.Find("popArea/Title_Txt").GetComponent<Text>();
				content_Txt = mTransform.Find("popArea/Content_Txt").GetComponent<Text>();
				Cancel_BtnTxtT = mTransform.Find("popArea/Cancel_Btn/Txt").GetComponent<Text>();
			}
		}
}
