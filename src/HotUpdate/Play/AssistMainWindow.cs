
/*
 * Popup window for one assist event. SwitchView or SelectTab picks an event by TimeId, and Refresh
 * reloads it from AssistData and closes the window if it is gone. It then draws the gift cards,
 * the background texts, the bottom tabs and a countdown updated every second. Cards are cloned
 * from a template and placed at positions taken from the pos container's children. When a claim or
 * purchase leaves six or more tiers unclaimed, the cards animate, and one second later the front
 * card moves to the seventh slot or is destroyed.
 */
using AOT;

using DG.Tweening;


using HotUpdate.Event;

using HotUpdate.UI;

using HotUpdate.UIExtern;

using Proto;

using System;


using System.Collections.Generic;

using UnityEngine;

namespace HotUpdate.Play
{
	public class AssistMainWindow : DoWindow
	{
		private AssistMainComponent component;
		private NormalLoopScrollCellList scrollView;
		public AssistGiftData assist;
		/// <summary>
		/// Template card found under mainArea in InitPos; clones are parented to content.
		/// </summary>
		private GameObject GitfPrefab;

		public AssistMainWindow()
		{
			LoadViewPrefab("Assist/AssistMain.prefab");
		}

		public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
		{
			areas.Add(AreaType.PopArea, component.mainArea.transform.GetComponent<RectTransform>());
		}

		protected override void OnInited()
		{
			base.OnInited();
			component = new AssistMainComponent(Transform);
			scrollView = component.tabs.GetComponent<NormalLoopScrollCellList>();
			scrollView.SetItemLogicDelegate(() =>
			{
				return new AssistTabItem(this);
			});
			InitPos();
		}

