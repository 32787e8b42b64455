/*
 * Drives each cell of the HuiLu loop-scroll list and defines HuiLuItemData, which pairs an item
 * with its chosen count and is shared by the cells and the count popup. Clicking a cell toggles a
 * single item between 0 and 1 chosen, or opens HuiLuChooseItemWindow for a stack larger than one.
 * The popup writes the count back to the same object and raises Panacea_Item_Refresh, which each
 * registered cell filters by reference so that only the matching cell redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play {
	public class HuiLuItem : LoopScrollCellItemDelegate {
		private HuiLuItemComponent component;
		private BaseView win;
		private HuiLuItemData itemData;
		public HuiLuItem(BaseView win) {
			this.win = win;
		}

		public override void Initialize(LoopScrollCellItem item,Transform trans) {
			base.Initialize(item, trans);
			component = new HuiLuItemComponent(trans);
			component.info.OnClickEvent = () => {
				if (itemData != null) {
					if (itemData.data.count > 1) {
						WindowManager.Ins.Open<HuiLuChooseItemWindow>(UIRootType.PopUI, itemData, null, null);
					}
					else {
						// Toggle for a one-item stack: a count of 0 becomes 1, and any positive
						// count becomes 0.
						itemData.count = itemData.count > 0 ? 0 : 1;
						Refresh();
						EventModule.Ins.TriggerEvent(EventId.Panacea_Item_Choose, null, null, false);
					}
				}
			};
		}

		public override void SetData(object data) {
			itemData = data as HuiLuItemData;
			win.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.data.itemBaseDB.icon, component.icon.GetComponent<Image>(), null, false);
			win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.data.itemBaseDB.quality), component.info.transform.GetComponent<Image>(), null, false);
			component.num.text = itemData.data.count.ToString();
			Refresh();
		}

		public override void OnRegister() {
			base.OnRegister();
			EventModule.Ins.WatchEvent(EventId.Panacea_Item_Refresh, OnItemRefresh, -1);
		}

		public override void OnUnRegister() {
			base.OnUnRegister();
			EventModule.Ins.RemoveEvent(EventId.Panacea_Item_Refresh, OnItemRefresh);
		}

		private void OnItemRefresh(object data) {
			// The comparison is by reference, so only the cell currently bound to that exact
			// object redraws.
			if (data is HuiLuItemData && (data as HuiLuItemData)==itemData) {
				Refresh();
			}
		}

		private void Refresh() {
			bool isselect = itemData.count > 0;
			GameObjectUtil.SetActive(component.select.gameObject, isselect);
			GameObjectUtil.SetActive(component.num.gameObject, !isselect);
			component.selectTxt.text = itemData.count.ToString();
		}
	}

	public class HuiLuItemData {
		public ItemEntity data;
		public int count;
	}
}
