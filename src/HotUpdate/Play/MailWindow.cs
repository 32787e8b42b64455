/*
 * Declares the mail window's shared state and lifecycle. The constructor marks the window full
 * screen and loads its prefab, and OnInited builds the component and list helpers. OnRegister and
 * OnUnRegister add and remove the three mail event handlers that drive the tab and bottom-bar
 * logic.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play{
	//Window name:Mail
	public partial class MailWindow : DoWindow {
		private MailComponent component;
		private SliderToggleGroupEX labelToggleGroup;
		private LoopScrollCellList mailItemGrp;
		private LoopScrollCellList noticeGrp;

		/// <summary>
		/// The distance the bottom bar slides up, and the height taken from the mail list while the
		/// bar shows.
		/// </summary>
		private const float POP_HEIGHT = 70;
		/// <summary>
		/// showed and cleared are always set together by OnShow and the show and hide methods. They
		/// let repeated calls skip the slide.
		/// </summary>
		private bool showed = false;
		private bool cleared = false;
		private Tweener showTweener;
		private Tweener hideTweener;

		public MailWindow() {
			IsFullScreen = true;
			LoadViewPrefab("Mail/Mail.prefab");
		}

		protected override void OnInited(){
			base.OnInited();
			IsFullScreen = true;
			component = new MailComponent(Transform);
			InitCom();
		}
		protected override void OnRegister(){
			InitBtnEvents();
			Singleton<EventModule>.Ins.WatchEvent(EventId.Mail_Recever_Award, OnMailRecver);
			Singleton<EventModule>.Ins.WatchEvent(EventId.Mail_New_Accept, OnNewMail);
			Singleton<EventModule>.Ins.WatchEvent(EventId.Mail_Delete_Item, OnDeleteMail);
			// Reset so that OnChildSwitch does not treat the next selected tab as a repeat.
			curSubId = -1;
			base.OnRegister();
		}
		protected override void OnUnRegister(){
			labelToggleGroup.SetAllTogglesOff(true);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Mail_Recever_Award, OnMailRecver);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Mail_New_Accept, OnNewMail);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Mail_Delete_Item, OnDeleteMail);
			base.OnUnRegister();
		}

		public override void OnInitArea(System.Collections.Generic.Dictionary<AreaType, UnityEngine.RectTransform> areas){
			areas.Add(AreaType.MainArea, RectTransform);
		}
	}
}
