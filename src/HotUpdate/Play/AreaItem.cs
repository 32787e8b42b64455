/*
 * Drives one cell of the server-area list. The list calls Initialize once so the cell can find its
 * children, then calls SetData for each ServerAreaInfo it shows, and calls OnSelectedChanged when
 * the selection moves. Both name texts get the same area name. RefreshSelected shows the normal
 * text when IsSelected is false, and the selected text plus its highlight image when it is true.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class AreaItem : LoopScrollCellItemDelegate
	{
		private ServerListWindow window;
		private GameObject select_img;
		private Text normal_name_txt;
		private Text select_name_txt;
		private ServerAreaInfo info;

		public AreaItem(ServerListWindow window)
		{
			this.window = window;
		}

		public override void Initialize(LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			FindComponent(transform);
		}

		public override void SetData(object data)
		{
			base.SetData(data);
			info = data as ServerAreaInfo;
			select_name_txt.text = info.name;
			normal_name_txt.text = info.name;
			RefreshSelected();
		}

		public override void OnSelectedChanged()
		{
			base.OnSelectedChanged();
			RefreshSelected();
		}

		/// <summary>
		/// Children are found by their names, so renaming select_img, normal_name_txt or
		/// select_name_txt in the prefab breaks Initialize.
		/// </summary>
		private void FindComponent(Transform transform)
		{
			select_img = transform.Find("select_img").gameObject;
			normal_name_txt = transform.Find("normal_name_txt").GetComponent<Text>();
			select_name_txt = transform.Find("select_name_txt").GetComponent<Text>();
		}

		private void RefreshSelected()
		{
			GameObjectUtil.SetActive(normal_name_txt, !IsSelected);
			GameObjectUtil.SetActive(select_name_txt, IsSelected);
			GameObjectUtil.SetActive(select_img, IsSelected);
		}
	}
}
