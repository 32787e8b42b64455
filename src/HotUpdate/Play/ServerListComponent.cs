/*
 * Looks up the named children of the server-list prefab under PopArea, all in the constructor, and
 * keeps them as public fields for ServerListWindow to read. Every path is fixed, so renaming or
 * moving a node in the prefab makes its lookup fail when the component is built.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class ServerListComponent : ComponentBase
	{
		/// <summary>
		/// HideInInspector keeps these public fields out of the Unity Inspector. They are filled by
		/// code, not assigned in the editor.
		/// </summary>
		[HideInInspector] public HotUpdate.UIExtern.S3Button server_item;
		[HideInInspector] public HotUpdate.UIExtern.S3Button mask_img;
		[HideInInspector] public HotUpdate.UIExtern.S3Button area_item;
		[HideInInspector] public UnityEngine.UI.Image server_scroll;
		[HideInInspector] public UnityEngine.UI.Image select_img;
		[HideInInspector] public UnityEngine.UI.Image normal_img;
		[HideInInspector] public UnityEngine.UI.Image viewport;
		[HideInInspector] public UnityEngine.UI.Image area_scroll;
		[HideInInspector] public UnityEngine.UI.Image icon_img;
		[HideInInspector] public UnityEngine.UI.Image bg_img;
		[HideInInspector] public UnityEngine.UI.Image PopAreaIcon_imgI;
		[HideInInspector] public UnityEngine.UI.Image server_scrollViewportI;
		[HideInInspector] public UnityEngine.UI.Image PopAreaIcon_imgI1;
		[HideInInspector] public UnityEngine.UI.Text status2_txt;
		[HideInInspector] public UnityEngine.UI.Text status3_txt;
		[HideInInspector] public UnityEngine.UI.Text close_txt;
		[HideInInspector] public UnityEngine.UI.Text title_txt;
		[HideInInspector] public UnityEngine.UI.Text normal_name_txt;
		[HideInInspector] public UnityEngine.UI.Text select_name_txt;
		[HideInInspector] public UnityEngine.UI.Text status1_txt;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject popArea;
		[HideInInspector] public GameObject ViewportContent;

		public ServerListComponent(Transform transform) : base(transform)
		{
			// server_item and area_item are the template cells under each scroll. The loop lists
			// turn them into ServerItem and AreaItem cells.
			server_item = mTransform.Find("PopArea/server_scroll/server_item").GetComponent<HotUpdate.UIExtern.S3Button>();
			mask_img = mTransform.Find("PopArea/mask_img").GetComponent<HotUpdate.UIExtern.S3Button>();
			area_item = mTransform.Find("PopArea/area_scroll/area_item").GetComponent<HotUpdate.UIExtern.S3Button>();
			// server_scroll and area_scroll are fetched as Images. ServerListWindow calls
			// GetComponent on them to reach the loop scroll lists on the same objects.
			server_scroll = mTransform.Find("PopArea/server_scroll").GetComponent<UnityEngine.UI.Image>();
			// These four come from the template area_item. They use the same child names that
			// AreaItem looks up in each cell.
			select_img = mTransform.Find("PopArea/area_scroll/area_item/select_img").GetComponent<UnityEngine.UI.Image>();
			normal_img = mTransform.Find("PopArea/area_scroll/area_item/normal_img").GetComponent<UnityEngine.UI.Image>();
			viewport = mTransform.Find("PopArea/area_scroll/Viewport").GetComponent<UnityEngine.UI.Image>();
			area_scroll = mTransform.Find("PopArea/area_scroll").GetComponent<UnityEngine.UI.Image>();
			icon_img = mTransform.Find("PopArea/icon_img").GetComponent<UnityEngine.UI.Image>();
			bg_img = mTransform.Find("PopArea/bg_img").GetComponent<UnityEngine.UI.Image>();
			// icon_img, PopAreaIcon_imgI and PopAreaIcon_imgI1 all resolve to the same
			// PopArea/icon_img Image.
			PopAreaIcon_imgI = mTransform.Find("PopArea/icon_img").GetComponent<UnityEngine.UI.Image>();
			server_scrollViewportI = mTransform.Find("PopArea/server_scroll/Viewport").GetComponent<UnityEngine.UI.Image>();
			PopAreaIcon_imgI1 = mTransform.Find("PopArea/icon_img").GetComponent<UnityEngine.UI.Image>();
			status2_txt = mTransform.Find("PopArea/status2_txt").GetComponent<UnityEngine.UI.Text>();
			status3_txt = mTransform.Find("PopArea/status3_txt").GetComponent<UnityEngine.UI.Text>();
			close_txt = mTransform.Find("PopArea/close_txt").GetComponent<UnityEngine.UI.Text>();
			title_txt = mTransform.Find("PopArea/title_txt").GetComponent<UnityEngine.UI.Text>();
			normal_name_txt = mTransform.Find("PopArea/area_scroll/area_item/normal_name_txt").GetComponent<UnityEngine.UI.Text>();
			select_name_txt = mTransform.Find("PopArea/area_scroll/area_item/select_name_txt").GetComponent<UnityEngine.UI.Text>();
			status1_txt = mTransform.Find("PopArea/status1_txt").GetComponent<UnityEngine.UI.Text>();
			// content belongs to the area scroll, and ViewportContent to the server scroll.
			content = mTransform.Find("PopArea/area_scroll/Viewport/Content").gameObject;
			popArea = mTransform.Find("PopArea").gameObject;
			ViewportContent = mTransform.Find("PopArea/server_scroll/Viewport/Content").gameObject;
		}
	}
}
