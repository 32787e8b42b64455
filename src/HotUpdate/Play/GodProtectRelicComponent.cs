/*
 * Binds the relic screen's widgets once, in the constructor, by looking up fixed child paths under
 * the transform given to ComponentBase and taking an S3Button, Image, Text or GameObject from
 * each. Each path must match the prefab hierarchy exactly. Transform.Find returns null for a
 * missing path, and the GetComponent call that follows then throws, so renaming a prefab node
 * breaks construction. The screen has two separate scrolling areas, MainArea/ScrollView and
 * MainArea/GodProtectGroup/GodProtectList, and each has its own Viewport and Content.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;



namespace HotUpdate.Play
{
		public class GodProtectRelicComponent :  ComponentBase
		{
			/// <summary>
			/// HideInInspector keeps these public fields out of the Unity inspector, because the
			/// constructor assigns them in code.
			/// </summary>
			[HideInInspector] public HotUpdate.UIExtern.S3Button help_Btn;
			[HideInInspector] public HotUpdate.UIExtern.S3Button costItem;
			[HideInInspector] public HotUpdate.UIExtern.S3Button close_Btn;
			[HideInInspector] public Image goBack_icon;
			[HideInInspector] public Image di;
			[HideInInspector] public Image bot_Bg;
			[HideInInspector] public Image top_Bg;
			[HideInInspector] public Image line;
			[HideInInspector] public Image costItem1_Img;
			[HideInInspector] public Image viewport;
			[HideInInspector] public Image godProtectGroup;
			[HideInInspector] public Image GodProtectListViewportI;
			[HideInInspector] public Text group_Txt;
			[HideInInspector] public Text costItem1_Txt;
			[HideInInspector] public GameObject botArea;
			[HideInInspector] public GameObject scrollView;
			[HideInInspector] public GameObject content;
			[HideInInspector] public GameObject topContainer;
			[HideInInspector] public GameObject godProtectList;
			[HideInInspector] public GameObject mainArea;
			[HideInInspector] public GameObject ViewportContent;
			public GodProtectRelicComponent(Transform transform):base(transform)
			{
				help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
				costItem = mTransform.Find("MainArea/CostItem").GetComponent<HotUpdate.UIExtern.S3Button>();
				close_Btn = mTransform.Find("BotArea/Bot_Bg/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
				// This icon is nested under the close button, so it is found through the button's
				// path.
				goBack_icon = mTransform.Find("BotArea/Bot_Bg/Close_Btn/GoBack_icon").GetComponent<Image>();
				di = mTransform.Find("MainArea/Di").GetComponent<Image>();
				bot_Bg = mTransform.Find("BotArea/Bot_Bg").GetComponent<Image>();
				top_Bg = mTransform.Find("MainArea/TopContainer/Top_Bg").GetComponent<Image>();
				line = mTransform.Find("MainArea/TopContainer/Line").GetComponent<Image>();
				costItem1_Img = mTransform.Find("MainArea/CostItem/CostItem1_Img").GetComponent<Image>();
				// This is the Viewport of MainArea/ScrollView, not to be confused with
				// GodProtectListViewportI, which is the Viewport image inside GodProtectGroup.
				viewport = mTransform.Find("MainArea/ScrollView/Viewport").GetComponent<Image>();
				godProtectGroup = mTransform.Find("MainArea/GodProtectGroup").GetComponent<Image>();
				GodProtectListViewportI = mTransform.Find("MainArea/GodProtectGroup/GodProtectList/Viewport").GetComponent<Image>();
				group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<Text>();
				costItem1_Txt = mTransform.Find("MainArea/CostItem/CostItem1_Txt").GetComponent<Text>();
				botArea = mTransform.Find("BotArea").gameObject;
				scrollView = mTransform.Find("MainArea/ScrollView").gameObject;
				// This Content belongs to the ScrollView area, while ViewportContent below is the
				// Content of the GodProtectList area.
				content = mTransform.Find("MainArea/ScrollView/Viewport/Content").gameObject;
				topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
				godProtectList = mTransform.Find("MainArea/GodProtectGroup/GodProtectList").gameObject;
				mainArea = mTransform.Find("MainArea").gameObject;
				ViewportContent = mTransform.Find("MainArea/GodProtectGroup/GodProtectList/Viewport/Content").gameObject;
			}
		}
}
