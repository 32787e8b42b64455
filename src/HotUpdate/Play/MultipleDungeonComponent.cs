/*
 * Caches the widgets of a dungeon list view as public fields: two S3Button buttons with their
 * labels and an icon in the bottom bar, a tips text, and the scroll view with its Viewport and
 * Content nodes. Every reference is resolved once in the constructor from child paths under
 * mTransform from ComponentBase, so the prefab's hierarchy is what the code depends on.
 */
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class MultipleDungeonComponent : ComponentBase
	{
		[UnityEngine.HideInInspector]
		public S3Button treasureBtn;
		[UnityEngine.HideInInspector]
		public S3Button teamBtn;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image viewport;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image botContainer;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image treasureIcon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text tips;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text treasureBtnTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text teamBtnTxt;
		/// <summary>
		/// scroll_view and content are stored as whole GameObjects rather than a component, so
		/// those nodes need no particular component type.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject scroll_view;
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject content;
	
		/// <summary>
		/// Each path must exist. A missing child makes Find return null, and the GetComponent or
		/// gameObject access after it throws. A node that exists but lacks the requested component
		/// yields a null field instead.
		/// </summary>
		public MultipleDungeonComponent(UnityEngine.Transform transform) : base(transform)
		{
			treasureBtn = mTransform.Find("BotContainer/TreasureBtn").GetComponent<S3Button>();
			teamBtn = mTransform.Find("BotContainer/TeamBtn").GetComponent<S3Button>();
			viewport = mTransform.Find("Container/scroll_view/Viewport").GetComponent<UnityEngine.UI.Image>();
			botContainer = mTransform.Find("BotContainer").GetComponent<UnityEngine.UI.Image>();
			treasureIcon = mTransform.Find("BotContainer/TreasureBtn/TreasureIcon").GetComponent<UnityEngine.UI.Image>();
			tips = mTransform.Find("Tips").GetComponent<UnityEngine.UI.Text>();
			treasureBtnTxt = mTransform.Find("BotContainer/TreasureBtn/TreasureBtnTxt").GetComponent<UnityEngine.UI.Text>();
			teamBtnTxt = mTransform.Find("BotContainer/TeamBtn/TeamBtnTxt").GetComponent<UnityEngine.UI.Text>();
			scroll_view = mTransform.Find("Container/scroll_view").gameObject;
			content = mTransform.Find("Container/scroll_view/Viewport/Content").gameObject;
		}
	}
}
