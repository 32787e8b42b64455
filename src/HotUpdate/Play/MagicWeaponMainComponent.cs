/*
 * Caches references to the controls of a main panel by looking each one up at a fixed hierarchy
 * path under mTransform, which is inherited from ComponentBase. It holds no logic, and its public
 * fields are its only output. Every path is resolved once in the constructor. Renaming or moving a
 * node in the prefab means changing the matching string here, or construction throws when Find
 * returns null.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponMainComponent:ComponentBase
	{
		/// <summary>
		/// The three buttons are the close control under the bottom bar, the help control in the
		/// top container and the call control on the bottom background.
		/// </summary>
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public S3Button help_Btn;
		[HideInInspector] public S3Button call_btn;
		[HideInInspector] public Image bot_Bg;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image call_icon_img;
		[HideInInspector] public Image hD;
		[HideInInspector] public Image img;
		[HideInInspector] public Image CloseBtnImgI;
		/// <summary>
		/// HD and Txt nodes exist under each of Toggle1, Toggle2 and Toggle3; Toggle1's are held as
		/// hD and txt.
		/// </summary>
		[HideInInspector] public Image Toggle3HDI;
		[HideInInspector] public Image Toggle2HDI;
		[HideInInspector] public Text txt;
		[HideInInspector] public Text call_txt;
		[HideInInspector] public Text group_Txt;
		[HideInInspector] public Text Toggle2TxtT;
		[HideInInspector] public Text Toggle3TxtT;
		[HideInInspector] public GameObject toggle2;
		[HideInInspector] public GameObject toggle3;
		[HideInInspector] public GameObject botContainer;
		[HideInInspector] public GameObject topContainer;
		[HideInInspector] public GameObject toggle1;
		[HideInInspector] public GameObject tabInfo;
		[HideInInspector] public ToggleGroupEX labelBtn_ToggleGroup;
		public  MagicWeaponMainComponent(Transform transform):base(transform)
		{
			closeBtn = mTransform.Find("BotContainer/Bot/CloseBtn").GetComponent<S3Button>();
			help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
			call_btn = mTransform.Find("BotContainer/Bg/call_btn").GetComponent<S3Button>();
			bot_Bg = mTransform.Find("BotContainer/Bot/Bot_Bg").GetComponent<Image>();
			bg = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
			call_icon_img = mTransform.Find("BotContainer/Bg/call_btn/call_icon_img").GetComponent<Image>();
			hD = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
			img = mTransform.Find("BotContainer/Bot/CloseBtn/img").GetComponent<Image>();
			// This uses the same path as img, so both fields refer to the same Image.
			CloseBtnImgI = mTransform.Find("BotContainer/Bot/CloseBtn/img").GetComponent<Image>();
			Toggle3HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/HD").GetComponent<Image>();
			Toggle2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
			txt = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
			call_txt = mTransform.Find("BotContainer/Bg/call_btn/call_txt").GetComponent<Text>();
			group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text>();
			Toggle2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
			Toggle3TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/Txt").GetComponent<Text>();
			toggle2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
			toggle3 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3").gameObject;
			botContainer = mTransform.Find("BotContainer").gameObject;
			topContainer = mTransform.Find("TopContainer").gameObject;
			toggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
			// TabInfo sits directly under the root, outside both containers.
			tabInfo = mTransform.Find("TabInfo").gameObject;
			// The ToggleGroupEX is the parent of the three toggle objects found above.
			labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
