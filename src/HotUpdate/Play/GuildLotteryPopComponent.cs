/*
 * Binds the named parts of a popup prefab to typed fields: the close button and mark button, the
 * content panel with its line and title text, and a scrolling member group whose viewport holds a
 * content object. Every lookup is resolved once, when the component is built.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play 
{
	public class GuildLotteryPopComponent:ComponentBase
	{
		#region public
		[HideInInspector]public S3Button mark; 
		[HideInInspector]public S3Button closeBtn; 
		[HideInInspector]public Image contentPanel; 
		[HideInInspector]public Image line; 
		[HideInInspector]public Image viewport; 
		[HideInInspector]public Text titleTxt; 
		[HideInInspector]public GameObject memberGroup; 
		[HideInInspector]public GameObject content; 
		#endregion

		/// <summary>
		/// Paths are resolved with Transform.Find relative to mTransform. A renamed or moved child
		/// makes Find return null, so the following GetComponent or gameObject access throws and
		/// construction fails. A missing component only leaves its field null.
		/// </summary>
		public GuildLotteryPopComponent(Transform transform) : base(transform)
		{
			this.mark = this.mTransform.Find("Mark").GetComponent<S3Button>();
			this.closeBtn = this.mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
			this.contentPanel = this.mTransform.Find("ContentPanel").GetComponent<Image>();
			this.line = this.mTransform.Find("ContentPanel/Line").GetComponent<Image>();
			this.viewport = this.mTransform.Find("ContentPanel/MemberGroup/Viewport").GetComponent<Image>();
			this.titleTxt = this.mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
			this.memberGroup = this.mTransform.Find("ContentPanel/MemberGroup").gameObject;
			// Content sits three levels below MemberGroup, inside its Viewport. Code that adds
			// entries to the list uses this object as their parent.
			this.content = this.mTransform.Find("ContentPanel/MemberGroup/Viewport/Content").gameObject;
		}
	}
}
