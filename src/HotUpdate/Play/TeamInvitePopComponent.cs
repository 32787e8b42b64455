/*
 * Gathers the controls of a popup with close, cancel and OK buttons, a mask, an image, two text
 * lines and an ignore option. It reads them once from fixed paths under mTransform in the
 * constructor. The cancel and OK buttons and their labels all sit under the shared Btn node, which
 * is also kept as btn.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamInvitePopComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button close_Btn;
		[HideInInspector]
		public S3Button cancel_Btn;
		[HideInInspector]
		public S3Button ok_Btn;
		[HideInInspector]
		public Image mask;
		[HideInInspector]
		public Image contentPanel;
		[HideInInspector]
		public Image image;
		/// <summary>
		/// ignoreToggle is looked up as an Image, not as a toggle component; it sits inside
		/// IgnoreTips.
		/// </summary>
		[HideInInspector]
		public Image ignoreToggle;
		[HideInInspector]
		public Text name_Txt;
		[HideInInspector]
		public Text text1;
		[HideInInspector]
		public Text text2;
		[HideInInspector]
		public Text cancel_Btn_Txt;
		[HideInInspector]
		public Text ok_Btn_Txt;
		[HideInInspector]
		public Text ignoreTips;
		[HideInInspector]
		public GameObject btn;

		/// <summary>
		/// Every path except "Mask" goes through ContentPanel. Each Find that returns null makes
		/// the chained GetComponent or gameObject call throw.
		/// </summary>
		public TeamInvitePopComponent(Transform transform) : base(transform)
		{
			close_Btn = mTransform.Find("ContentPanel/Close_Btn").GetComponent<S3Button>();;
			cancel_Btn = mTransform.Find("ContentPanel/Btn/Cancel_Btn").GetComponent<S3Button>();;
			ok_Btn = mTransform.Find("ContentPanel/Btn/Ok_Btn").GetComponent<S3Button>();;
			mask = mTransform.Find("Mask").GetComponent<Image>();
			contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
			image = mTransform.Find("ContentPanel/Image").GetComponent<Image>();
			ignoreToggle = mTransform.Find("ContentPanel/IgnoreTips/IgnoreToggle").GetComponent<Image>();
			name_Txt = mTransform.Find("ContentPanel/Name_Txt").GetComponent<Text>();
			text1 = mTransform.Find("ContentPanel/Text1").GetComponent<Text>();
			text2 = mTransform.Find("ContentPanel/Text2").GetComponent<Text>();
			cancel_Btn_Txt = mTransform.Find("ContentPanel/Btn/Cancel_Btn/Cancel_Btn_Txt").GetComponent<Text>();
			ok_Btn_Txt = mTransform.Find("ContentPanel/Btn/Ok_Btn/Ok_Btn_Txt").GetComponent<Text>();
			// ignoreTips is the Text on the IgnoreTips node itself, and ignoreToggle is one of its
			// children.
			ignoreTips = mTransform.Find("ContentPanel/IgnoreTips").GetComponent<Text>();
			// btn is the shared parent of cancel_Btn and ok_Btn, held as a GameObject.
			btn = mTransform.Find("ContentPanel/Btn").gameObject;
		}
	}
}
