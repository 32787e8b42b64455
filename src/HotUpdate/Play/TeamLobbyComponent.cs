/*
 * Holds the controls of a list screen: a close button, a top bar with title and layer labels, a
 * main scrolling GroupList with a NoList label in its viewport, and a second scroll area,
 * BotGroup, in the bottom bar. Each reference is resolved once in the constructor from a path
 * under mTransform.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamLobbyComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button closeBtn;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image line;
		[HideInInspector]
		public Image viewport;
		[HideInInspector]
		public Image botContainer;
		/// <summary>
		/// BotGroupViewportI and ViewportContent belong to the bottom BotGroup scroll area, while
		/// viewport and content belong to GroupList.
		/// </summary>
		[HideInInspector]
		public Image BotGroupViewportI;
		[HideInInspector]
		public Text titleTxt;
		[HideInInspector]
		public Text layerTxt;
		/// <summary>
		/// noList lives inside the GroupList viewport next to content, not inside content itself.
		/// </summary>
		[HideInInspector]
		public Text noList;
		[HideInInspector]
		public GameObject groupList;
		[HideInInspector]
		public GameObject content;
		[HideInInspector]
		public GameObject botGroup;
		[HideInInspector]
		public GameObject ViewportContent;

		/// <summary>
		/// A missing node on any path makes Find return null, and the chained call then throws
		/// during construction.
		/// </summary>
		public TeamLobbyComponent(Transform transform) : base(transform)
		{
			closeBtn = mTransform.Find("BotContainer/CloseBtn").GetComponent<S3Button>();;
			bg = mTransform.Find("Bg").GetComponent<Image>();
			line = mTransform.Find("TopContainer/Line").GetComponent<Image>();
			viewport = mTransform.Find("Container/GroupList/Viewport").GetComponent<Image>();
			botContainer = mTransform.Find("BotContainer").GetComponent<Image>();
			BotGroupViewportI = mTransform.Find("BotContainer/BotGroup/Viewport").GetComponent<Image>();
			titleTxt = mTransform.Find("TopContainer/TitleTxt").GetComponent<Text>();
			layerTxt = mTransform.Find("TopContainer/LayerTxt").GetComponent<Text>();
			noList = mTransform.Find("Container/GroupList/Viewport/NoList").GetComponent<Text>();
			groupList = mTransform.Find("Container/GroupList").gameObject;
			content = mTransform.Find("Container/GroupList/Viewport/Content").gameObject;
			botGroup = mTransform.Find("BotContainer/BotGroup").gameObject;
			ViewportContent = mTransform.Find("BotContainer/BotGroup/Viewport/Content").gameObject;
		}
	}
}
