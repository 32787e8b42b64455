/*
 * Binds a confirm dialog's widgets. Mark is a sibling of ContentPanel, and the rest, such as the
 * title, three lines of content and the confirm, cancel and close buttons, are found under
 * ContentPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GuildWinePopComponent: ComponentBase
    {
		[HideInInspector] public S3Button mark;
		[HideInInspector] public S3Button closeBtn;
		[HideInInspector] public S3Button confrimBtn;
		[HideInInspector] public S3Button cancelBtn;
		[HideInInspector] public Image contentPanel;
		[HideInInspector] public Text titleTxt;
		[HideInInspector] public Text text1;
		[HideInInspector] public Text text2;
		[HideInInspector] public Text text3;
		[HideInInspector] public Text confrimTxt;
		[HideInInspector] public Text cancelTxt;

        public GuildWinePopComponent(Transform transform) : base(transform)
        {
			// Mark is found at the root, not under ContentPanel, and is typed as an S3Button, so
			// it can take clicks on its own.
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
			confrimBtn = mTransform.Find("ContentPanel/ConfrimBtn").GetComponent<S3Button>();
			cancelBtn = mTransform.Find("ContentPanel/CancelBtn").GetComponent<S3Button>();
			// ContentPanel is read as an Image, and its children are reached through full
			// ContentPanel/... paths, not through this field.
			contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
			// text1 to text3 share a Content node under ContentPanel.
			text1 = mTransform.Find("ContentPanel/Content/Text1").GetComponent<Text>();
			text2 = mTransform.Find("ContentPanel/Content/Text2").GetComponent<Text>();
			text3 = mTransform.Find("ContentPanel/Content/Text3").GetComponent<Text>();
			confrimTxt = mTransform.Find("ContentPanel/ConfrimBtn/ConfrimTxt").GetComponent<Text>();
			cancelTxt = mTransform.Find("ContentPanel/CancelBtn/CancelTxt").GetComponent<Text>();
        }

    }
}
