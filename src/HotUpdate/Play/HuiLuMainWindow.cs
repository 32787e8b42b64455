/*
 * Hosts the full-screen HuiLu window with a two-tab bar whose children carry a system id as data,
 * and opens or closes a sub-view under the component's root as tabs change. OnInited builds the
 * component and wires the toggle group before the other methods use it. SwitchView turns the first
 * tab on, and the group's onChildSwitch callback routes tab changes to OnChildSwitch. curSystemId
 * records the tab last turned on, so a repeated on-event for that tab is ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play {
	public class HuiLuMainWindow : DoWindow {
		private HuiLuMainComponent component;
		private SliderToggleGroupEX labelToggleGroup;
		private int curSystemId = -1;
		public HuiLuMainWindow() {
			LoadViewPrefab( "HuiLu/HuiLuMain.prefab" );
		}


		public override void OnInitArea( Dictionary< AreaType, RectTransform > areas ) {
			areas.Add( AreaType.MainArea , RectTransform );
		}

		public override void SwitchView(int systemId , object data = null) {
			base.SwitchView(systemId , data);
			labelToggleGroup.childs[0].isOn = true;
		}

		protected override void OnInited() {
			base.OnInited();
			component = new HuiLuMainComponent(Transform);
			IsFullScreen = true;
			component.quiBtn.OnClickEvent = Close;
			InitToggle();
		}

		protected override void DoClose() {
			ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
			// Resetting to -1 makes the first tab turning on at the next open count as a change
			// rather than a repeat.
			curSystemId = -1;
			base.DoClose();
		}

		protected override void OnFixedLanguage() {
			base.OnFixedLanguage();
			labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("回炉");
			labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("藏宝阁");
		}

		protected override void OnRegisterHD() {
			base.OnRegisterHD();
			for (int i = 0; i < labelToggleGroup.childs.Count; i++) {
				GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("HD").gameObject, false);
			}
		}

		protected override void OnUnRegisterHD() {
			base.OnUnRegisterHD();
		}

		private void InitToggle() {
			labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
			labelToggleGroup.onChildSwitch = OnChildSwitch;
			labelToggleGroup.childs[0].data = 154;
			// Tab data drives routing in OnChildSwitch: 154 selects HuiLuView, and -1, like any
			// other non-null value, selects HuiLuShopView.
			labelToggleGroup.childs[1].data = -1;
		}

		private void OnChildSwitch(int index , bool isOn , object d) {
			if (d == null) {
				return;
			}
			int systemId = (int)d;
			// Off events pass this check, so turning off the current tab still closes its view.
			if (systemId == curSystemId && isOn) {
				return;
			}
			if (isOn) {
				curSystemId = systemId;
			}

			if (systemId == 154) {
				OnHuiLuView(isOn);
			}
			else {
				OnOpenStoneView(isOn);
			}
		}

		public void OnHuiLuView(bool isOn) {
			if (isOn) {
				ViewManager.Ins.Open<HuiLuView>(RootType , component.root.transform, null, true, null, null);
			}
			else {
				ViewManager.Ins.Close<HuiLuView>();
			}
		}

		public void OnOpenStoneView(bool isOn) {
			if (isOn) {
				ViewManager.Ins.Open<HuiLuShopView>(RootType , component.root.transform, null, true, null, null);
			}
			else {
				ViewManager.Ins.Close<HuiLuShopView>();
			}
		}
	}
}
