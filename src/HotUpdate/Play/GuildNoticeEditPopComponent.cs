/*
 * Binds the guild notice edit popup's close and confirm buttons, panel images and notice texts to
 * public fields by resolving fixed child paths under the inherited mTransform in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    		public class GuildNoticeEditPopComponent : ComponentBase
		{
			[HideInInspector] public S3Button mark;
			[HideInInspector] public S3Button closeBtn;
			[HideInInspector] public S3Button confirmBtn;
			[HideInInspector] public Image contentPanel;
			[HideInInspector] public Image notice;
			[HideInInspector] public Image line;
			[HideInInspector] public Text titleTxt;
			[HideInInspector] public Text noticeTxt;
			[HideInInspector] public Text confirmTxt;
			/// <summary>
			/// textArea holds the TextArea GameObject that parents noticeTxt, so deactivating it
			/// hides the notice text as well.
			/// </summary>
			[HideInInspector] public GameObject textArea;
			/// <summary>
			/// Find paths are relative to mTransform and use '/' to step through children. Renaming
			/// ContentPanel in the prefab would make every lookup here fail except Mark, and the
			/// first failed lookup throws.
			/// </summary>
			public GuildNoticeEditPopComponent(Transform transform):base(transform)
			{
				mark = mTransform.Find("Mark").GetComponent<S3Button>();
				closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
				confirmBtn = mTransform.Find("ContentPanel/ConfirmBtn").GetComponent<S3Button>();
				contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
				notice = mTransform.Find("ContentPanel/Notice").GetComponent<Image>();
				line = mTransform.Find("ContentPanel/Line").GetComponent<Image>();
				titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
				noticeTxt = mTransform.Find("ContentPanel/Notice/TextArea/NoticeTxt").GetComponent<Text>();
				confirmTxt = mTransform.Find("ContentPanel/ConfirmBtn/ConfirmTxt").GetComponent<Text>();
				textArea = mTransform.Find("ContentPanel/Notice/TextArea").gameObject;
			}
		}
}
