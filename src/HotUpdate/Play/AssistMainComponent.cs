/*
 * Looks up and caches the assist main window's widgets by fixed hierarchy paths under the root
 * transform. These include the Mask button, the background and line images, the time, tip and
 * three title texts, the tab scroll viewport and its content, a content area, and the Pos group
 * with its seven pos children. Every lookup happens once in the constructor, so the window code
 * reads these fields rather than searching the hierarchy again.
 */
namespace HotUpdate.Play
{
	using HotUpdate.UI;
	using UnityEngine;
	using UnityEngine.UI;
	using SuperScrollView;
	using TMPro;
	using DG.Tweening;

	public class AssistMainComponent : ComponentBase
	{
		/// <summary>
		/// HideInInspector keeps these public fields reachable from code while hiding them in the
		/// Unity Inspector.
		/// </summary>
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button mask;
		[HideInInspector]
		public UnityEngine.UI.Image trans;
		[HideInInspector]
		public UnityEngine.UI.Image lIne;
		[HideInInspector]
		public UnityEngine.UI.Image bg;
		[HideInInspector]
		public UnityEngine.UI.Text time_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text tips;
		[HideInInspector]
		public UnityEngine.UI.Text title_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text title2_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text title3_Txt;
		[HideInInspector]
		public UnityEngine.GameObject viewport;
		[HideInInspector]
		public UnityEngine.GameObject tabs;
		[HideInInspector]
		public UnityEngine.GameObject pos7;
		[HideInInspector]
		public UnityEngine.GameObject pos6;
		[HideInInspector]
		public UnityEngine.GameObject pos5;
		[HideInInspector]
		public UnityEngine.GameObject pos2;
		[HideInInspector]
		public UnityEngine.GameObject pos3;
		[HideInInspector]
		public UnityEngine.GameObject pos1;
		[HideInInspector]
		public UnityEngine.GameObject content;
		[HideInInspector]
		public UnityEngine.GameObject mainArea;
		[HideInInspector]
		public UnityEngine.GameObject pos4;
		[HideInInspector]
		public UnityEngine.GameObject pos;
		[HideInInspector]
		public UnityEngine.GameObject ViewportContent;

		/// <summary>
		/// Transform.Find returns null for a path that doesn't exist, so renaming or moving any of
		/// these children in the prefab makes the GetComponent or gameObject access after it throw
		/// here. Paths are case-sensitive: "MainArea/title_Txt" and "MainArea/Title2_Txt" differ in
		/// case, as do "LIne" and "Bg".
		/// </summary>
		public AssistMainComponent(Transform transform) : base(transform)
		{
			mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
			trans = mTransform.Find("MainArea/Trans").GetComponent<UnityEngine.UI.Image>();
			lIne = mTransform.Find("MainArea/LIne").GetComponent<UnityEngine.UI.Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<UnityEngine.UI.Image>();
			time_Txt = mTransform.Find("MainArea/Time_Grp/Time_Txt").GetComponent<UnityEngine.UI.Text>();
			tips = mTransform.Find("MainArea/Tips").GetComponent<UnityEngine.UI.Text>();
			title_Txt = mTransform.Find("MainArea/title_Txt").GetComponent<UnityEngine.UI.Text>();
			title2_Txt = mTransform.Find("MainArea/Title2_Txt").GetComponent<UnityEngine.UI.Text>();
			title3_Txt = mTransform.Find("MainArea/title3_Txt").GetComponent<UnityEngine.UI.Text>();
			// Tabs, its Viewport and the Viewport's Content are three levels of the same branch,
			// each cached separately.
			viewport = mTransform.Find("MainArea/Tabs/Viewport").gameObject;
			tabs = mTransform.Find("MainArea/Tabs").gameObject;
			pos7 = mTransform.Find("MainArea/Pos/pos7").gameObject;
			pos6 = mTransform.Find("MainArea/Pos/pos6").gameObject;
			pos5 = mTransform.Find("MainArea/Pos/pos5").gameObject;
			pos2 = mTransform.Find("MainArea/Pos/pos2").gameObject;
			pos3 = mTransform.Find("MainArea/Pos/pos3").gameObject;
			pos1 = mTransform.Find("MainArea/Pos/pos1").gameObject;
			content = mTransform.Find("MainArea/Content").gameObject;
			mainArea = mTransform.Find("MainArea").gameObject;
			pos4 = mTransform.Find("MainArea/Pos/pos4").gameObject;
			pos = mTransform.Find("MainArea/Pos").gameObject;
			ViewportContent = mTransform.Find("MainArea/Tabs/Viewport/Content").gameObject;
		}
	}
}
