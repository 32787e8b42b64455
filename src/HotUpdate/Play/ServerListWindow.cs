/*
 * Server selection popup with a list of areas and a list of the servers in the chosen area.
 * OnInited sets both loop lists to create AreaItem and ServerItem cells that hold this window.
 * OnShow fills the areas from ServerData.ServerAreaInfos, selects index 0 and shows that area's
 * servers, and OnHide clears both lists. The window closes on a mask click, or when
 * LoginEvent.Succeed fires while it is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class ServerListWindow : DoWindow
	{
		///////////////////////////////////////////////////Window!Start///////////////////////////////////////////////////
		private ServerListComponent component;

		public ServerListWindow()
		{
			LoadViewPrefab("EnterGame/ServerList.prefab");
		}

		public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
		{
			areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
		}
		///////////////////////////////////////////////////Window!End/////////////////////////////////////////////////////
		private NormalLoopScrollCellList area_scroll_component;
		private LoopScrollCellList server_scroll_component;
		/// <summary>
		/// ServerItem reads this value and uses its role-summary layout only when it equals -1.
		/// </summary>
		public int selectAreaId;
		protected override void OnInited()
		{
			base.OnInited();
			component = new ServerListComponent(Transform);
			CrossClose = false;
			BindBtn();

			area_scroll_component = component.area_scroll.GetComponent<NormalLoopScrollCellList>();
			// Each factory call creates a new cell logic object holding this window, so cells can
			// read selectAreaId and load textures through it.
			area_scroll_component.SetItemLogicDelegate(() => { return new AreaItem(this); });
			area_scroll_component.SetItemClickCallback(OnAreaItemClickEvent);

			server_scroll_component = component.server_scroll.GetComponent<LoopScrollCellList>();
			server_scroll_component.SetItemLogicDelegate(() => { return new ServerItem(this); });
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.title_txt.text = Singleton<Lang>.Ins.Get("选择服务器");
			component.status1_txt.text = Singleton<Lang>.Ins.Get("火爆");
			component.status2_txt.text = Singleton<Lang>.Ins.Get("流畅");
			component.status3_txt.text = Singleton<Lang>.Ins.Get("维护");
			component.close_txt.text = Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			Singleton<EventModule>.Ins.WatchEvent(LoginEvent.Succeed, Close);
		}
		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			Singleton<EventModule>.Ins.RemoveEvent(LoginEvent.Succeed, Close);
		}

		protected override void OnShow()
		{
			base.OnShow();
			area_scroll_component.LocateTop();
			area_scroll_component.SetDataList(ServerData.ServerAreaInfos);
			area_scroll_component.SetSelectedId(0);
			// ServerAreaInfos must have at least one entry here. Selected index 0 and this first
			// entry refer to the same area.
			var first = ServerData.ServerAreaInfos[0];
			selectAreaId = first.id;
			server_scroll_component.LocateTop();
			server_scroll_component.SetDataList(first.serverInfos);
		}
		protected override void OnHide()
		{
			base.OnHide();
			// Because both lists are cleared on hide, every OnShow rebuilds them and resets the
			// selection to the first area.
			area_scroll_component.Clear();
			server_scroll_component.Clear();
		}

		private void OnAreaItemClickEvent(LoopScrollCellItem item)
		{
			ServerAreaInfo area = item.Data as ServerAreaInfo;
			selectAreaId = area.id;
			// Scrolls back to the top before loading the clicked area's servers, the same as
			// OnShow does.
			server_scroll_component.LocateTop();
			server_scroll_component.SetDataList(area.serverInfos);
		}
		private void BindBtn()
		{
			component.mask_img.OnClickEvent = OnBtnMaskImg;
		}
		private void OnBtnMaskImg()
		{
			Close();
		}
	}
}
