/*
 * Runs a popup that lets the player pick how many of one stacked item to select. SwitchView
 * receives a HuiLuItemData, shows its art and stock, and seeds the count text. The add, minus, max
 * and min buttons edit that text within zero and the stack size. Confirm parses the text back into
 * itemData.count and raises events so the list cell redraws. Until confirm, the count exists only
 * in countTxt, so cancelling leaves the data unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play {
	public class HuiLuChooseItemWindow : DoWindow {
		private HuiLuChooseItemComponent component;
		private HuiLuItemData itemData;
		public HuiLuChooseItemWindow() {
			LoadViewPrefab( "HuiLu/HuiLuChooseItem.prefab" );
		}

		public override void OnInitArea( Dictionary< AreaType, RectTransform > areas ) {
			areas.Add( AreaType.MainArea , RectTransform );
		}

		protected override void OnInited() {
			base.OnInited();
			component = new HuiLuChooseItemComponent(Transform);
			component.confirmBtn.OnClickEvent = OnBtnConfirm;
			component.cancel_Btn.OnClickEvent = OnBtnCancel;
			component.minusBtn.OnClickEvent = OnBtnMinus;
			component.addBtn.OnClickEvent = OnBtnAdd;
			component.maxBtn.OnClickEvent = OnBtnMax;
			component.minBtn.OnClickEvent = OnBtnMin;
			component.info.OnClickDownEvent = () => {
				if (itemData != null) {
					TipsUtils.OpenCommonItemPop(itemData.data.itemId, null);
				}
			};
		}

		public override void SwitchView( int systemId , object data = null ) {
			base.SwitchView(systemId, data);
			itemData = data as HuiLuItemData;
			// The cast is not null-checked, so data must be a HuiLuItemData; HuiLuItem opens this
			// window with its own non-null item.
			LoadTex2d(UIAssetDefine.AtLoadItem + itemData.data.itemBaseDB.icon, component.icon.GetComponent<Image>(), null, false);
			LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.data.itemBaseDB.quality), component.info.transform.GetComponent<Image>(), null, false);
			
			component.num.text = itemData.data.count.ToString();
			// A stored count of 0 is shown as 1, so opening an unselected stack of 5 starts the
			// picker at 1.
			component.countTxt.text = Mathf.Max(1, itemData.count).ToString();
		}

		protected override void DoClose() {
			base.DoClose();
		}

		protected override void OnFixedLanguage() {
			base.OnFixedLanguage();
			component.titleTxt.text = Lang.Ins.Get("回炉");
			component.ConfirmBtnTextT.text = Lang.Ins.Get("确定");
			component.text.text = Lang.Ins.Get("取消");
			component.maxTxt.text = Lang.Ins.Get("最大");
			component.minTxt.text = Lang.Ins.Get("最小");
		}

		private void OnBtnConfirm() {
			// If the text does not parse, neither the data nor any event changes, but the popup
			// still closes.
			if (int.TryParse(component.countTxt.text, out int count)) {
				itemData.count = count;
				// Refresh carries the edited item so only the cell bound to it redraws; Choose
				// carries no payload.
				EventModule.Ins.TriggerEvent(EventId.Panacea_Item_Refresh, null, itemData, false);
				EventModule.Ins.TriggerEvent(EventId.Panacea_Item_Choose, null, null, false);
			}
			Close();
		}

		private void OnBtnCancel() {
			Close();
		}

		private void OnBtnMinus() {
			if (int.TryParse(component.countTxt.text, out int count)) {
				if (count - 1 >= 0) {
					count--;
					component.countTxt.text = count.ToString();
				}
			}
		}

		private void OnBtnAdd() {
			if (int.TryParse(component.countTxt.text, out int count)) {
				// The stack size is the upper limit: with data.count 3, pressing add stops at 3.
				if (count + 1 <= itemData.data.count) {
					count++;
					component.countTxt.text = count.ToString();
				}
			}
		}

		private void OnBtnMax() {
			if (itemData != null) {
				component.countTxt.text = itemData.data.count.ToString();
			}
		}

		private void OnBtnMin() {
			if (itemData != null) {
				component.countTxt.text = "0";
			}
		}
	}
}
