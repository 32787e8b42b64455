/*
 * Holds the parts of the content pop-up that ContentPopWindow uses. Its content object carries the
 * LoopScrollCellList, ViewportContent is measured to decide whether scrolling is needed, and
 * contentPanel's rect is registered as the pop area.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class ContentPopComponent : ComponentBase
	{
		public ContentPopComponent(Transform transform) : base(transform)
		{
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<S3Button>();
			contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			line = mTransform.Find("ContentPanel/Title/Line").GetComponent<Image>();
			viewport = mTransform.Find("ContentPanel/Content/Viewport").GetComponent<Image>();
			titleTxt = mTransform.Find("ContentPanel/Title/TitleTxt").GetComponent<Text>();
			content = mTransform.Find("ContentPanel/Content").gameObject;
			// ViewportContent is the child of the viewport whose height is compared with the
			// list's height.
			ViewportContent = mTransform.Find("ContentPanel/Content/Viewport/Content").gameObject;
		}

		[HideInInspector] public S3Button mark;
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public Image contentPanel;
		[HideInInspector] public Image line;
		[HideInInspector] public Image viewport;
		[HideInInspector] public Text titleTxt;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject ViewportContent;
	}
}