		public override void SwitchView(int systemId, object data = null)
		{
			base.SwitchView(systemId, data);

			if (data != null)
			{
				// The view data is the event's TimeId.
				assist = ManagedSingleton<AssistData>.Ins.GetActiveData((int)data);
				Refresh();
			}
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			Singleton<EventModule>.Ins.WatchEvent(EventId.Assist_GetPrize, GetPrizeOK);
			Singleton<EventModule>.Ins.WatchEvent(EventId.Assist_BuyOk, GetPrizeOK);
			Singleton<EventModule>.Ins.WatchEvent(EventId.Assist_GetDataOk, Refresh);
			InitEvent();
		}

		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Assist_GetPrize, GetPrizeOK);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Assist_BuyOk, GetPrizeOK);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Assist_GetDataOk, Refresh);
			RemoveEvent();
		}

		protected override void OnRegisterHD()
		{
			base.OnRegisterHD();
		}

		protected override void OnUnRegisterHD()
		{
			base.OnUnRegisterHD();
		}

		protected override void OnShow()
		{
			base.OnShow();
		}

		public void Refresh()
		{
			// Re-fetched by TimeId because a full data fetch replaces every event object; an
			// assist that is already null stays null, and the window closes.
			assist = assist == null ? null : ManagedSingleton<AssistData>.Ins.GetActiveData(assist.TimeId);
			if (assist == null)
			{
				Close();
				return;
			}
			Draw();
			DrawBG();
			DrawTab();
			OnShowInfo();
		}

		protected override void OnHide()
		{
			base.OnHide();
			// Cancels a pending AddNewOne so it cannot run after the window hides.
			Timer.Clear(AddNewOne);
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
		}

		private void InitEvent()
		{
			component.mask.OnClickUpEvent = Close;
		}

		/// <summary>
		/// Slot positions taken from the pos container's children in order; Draw uses up to seven
		/// and AddNewOne uses index 6.
		/// </summary>
		List<Transform> Pos = new List<Transform>();

		/// <summary>
		/// Cards created so far, in slot order, reused across Draw calls instead of
		/// re-instantiated.
		/// </summary>
		List<AssistGiftItem> GiftList = new List<AssistGiftItem>();

		private void InitPos()
		{
			Pos.Clear();
			var count = component.pos.transform.childCount;
			for (int i = 0; i < count; i++)
			{
				var tran = component.pos.transform.GetChild(i);
				Pos.Add(tran);
			}
			GitfPrefab = component.mainArea.transform.Find("AssistGiftItem").gameObject;
		}

		private void RemoveEvent()
		{
			Timer.Clear(StartTime);
		}

		protected override void Close()
		{
			base.Close();
		}

		private void OnUpdatePaneData()
		{
			Timer.Clear(StartTime);
			OnShowInfo();
		}

		private void OnShowInfo()
		{
			// Shows the countdown at once, then repeats it every second.
			StartTime();
			Timer.Loop(1F, StartTime);
		}

		public void Draw()
		{
			var list = assist.GetShowGift();

			// Hides every card first so cards beyond the new count stay hidden.
			for (int i = 0; i < GiftList.Count; i++)
			{
				GameObjectUtil.SetActive(GiftList[i].component.mTransform.gameObject, false);
			}
			// Seven slots when more than six tiers are returned, otherwise six.
			var count = list.Count > 6 ? 7 : 6;
			for (int i = 0; i < count; i++)
			{
				if (GiftList.Count <= i)
				{
					var gift = GameObject.Instantiate(GitfPrefab, component.content.transform);
					AssistGiftItem assitItem = new AssistGiftItem(this);
					assitItem.Initialize(gift.transform);
					gift.name = "AssistGiftItem" + (i + 1).ToString();
					GiftList.Add(assitItem);
				}
				GameObjectUtil.SetActive(GiftList[i].component.mTransform.gameObject, true);
				GiftList[i].component.mTransform.localPosition = Pos[i].localPosition;
				GiftList[i].SetData(list[i]);
				GiftList[i].SetIdx(i);
				// Unregisters and registers again so the card rebinds to its new data.
				GiftList[i].OnUnRegister();
				GiftList[i].OnRegister();
			}
		}

		public void GetPrizeOK(object data)
		{
			// Events carry the TimeId, and replies for other events are ignored.
			if ((int)data != assist.TimeId)
			{
				return;
			}
			foreach (var item in GiftList)
			{
				item.Refresh();
			}
			// The cards shift only while six or more tiers remain unclaimed.
			if (assist.IsEnough())
			{
				DrawAnima();
			}
		}

		public void DrawAnima()
		{
			foreach (var item in GiftList)
			{
				item.Anima();
			}
			Timer.Clear(AddNewOne);
			Timer.Once(1F, AddNewOne);
		}

		public void AddNewOne()
		{
			// The front card leaves the list. With more than six tiers unclaimed, GetShowGift
			// returns every unclaimed tier, so list[6] exists and the card is reused in the
			// seventh slot; otherwise it is destroyed.
			var giftOne = GiftList[0];
			GiftList.RemoveAt(0);
			if (!assist.IsCanCreat())
			{
				GameObject.Destroy(giftOne.GameObject);
				return;
			}
			var list = assist.GetShowGift();
			giftOne.component.mTransform.localPosition = Pos[6].localPosition;
			giftOne.SetData(list[6]);
			giftOne.SetIdx(6);
			GiftList.Add(giftOne);
			giftOne.OnUnRegister();
			giftOne.OnRegister();
		}

		public Vector3 GetGiftPos(int i)
		{
			if (i == -1)
			{
				return new Vector3(-449, 196.8F, 0);
			}
			return Pos[i].localPosition;
		}

		public void DrawBG()
		{
			// Reads client params 1 and 2 as texture names and 5 to 7 as titles, so the first tier
			// needs at least eight params.
			var list = assist.GetClientParme();
			component.title_Txt.text = list[5];
			component.title2_Txt.text = list[6];
			component.title3_Txt.text = list[7];
			LoadTex2d(UIAssetDefine.AtLoadAssist + list[1], component.bg);
			LoadTex2d(UIAssetDefine.AtLoadAssist + list[2], component.trans);
		}

		public void DrawTab()
		{
			List<JumpInfo> list = ManagedSingleton<EntranceData>.Ins.GetBottomData(133);
			scrollView.SetDataList<JumpInfo>(list);
		}

		private void StartTime()
		{
			if (assist.EndTime >= Singleton<ServerTime>.Ins.Time)
			{
				// The difference is divided by 1000 before formatting, so 90000 remaining becomes
				// 90. Once the end time passes, the window closes.
				component.time_Txt.text = TimeUtil.TransTimeSecondIntToStringHasDay((assist.EndTime - Singleton<ServerTime>.Ins.Time) / 1000);
			}
			else
			{
				Close();
			}
		}

		public void SelectTab(int id)
		{
			assist = ManagedSingleton<AssistData>.Ins.GetActiveData(id);
			Refresh();
		}
	}
}
