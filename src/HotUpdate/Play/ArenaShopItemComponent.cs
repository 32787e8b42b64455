/*
 * Binds one arena shop item cell to its UI. The constructor resolves twelve nodes, all under the
 * cell's Trans child, and caches one S3Button, five Images, five Texts and the Trans GameObject in
 * public fields. Because every node sits inside Trans, deactivating trans hides the whole cell
 * content while leaving the cell root active.
 */
using UnityEngine;
using System.Net.WebSockets;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaShopItemComponent : ComponentBase
    {
		[UnityEngine.HideInInspector]
		public S3Button itemIcon;
		
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image bg = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image mask = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image hD = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image costIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image advertIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text advertTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text overTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text costNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text limitTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text itemNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject trans = null;



        /// <summary>
        /// Transform.Find returns null for an absent path, so renaming Trans makes every line below
        /// throw a NullReferenceException.
        /// </summary>
        public ArenaShopItemComponent(Transform transform)
            : base(transform)
        {
			// ItemIcon is the only clickable node in the cell, read as an S3Button.
			itemIcon = mTransform.Find("Trans/ItemIcon").GetComponent<S3Button>();
			bg = mTransform.Find("Trans/Bg").GetComponent<UnityEngine.UI.Image>();
			mask = mTransform.Find("Trans/Mask").GetComponent<UnityEngine.UI.Image>();
			hD = mTransform.Find("Trans/HD").GetComponent<UnityEngine.UI.Image>();
			costIcon = mTransform.Find("Trans/CostIcon").GetComponent<UnityEngine.UI.Image>();
			// AdvertIcon and AdvertTxt are siblings of CostIcon and CostNum inside Trans, so each
			// pair's visibility is set separately.
			advertIcon = mTransform.Find("Trans/AdvertIcon").GetComponent<UnityEngine.UI.Image>();
			advertTxt = mTransform.Find("Trans/AdvertTxt").GetComponent<UnityEngine.UI.Text>();
			overTxt = mTransform.Find("Trans/OverTxt").GetComponent<UnityEngine.UI.Text>();
			costNum = mTransform.Find("Trans/CostNum").GetComponent<UnityEngine.UI.Text>();
			limitTxt = mTransform.Find("Trans/LimitTxt").GetComponent<UnityEngine.UI.Text>();
			itemNum = mTransform.Find("Trans/ItemNum").GetComponent<UnityEngine.UI.Text>();
			// trans is cached last as a GameObject, the common parent of every other field.
			trans = mTransform.Find("Trans").gameObject;
        }
    }
}
