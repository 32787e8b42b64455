/*
 * Binds the controls of the count-picker popup prefab by looking each one up by hierarchy path
 * under the given transform and caching the Image, Text or S3Button found there. The owning window
 * reads these fields to show item art and counts and to attach button handlers, so every path must
 * match the prefab layout.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play {
	public class HuiLuChooseItemComponent : ComponentBase {
		[HideInInspector]
		public S3Button cancel_Btn;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image image;
		[HideInInspector]
		public S3Button info;
		[HideInInspector]
		public Image icon;
		[HideInInspector]
		public Image huiLuItem;
		[HideInInspector]
		public Text num;
		[HideInInspector]
		public Text countTxt;
		[HideInInspector]
		public Text level;
		[HideInInspector]
		public S3Button minBtn;
		[HideInInspector]
		public Text maxTxt;
		[HideInInspector]
		public S3Button maxBtn;
		[HideInInspector]
		public Text minTxt;
		[HideInInspector]
		public S3Button confirmBtn;
		[HideInInspector]
		public Text text;
		[HideInInspector]
		public Text titleTxt;
		[HideInInspector]
		public S3Button addBtn;
		[HideInInspector]
		public Text ConfirmBtnTextT;
		[HideInInspector]
		public S3Button minusBtn;

		/// <summary>
		/// Each lookup runs once, at construction. Transform.Find returns null for a missing path,
		/// so a renamed or moved node makes the chained GetComponent call throw, and the remaining
		/// fields are never bound.
		/// </summary>
		public HuiLuChooseItemComponent(Transform transform) : base(transform) {
			cancel_Btn = mTransform.Find("Bg/Cancel_Btn").GetComponent<S3Button>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			image = mTransform.Find("Bg/Image").GetComponent<Image>();
			info = mTransform.Find("Bg/HuiLuItem/Info").GetComponent<S3Button>();
			icon = mTransform.Find("Bg/HuiLuItem/Info/Icon").GetComponent<Image>();
			huiLuItem = mTransform.Find("Bg/HuiLuItem").GetComponent<Image>();
			num = mTransform.Find("Bg/HuiLuItem/Info/Num").GetComponent<Text>();
			countTxt = mTransform.Find("Bg/CountTxt").GetComponent<Text>();
			level = mTransform.Find("Bg/HuiLuItem/Info/level").GetComponent<Text>();
			minBtn = mTransform.Find("Bg/MinBtn").GetComponent<S3Button>();
			maxTxt = mTransform.Find("Bg/MaxBtn/MaxTxt").GetComponent<Text>();
			maxBtn = mTransform.Find("Bg/MaxBtn").GetComponent<S3Button>();
			minTxt = mTransform.Find("Bg/MinBtn/MinTxt").GetComponent<Text>();
			confirmBtn = mTransform.Find("Bg/ConfirmBtn").GetComponent<S3Button>();
			// text is the label inside Cancel_Btn, not a standalone text; the window writes the
			// cancel caption into it.
			text = mTransform.Find("Bg/Cancel_Btn/Text").GetComponent<Text>();
			titleTxt = mTransform.Find("Bg/TitleTxt").GetComponent<Text>();
			addBtn = mTransform.Find("Bg/AddBtn").GetComponent<S3Button>();
			ConfirmBtnTextT = mTransform.Find("Bg/ConfirmBtn/Text").GetComponent<Text>();
			minusBtn = mTransform.Find("Bg/MinusBtn").GetComponent<S3Button>();
		}
	}
}
