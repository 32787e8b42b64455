/*
 * Binds the arena record popup to its UI. The constructor resolves child nodes under mTransform by
 * path and caches two S3Buttons, four Images, two Texts and two GameObjects in public fields. The
 * list nodes nest as RecordGroup, then Viewport, then Content, with EmptyTxt placed inside
 * RecordGroup as a sibling of Viewport.
 */
using UnityEngine;
using System.Net.WebSockets;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaRecordPopComponent : ComponentBase
    {
		[UnityEngine.HideInInspector]
		public S3Button mask;
		
		[UnityEngine.HideInInspector]
		public S3Button closeBtn;
		
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image container = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image ima = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image line = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image viewport = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text titleTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text emptyTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject recordGroup = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject content = null;



        /// <summary>
        /// Each lookup chains GetComponent or gameObject onto Transform.Find, so a missing node
        /// throws here rather than leaving a null field.
        /// </summary>
        public ArenaRecordPopComponent(Transform transform)
            : base(transform)
        {
			// Mask sits at the root beside Container, so it is the only path without the Container
			// prefix. Renaming Container breaks every other lookup in this constructor.
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			closeBtn = mTransform.Find("Container/CloseBtn").GetComponent<S3Button>();
			container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
			// Ima is the image inside the close button, one level below closeBtn's node.
			ima = mTransform.Find("Container/CloseBtn/Ima").GetComponent<UnityEngine.UI.Image>();
			line = mTransform.Find("Container/Line").GetComponent<UnityEngine.UI.Image>();
			viewport = mTransform.Find("Container/RecordGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
			titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<UnityEngine.UI.Text>();
			emptyTxt = mTransform.Find("Container/RecordGroup/EmptyTxt").GetComponent<UnityEngine.UI.Text>();
			// recordGroup and content are cached as GameObjects rather than components, so only
			// the GameObject handle is available for these two nodes.
			recordGroup = mTransform.Find("Container/RecordGroup").gameObject;
			content = mTransform.Find("Container/RecordGroup/Viewport/Content").gameObject;
        }
    }
}
