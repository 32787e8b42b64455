/*
 * Binds the end-of-dungeon result panel. The constructor finds buttons, images, texts, group
 * objects and a toggle group at fixed paths under the panel root and stores them in public fields.
 * The nodes fall into three areas: the Mark and GodsFightClose buttons at the root; a Tab strip
 * with a slider and a label toggle group; and a Container holding the Victory block, a scroll area
 * under dungeon_group, and the effect and light objects. Other code fills and shows these fields;
 * nothing is set up or subscribed here.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	/// <summary>
	/// 圣纪副本结束
	/// </summary>
	public class GodsFightDungeonEndComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button mark;
		[HideInInspector]
		public S3Button godsFightClose;
		[HideInInspector]
		public Image tiaobg;
		[HideInInspector]
		public Image slider_Ima;
		[HideInInspector]
		public Image bg_Di_Ima;
		[HideInInspector]
		public Image bg_Ima;
		[HideInInspector]
		public Image titlebg;
		[HideInInspector]
		public Image headIcon;
		[HideInInspector]
		public Image kuang;
		[HideInInspector]
		public Image titleIcon;
		[HideInInspector]
		public Image light;
		[HideInInspector]
		public Text txt;
		[HideInInspector]
		public Text scorecount;
		[HideInInspector]
		public Text score;
		[HideInInspector]
		public Text killcount;
		[HideInInspector]
		public Text kill;
		[HideInInspector]
		public Text godTips;
		[HideInInspector]
		public Text flag_txt;
		[HideInInspector]
		public Text title_Txt;
		[HideInInspector]
		public Text quitTxt;
		[HideInInspector]
		public Text name;
		[HideInInspector]
		public Text guildName;
		[HideInInspector]
		public Text title;
		[HideInInspector]
		public Text ToggleTxtT;
		[HideInInspector]
		public GameObject viewport;
		[HideInInspector]
		public GameObject tab;
		[HideInInspector]
		public GameObject godscontent;
		[HideInInspector]
		public GameObject dungeon_group;
		[HideInInspector]
		public GameObject victory;
		[HideInInspector]
		public GameObject toggle;
		[HideInInspector]
		public GameObject effect;
		[HideInInspector]
		public GameObject content;
		[HideInInspector]
		public GameObject slider;
		[HideInInspector]
		public GameObject LabelBtn_ToggleGroupToggle;
		[HideInInspector]
		public ToggleGroupEX labelBtn_ToggleGroup;

		/// <summary>
		/// Each lookup is relative to the panel root. A missing node makes Find return null, and
		/// the chained GetComponent or gameObject access then throws, so the prefab hierarchy must
		/// match these paths exactly.
		/// </summary>
		public GodsFightDungeonEndComponent(Transform transform) : base(transform)
		{
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			godsFightClose = mTransform.Find("GodsFightClose").GetComponent<S3Button>();
			tiaobg = mTransform.Find("Container/Victory/tiaobg").GetComponent<Image>();
			slider_Ima = mTransform.Find("Tab/Slider/Slider_Ima").GetComponent<Image>();
			bg_Di_Ima = mTransform.Find("Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
			bg_Ima = mTransform.Find("Tab/Bg_Ima").GetComponent<Image>();
			titlebg = mTransform.Find("Container/Victory/titlebg").GetComponent<Image>();
			headIcon = mTransform.Find("Container/Victory/HeadBg/HeadIcon").GetComponent<Image>();
			kuang = mTransform.Find("Container/Victory/HeadBg/Kuang").GetComponent<Image>();
			titleIcon = mTransform.Find("Container/Victory/HeadBg/TitleIcon").GetComponent<Image>();
			light = mTransform.Find("Container/Light").GetComponent<Image>();
			txt = mTransform.Find("Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
			scorecount = mTransform.Find("Container/Victory/tiaobg/score/scorecount").GetComponent<Text>();
			// score and kill are Text components on the parent nodes, while scorecount and
			// killcount are child Texts beneath them, so each label and its number are separate
			// fields.
			score = mTransform.Find("Container/Victory/tiaobg/score").GetComponent<Text>();
			killcount = mTransform.Find("Container/Victory/tiaobg/kill/killcount").GetComponent<Text>();
			kill = mTransform.Find("Container/Victory/tiaobg/kill").GetComponent<Text>();
			godTips = mTransform.Find("GodTips").GetComponent<Text>();
			flag_txt = mTransform.Find("Container/Image/flag_txt").GetComponent<Text>();
			title_Txt = mTransform.Find("Container/Victory/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
			quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<Text>();
			name = mTransform.Find("Container/Victory/name").GetComponent<Text>();
			guildName = mTransform.Find("Container/Victory/GuildName").GetComponent<Text>();
			title = mTransform.Find("Container/Victory/titlebg/title").GetComponent<Text>();
			// ToggleTxtT uses the same path as txt, so both fields reference one Text component.
			// In the same way, toggle and LabelBtn_ToggleGroupToggle both hold the Toggle node.
			ToggleTxtT = mTransform.Find("Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
			viewport = mTransform.Find("Container/dungeon_group/GodsFight/godscontent/Viewport").gameObject;
			tab = mTransform.Find("Tab").gameObject;
			godscontent = mTransform.Find("Container/dungeon_group/GodsFight/godscontent").gameObject;
			dungeon_group = mTransform.Find("Container/dungeon_group").gameObject;
			victory = mTransform.Find("Container/Victory").gameObject;
			toggle = mTransform.Find("Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
			effect = mTransform.Find("Container/Effect").gameObject;
			// Content is the innermost node of the GodsFight/godscontent/Viewport chain. viewport
			// and godscontent above are its ancestors, so all three paths change together if the
			// scroll area is restructured.
			content = mTransform.Find("Container/dungeon_group/GodsFight/godscontent/Viewport/Content").gameObject;
			slider = mTransform.Find("Tab/Slider").gameObject;
			LabelBtn_ToggleGroupToggle = mTransform.Find("Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
			// The toggle group is fetched as the ToggleGroupEX component, so that node must carry
			// exactly that type.
			labelBtn_ToggleGroup = mTransform.Find("Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
