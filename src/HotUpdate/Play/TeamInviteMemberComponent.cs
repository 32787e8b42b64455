/*
 * Resolves about two dozen children of a popup: a close button and a full-screen Mark button, a
 * top bar with title and stage labels, a scrolling member list, and a bottom bar whose ToggleGroup
 * holds three toggles with a label each. All lookups run once in the constructor against
 * mTransform. The fields are plain references, so later changes to the hierarchy are not picked
 * up.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamInviteMemberComponent : ComponentBase
	{
		/// <summary>
		/// mark is a button found at the root path "Mark", separate from the Container panel that
		/// holds everything else.
		/// </summary>
		[HideInInspector]
		public S3Button mark;
		[HideInInspector]
		public S3Button closeBtn;
		[HideInInspector]
		public Image container;
		[HideInInspector]
		public Image line;
		[HideInInspector]
		public Image slider;
		[HideInInspector]
		public Image viewport;
		[HideInInspector]
		public Image bg_di_Ima;
		[HideInInspector]
		public Image bg_Ima;
		[HideInInspector]
		public Text titleTxt;
		[HideInInspector]
		public Text stageTxt;
		[HideInInspector]
		public Text txt;
		/// <summary>
		/// ToggleEx2TxtT and ToggleEx3TxtT are the labels of the second and third toggles, and txt
		/// is the label of the first toggle.
		/// </summary>
		[HideInInspector]
		public Text ToggleEx2TxtT;
		[HideInInspector]
		public Text ToggleEx3TxtT;
		[HideInInspector]
		public GameObject toggleEx3;
		[HideInInspector]
		public GameObject memberGroup;
		[HideInInspector]
		public GameObject toggleEx1;
		[HideInInspector]
		public GameObject contentPanel;
		[HideInInspector]
		public GameObject toggleEx2;
		[HideInInspector]
		public GameObject topContainer;
		[HideInInspector]
		public GameObject botContainer;
		[HideInInspector]
		public GameObject content;
		[HideInInspector]
		public ToggleGroupEX toggleGroup;

		/// <summary>
		/// Every path except "Mark" starts at Container, so moving that node breaks all the
		/// remaining lookups at once. A null from Find makes the chained call throw.
		/// </summary>
		public TeamInviteMemberComponent(Transform transform) : base(transform)
		{
			mark = mTransform.Find("Mark").GetComponent<S3Button>();;
			closeBtn = mTransform.Find("Container/TopContainer/CloseBtn").GetComponent<S3Button>();;
			container = mTransform.Find("Container").GetComponent<Image>();
			line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
			slider = mTransform.Find("Container/BotContainer/Slider").GetComponent<Image>();
			viewport = mTransform.Find("Container/ContentPanel/MemberGroup/Viewport").GetComponent<Image>();
			bg_di_Ima = mTransform.Find("Container/BotContainer/Bg_Ima/Bg_di_Ima").GetComponent<Image>();
			bg_Ima = mTransform.Find("Container/BotContainer/Bg_Ima").GetComponent<Image>();
			titleTxt = mTransform.Find("Container/TopContainer/TitleTxt").GetComponent<Text>();
			stageTxt = mTransform.Find("Container/TopContainer/StageTxt").GetComponent<Text>();
			// All three toggle labels use the same child name "Txt", so the parent toggle in the
			// path is the only thing that tells them apart.
			txt = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleEx1/Txt").GetComponent<Text>();
			ToggleEx2TxtT = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleEx2/Txt").GetComponent<Text>();
			ToggleEx3TxtT = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleEx3/Txt").GetComponent<Text>();
			toggleEx3 = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleEx3").gameObject;
			memberGroup = mTransform.Find("Container/ContentPanel/MemberGroup").gameObject;
			toggleEx1 = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleEx1").gameObject;
			contentPanel = mTransform.Find("Container/ContentPanel").gameObject;
			toggleEx2 = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleEx2").gameObject;
			topContainer = mTransform.Find("Container/TopContainer").gameObject;
			botContainer = mTransform.Find("Container/BotContainer").gameObject;
			content = mTransform.Find("Container/ContentPanel/MemberGroup/Viewport/Content").gameObject;
			// toggleGroup is the parent of toggleEx1 to toggleEx3, so each toggle GameObject above
			// is one of its children.
			toggleGroup = mTransform.Find("Container/BotContainer/ToggleGroup").GetComponent<ToggleGroupEX>();
		}
	}
}
