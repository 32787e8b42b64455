/*
 * Caches the controls of the full-screen HuiLu main window prefab, each resolved once by hierarchy
 * path under the window's transform. HuiLuMainWindow uses the quit button, the label toggle group
 * with its two toggles, and the root node under which the selected sub-view is opened. The
 * remaining fields reference the bottom bar, tab background and slider art.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play {
	public class HuiLuMainComponent : ComponentBase {
		[HideInInspector]
		public S3Button quiBtn;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image bot_Bg;
		[HideInInspector]
		public Text txt;
		[HideInInspector]
		public Image hD;
		[HideInInspector]
		public GameObject slider;
		[HideInInspector]
		public Image slider_Ima;
		[HideInInspector]
		public Image bg_Di_Ima;
		[HideInInspector]
		public GameObject tab;
		[HideInInspector]
		public Image icon;
		[HideInInspector]
		public Image bg_Ima;
		[HideInInspector]
		public GameObject toggle1;
		[HideInInspector]
		public GameObject botContainer;
		[HideInInspector]
		public Image BotContainerBgI;
		[HideInInspector]
		public Image Toggle2HDI;
		[HideInInspector]
		public Text Toggle2TxtT;
		[HideInInspector]
		public GameObject toggle2;
		[HideInInspector]
		public GameObject root;
		[HideInInspector]
		public ToggleGroupEX labelBtn_ToggleGroup;

		/// <summary>
		/// Every path is relative to the transform passed in. The lookups assume that Tab,
		/// LabelBtn_ToggleGroup and both toggle children exist, because Find yields null for a
		/// missing node and the chained GetComponent or gameObject access then throws.
		/// </summary>
		public HuiLuMainComponent(Transform transform) : base(transform) {
			quiBtn = mTransform.Find("BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
			bg = mTransform.Find("bg").GetComponent<Image>();
			bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
			txt = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
			hD = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
			slider = mTransform.Find("BotContainer/Tab/Slider").gameObject;
			slider_Ima = mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
			bg_Di_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
			tab = mTransform.Find("BotContainer/Tab").gameObject;
			icon = mTransform.Find("BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<Image>();
			bg_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent<Image>();
			toggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
			botContainer = mTransform.Find("BotContainer").gameObject;
			BotContainerBgI = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
			Toggle2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
			Toggle2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
			toggle2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
			root = mTransform.Find("root").gameObject;
			// The window later requests a SliderToggleGroupEX from this component, so that group
			// and the ToggleGroupEX bound here are on the same node.
			labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
