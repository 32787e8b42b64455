/*
 * Looks up a fixed set of UI children under the given transform once, in the constructor, and
 * exposes them as public fields for other code to fill and wire up. Each lookup is a
 * slash-separated path relative to mTransform, so every field reflects the hierarchy as it stood
 * when the object was built.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button treasureBtn;
		[HideInInspector]
		public S3Button teamBtn;
		[HideInInspector]
		public Image viewport;
		[HideInInspector]
		public Image botContainer;
		[HideInInspector]
		public Image treasureIcon;
		[HideInInspector]
		public Text tips;
		[HideInInspector]
		public Text assistTxt;
		[HideInInspector]
		public Text treasureBtnTxt;
		[HideInInspector]
		public Text teamBtnTxt;
		[HideInInspector]
		public GameObject scrollView;
		[HideInInspector]
		public GameObject content;

		/// <summary>
		/// The base constructor runs before this body, so mTransform is already available here. If
		/// a path is missing, Find returns null and the chained GetComponent or gameObject call
		/// throws, which stops construction.
		/// </summary>
		public TeamDungeonComponent(Transform transform) : base(transform)
		{
			treasureBtn = mTransform.Find("BotContainer/TreasureBtn").GetComponent<S3Button>();;
			teamBtn = mTransform.Find("BotContainer/TeamBtn").GetComponent<S3Button>();;
			viewport = mTransform.Find("Container/ScrollView/Viewport").GetComponent<Image>();
			botContainer = mTransform.Find("BotContainer").GetComponent<Image>();
			treasureIcon = mTransform.Find("BotContainer/TreasureBtn/TreasureIcon").GetComponent<Image>();
			tips = mTransform.Find("Tips").GetComponent<Text>();
			assistTxt = mTransform.Find("Tips/AssistTxt").GetComponent<Text>();
			treasureBtnTxt = mTransform.Find("BotContainer/TreasureBtn/TreasureBtnTxt").GetComponent<Text>();
			teamBtnTxt = mTransform.Find("BotContainer/TeamBtn/TeamBtnTxt").GetComponent<Text>();
			// scrollView and content are kept as GameObjects rather than components; content is
			// the child of the Viewport whose Image is held in viewport.
			scrollView = mTransform.Find("Container/ScrollView").gameObject;
			content = mTransform.Find("Container/ScrollView/Viewport/Content").gameObject;
		}
	}
}
