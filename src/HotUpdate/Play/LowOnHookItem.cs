/*
 * Binds one row of the idle-screen reward list to a LowOnHookInfo, showing its localized name,
 * count and optional icon. While the cell is registered, it listens for LowOnHook_UpdateInfo to
 * keep the count current.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class LowOnHookItem : LoopScrollCellItemDelegate
	{
		private Image icon_img;
		private Text name_txt;
		private Text num_txt;
		private readonly LowOnHookWindow win;
		private LowOnHookInfo info;

		public LowOnHookItem(LowOnHookWindow win)
		{
			this.win = win;
		}

		public override void Initialize(LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			icon_img = transform.Find("icon_img").GetComponent<Image>();
			name_txt = transform.Find("name_txt").GetComponent<Text>();
			num_txt = transform.Find("num_txt").GetComponent<Text>();
		}

		public override void OnRegister()
		{
			base.OnRegister();
			EventModule.Ins.WatchEvent(EventId.LowOnHook_UpdateInfo, OnUpdataInfo);
		}

		public override void OnUnRegister()
		{
			base.OnUnRegister();
			EventModule.Ins.RemoveEvent(EventId.LowOnHook_UpdateInfo, OnUpdataInfo);
		}

		public override void SetData(object data)
		{
			base.SetData(data);
			// The reference is kept so that later update events reread count from this same object
			// instead of from the event payload.
			info = data as LowOnHookInfo;
			name_txt.text = Lang.Ins.DBGet(info.db.des);
			num_txt.text = info.count.ToNumberStr();
			// An empty iconRes hides the icon. A non-empty one is loaded through the owning window
			// under the AtLoadLowOnHook prefix.
			GameObjectUtil.SetActive(icon_img.gameObject, string.IsNullOrEmpty(info.db.iconRes) == false);
			if (string.IsNullOrEmpty(info.db.iconRes) == false)
			{
				win?.LoadTex2d(UIAssetDefine.AtLoadLowOnHook + info.db.iconRes, icon_img);
			}
		}

		private void OnUpdataInfo(object data)
		{
			// The payload is unboxed as an int type id, and only the matching row refreshes. For
			// example, payload 3 updates only the cell whose info.type is 3.
			if ((int)data == info.type)
			{
				num_txt.text = info.count.ToNumberStr();
			}
		}
	}
}
