/*
 * Caches the controls of the HuiLu shop view prefab by hierarchy path under its transform. The
 * layout has a top bar with a help button and a group title. Below it, a container holds a
 * currency display and a scroll view whose Content lists a daily/weekly group and a normal group,
 * each under its own title, plus an empty placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play {
	public class HuiLuShopComponent : ComponentBase {
		[HideInInspector]
		public S3Button help_Btn;
		[HideInInspector]
		public Image line;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Text group_Txt;
		[HideInInspector]
		public GameObject topContainer;
		[HideInInspector]
		public Image topBg;
		[HideInInspector]
		public GameObject mainArea;
		[HideInInspector]
		public GameObject dailyWeekGroup;
		[HideInInspector]
		public Image content;
		[HideInInspector]
		public Image dailyWeekTitle;
		[HideInInspector]
		public Text dailyWeekTitleTxt;
		[HideInInspector]
		public Text dailyWeekTime;
		[HideInInspector]
		public GameObject empty;
		[HideInInspector]
		public GameObject viewport;
		[HideInInspector]
		public GameObject scrollView;
		[HideInInspector]
		public S3Button currency;
		[HideInInspector]
		public Image currencyIcon;
		[HideInInspector]
		public Text currencyNum;
		[HideInInspector]
		public GameObject container;
		[HideInInspector]
		public GameObject normalGroup;
		[HideInInspector]
		public Image normalTitle;
		[HideInInspector]
		public Text normalTitleTxt;
		[HideInInspector]
		public GameObject ContentEmpty;

		/// <summary>
		/// All lookups run once, in the constructor, and follow the prefab's MainArea hierarchy.
		/// Transform.Find returns null for any missing node, so a layout change that drops a path
		/// makes its chained GetComponent or gameObject access throw and leaves the later fields
		/// unbound.
		/// </summary>
		public HuiLuShopComponent(Transform transform) : base(transform) {
			help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<S3Button>();
			line = mTransform.Find("MainArea/TopContainer/TopBg/Line").GetComponent<Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<Text>();
			topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
			topBg = mTransform.Find("MainArea/TopContainer/TopBg").GetComponent<Image>();
			mainArea = mTransform.Find("MainArea").gameObject;
			dailyWeekGroup = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekGroup").gameObject;
			// content is the Image on the scroll view's Content node, which is the parent of both
			// title rows, both groups and the placeholder.
			content = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content").GetComponent<Image>();
			dailyWeekTitle = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekTitle").GetComponent<Image>();
			dailyWeekTitleTxt = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekTitle/DailyWeekTitleTxt").GetComponent<Text>();
			dailyWeekTime = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/DailyWeekTitle/DailyWeekTime").GetComponent<Text>();
			// empty and ContentEmpty resolve the same Content/Empty path, so both fields hold the
			// same GameObject.
			empty = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/Empty").gameObject;
			viewport = mTransform.Find("MainArea/Container/ScrollView/Viewport").gameObject;
			scrollView = mTransform.Find("MainArea/Container/ScrollView").gameObject;
			// currency is bound as an S3Button; its children CurrencyIcon and CurrencyNum are
			// cached separately in the next two fields.
			currency = mTransform.Find("MainArea/Container/Currency").GetComponent<S3Button>();
			currencyIcon = mTransform.Find("MainArea/Container/Currency/CurrencyIcon").GetComponent<Image>();
			currencyNum = mTransform.Find("MainArea/Container/Currency/CurrencyNum").GetComponent<Text>();
			container = mTransform.Find("MainArea/Container").gameObject;
			normalGroup = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/NormalGroup").gameObject;
			normalTitle = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/NormalTitle").GetComponent<Image>();
			normalTitleTxt = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/NormalTitle/NormalTitleTxt").GetComponent<Text>();
			ContentEmpty = mTransform.Find("MainArea/Container/ScrollView/Viewport/Content/Empty").gameObject;
		}
	}
}
