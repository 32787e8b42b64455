/*
 * Caches the widgets of an assistant actor popup by resolving fixed child paths once, at
 * construction. This covers the backdrop mark button, the wear, remove and close buttons under
 * MainArea/Container, their label texts, and a content, viewport, content chain for listed
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class AssistantActorPopComponent: ComponentBase
	{
		[HideInInspector] public S3Button mark;
		[HideInInspector] public S3Button wearBtn;
		[HideInInspector] public S3Button removeBtn;
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public Text txt;
		[HideInInspector] public Text RemoveBtnTxtT;
		[HideInInspector] public GameObject mainArea;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject viewportContent;
		public AssistantActorPopComponent(Transform transform) : base(transform)
		{
			// Mark sits at the root, outside MainArea, while the other three buttons share
			// MainArea/Container.
			this.mark = this.mTransform.Find("Mark").GetComponent<S3Button>();
			this.wearBtn = this.mTransform.Find("MainArea/Container/WearBtn").GetComponent<S3Button>();
			this.removeBtn = this.mTransform.Find("MainArea/Container/RemoveBtn").GetComponent<S3Button>();
			this.closeBtn = this.mTransform.Find("MainArea/Container/CloseBtn").GetComponent<S3Button>();
			// txt is the label of WearBtn, and RemoveBtnTxtT is the label of RemoveBtn.
			this.txt = this.mTransform.Find("MainArea/Container/WearBtn/Txt").GetComponent<Text>();
			this.RemoveBtnTxtT = this.mTransform.Find("MainArea/Container/RemoveBtn/Txt").GetComponent<Text>();
			this.mainArea = this.mTransform.Find("MainArea").gameObject;
			this.content = this.mTransform.Find("MainArea/Container/content").gameObject;
			this.viewport = this.mTransform.Find("MainArea/Container/content/viewport").gameObject;
			// Both content and viewportContent are named "content" and are told apart only by
			// depth under viewport.
			this.viewportContent = this.mTransform.Find("MainArea/Container/content/viewport/content").gameObject;
		}
		
	}
}
