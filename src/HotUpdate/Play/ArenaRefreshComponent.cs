/*
 * Binds the arena refresh popup to its UI. The constructor resolves twenty-two child nodes under
 * mTransform by path: seven S3Buttons, five Images, seven Texts and three GameObjects. It stores
 * them in public fields. Each currency and the refresh cost is a node whose S3Button is cached
 * along with its own Icon child and Num child. The player list nests as PlayerGroup, then
 * Viewport, then Content.
 */
using UnityEngine;
using System.Net.WebSockets;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaRefreshComponent : ComponentBase
    {
		[UnityEngine.HideInInspector]
		public S3Button mask;
		
		[UnityEngine.HideInInspector]
		public S3Button refreshBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button refreshCost;
		
		[UnityEngine.HideInInspector]
		public S3Button currency3;
		
		[UnityEngine.HideInInspector]
		public S3Button currency3AddBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button quitBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button currency2;
		
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image refreshCostIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image viewport = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image currency2Icon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image currency3Icon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image line = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text refreshBtnTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text freeCount = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text freeTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text titleTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text currency2Num = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text refreshCostNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text currency3Num = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject content = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject container = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject playerGroup = null;



        /// <summary>
        /// Transform.Find returns null for an absent path, so any renamed or moved node makes its
        /// line throw a NullReferenceException and aborts construction. Every path except Mask is
        /// rooted at Container.
        /// </summary>
        public ArenaRefreshComponent(Transform transform)
            : base(transform)
        {
			// Mask lives at the root, outside Container.
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			refreshBtn = mTransform.Find("Container/RefreshBtn").GetComponent<S3Button>();
			// refreshCost is itself a clickable S3Button, separate from refreshBtn. Its icon and
			// number are its children, cached below as refreshCostIcon and refreshCostNum.
			refreshCost = mTransform.Find("Container/RefreshCost").GetComponent<S3Button>();
			currency3 = mTransform.Find("Container/Currency3").GetComponent<S3Button>();
			// Currency3AddBtn is nested inside the Currency3 node, so it hides whenever
			// currency3's GameObject is deactivated.
			currency3AddBtn = mTransform.Find("Container/Currency3/Currency3AddBtn").GetComponent<S3Button>();
			quitBtn = mTransform.Find("Container/QuitBtn").GetComponent<S3Button>();
			currency2 = mTransform.Find("Container/Currency2").GetComponent<S3Button>();
			refreshCostIcon = mTransform.Find("Container/RefreshCost/RefreshCostIcon").GetComponent<UnityEngine.UI.Image>();
			viewport = mTransform.Find("Container/PlayerGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
			currency2Icon = mTransform.Find("Container/Currency2/Currency2Icon").GetComponent<UnityEngine.UI.Image>();
			currency3Icon = mTransform.Find("Container/Currency3/Currency3Icon").GetComponent<UnityEngine.UI.Image>();
			line = mTransform.Find("Container/Line").GetComponent<UnityEngine.UI.Image>();
			// refreshBtnTxt is the label inside the refresh button node.
			refreshBtnTxt = mTransform.Find("Container/RefreshBtn/RefreshBtnTxt").GetComponent<UnityEngine.UI.Text>();
			freeCount = mTransform.Find("Container/FreeCount").GetComponent<UnityEngine.UI.Text>();
			// FreeTxt is a child of FreeCount, so the two Text fields belong to one subtree and
			// deactivate together.
			freeTxt = mTransform.Find("Container/FreeCount/FreeTxt").GetComponent<UnityEngine.UI.Text>();
			titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<UnityEngine.UI.Text>();
			currency2Num = mTransform.Find("Container/Currency2/Currency2Num").GetComponent<UnityEngine.UI.Text>();
			refreshCostNum = mTransform.Find("Container/RefreshCost/RefreshCostNum").GetComponent<UnityEngine.UI.Text>();
			currency3Num = mTransform.Find("Container/Currency3/Currency3Num").GetComponent<UnityEngine.UI.Text>();
			// Here container is kept as a GameObject, not an Image as in the record popup. Code
			// that expects an Image component on Container cannot use this field.
			content = mTransform.Find("Container/PlayerGroup/Viewport/Content").gameObject;
			container = mTransform.Find("Container").gameObject;
			playerGroup = mTransform.Find("Container/PlayerGroup").gameObject;
        }
    }
}
