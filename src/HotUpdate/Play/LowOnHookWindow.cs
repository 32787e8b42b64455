/*
 * Runs a full-screen power-saving idle view: a black mask over the game, a clock, a battery
 * readout, an elapsed-time counter, a 3D model, dungeon progress, blessing icons and a reward
 * list. OnInited builds the widget cache and the list. Each OnShow mutes audio, raises
 * UIController's FullScreenCount and calls Refresh, which starts a one-second timer and fills
 * every section. Dragging the lock slider fades the mask and widens the UI camera culling mask,
 * and releasing the mouse snaps the slider to 0 or 1; reaching 1 closes the window. OnHide stops
 * the timer, releases the model, pauses the tweens, restores audio and releases the counter so the
 * view can be shown again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class LowOnHookWindow : UIView
	{
		private readonly int unitAseetId = 600200;

		//遮罩默认为黑色
		private Color maskColor = Color.black;
		//低电量文字颜色
		private Color warnBatteryColor = new Color(0.9176f, 0.3098f, 0.2352f, 1f);

		private LowOnHookComponent component;
		private LoopScrollCellList infoScroll;
		private List<LowOnHookInfo> dataList;
		private UIUnit unit;
		private Slider lockSlider;
		/// <summary>
		/// Counts the seconds shown. OnShow resets it, and each timer tick increments it.
		/// </summary>
		private int curTime;
		private Tweener advanceTween, loopTween;
		/// <summary>
		/// Set once the slider leaves 0 during a drag, and cleared when a release snaps it back. It
		/// gates the single FullScreenCount decrement and the mask fade.
		/// </summary>
		private bool unlock;
		/// <summary>
		/// Children of icon_group, indexed by blessing type.
		/// </summary>
		private GameObject[] goddessBlessItems;
		//是否持续渲染
		private bool stopedRender;

		//[ExportCode Code Begin][prefab path:LowOnHook/LowOnHook.prefab]
		public LowOnHookWindow()
		{
			Disposable = true;
			LoadViewPrefab("LowOnHook/LowOnHook.prefab");
		}

		/// <summary>
		/// Both tweens use SetAutoKill(false) so they survive being paused in OnHide. They are only
		/// killed here, with Kill(false) so they do not jump to completion.
		/// </summary>
		public override bool Destroy()
		{
			if (loopTween != null)
			{
				loopTween.Kill(false);
				loopTween = null;
			}

			if (advanceTween != null)
			{
				advanceTween.Kill(false);
				advanceTween = null;
			}

			return base.Destroy();
		}

		protected override void OnInited()
		{
			base.OnInited();
			component = new LowOnHookComponent(Transform);
			infoScroll = component.info_scroll.GetComponent<LoopScrollCellList>();
			infoScroll.SetItemLogicDelegate(() =>
			{
				LowOnHookItem itemLogic = new LowOnHookItem(this);
				return itemLogic;
			});
			lockSlider = component.lock_slider.GetComponent<Slider>();
			lockSlider.onValueChanged.AddListener(OnSliderValueChanged);
			InitGoddessBless();
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.lock1_txt.text = Lang.Ins.Get("滑动解锁");
			component.lock2_txt.text = Lang.Ins.Get("已解锁");
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			EventModule.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
			EventModule.Ins.WatchEvent(EventId.GoddessBless_Close, OnGoddessBlessClose);
			EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, OnDungeonTask);
			EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, OnDungeonTask);
		}

		protected override void OnUnRegister()
		{
			EventModule.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
			EventModule.Ins.RemoveEvent(EventId.GoddessBless_Close, OnGoddessBlessClose);
			EventModule.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, OnDungeonTask);
			EventModule.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, OnDungeonTask);
			base.OnUnRegister();
		}

		protected override void OnShow()
		{
			base.OnShow();
			ManagedSingleton<LowOnHookData>.Ins.RegisterWatch();
			// stopedRender marks that this window holds an increment of FullScreenCount, so a
			// later decrement happens only while it is set.
			UIController.Ins.FullScreenCount++;
			stopedRender = true;
			curTime = 0;
			unlock = false;
			maskColor = Color.black;
			// Audio is muted while shown. OnHide restores it from SettingData, not from the values
			// held before showing.
			ManagedSingleton<AudioModule>.Ins.MusicOn = false;
			ManagedSingleton<AudioModule>.Ins.SoundOn = false;
			ManagedSingleton<AudioModule>.Ins.VoiceOn = false;
			Refresh();
		}

		protected override void OnHide()
		{
			ManagedSingleton<LowOnHookData>.Ins.UnregisterWatch();
			ManagedSingleton<LowOnHookModule>.Ins.IsOpenLowOnHook();
			UnloadModel();
			loopTween?.Pause();
			advanceTween?.Pause();
			Timer.Clear(OnTimerUpdate);
			ManagedSingleton<AudioModule>.Ins.MusicOn = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.BgMusic) == 1;
			ManagedSingleton<AudioModule>.Ins.SoundOn = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GameSound) == 1;
			ManagedSingleton<AudioModule>.Ins.VoiceOn = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GameVoice) == 1;
			// The slider path may already have released the counter, and this check stops a second
			// decrement.
			if (stopedRender)
			{
				UIController.Ins.FullScreenCount--;
				stopedRender = false;
			}

			base.OnHide();
		}

		private void Refresh()
		{
			// The loop is registered first and then run once immediately, so the clock fills at
			// once. OnHide clears it by the same delegate.
			Timer.Loop(1f, OnTimerUpdate);
			OnTimerUpdate();
			LoadModel();
			OnDungeonTask();
			RefreshGoddessBless();
			dataList = ManagedSingleton<LowOnHookData>.Ins.GetAllLowOnHookInfo();
			infoScroll.SetDataList(dataList);
			// SetValueWithoutNotify skips the listener, so the handler is called by hand with 0.
			// That gives the locked icons, full alpha and the base culling mask.
			lockSlider.SetValueWithoutNotify(0f);
			OnSliderValueChanged(lockSlider.value);
		}

		private void OnTimerUpdate()
		{
			SetBatteryLevel();
			// ServerTime is read as Unix milliseconds and converted to the local zone. H:mm gives
			// a 24-hour clock with no leading zero on the hour.
			var utcDateTime = DateTimeOffset.FromUnixTimeMilliseconds(ServerTime.Ins.Time);
			// utc转本地时间
			var loacalDateTime = TimeZoneInfo.ConvertTime(utcDateTime, TimeZoneInfo.Local);
			component.time_txt.text = string.Format("{0:H:mm}", loacalDateTime);
			component.date_txt.text = string.Format("{0:yyyy/M/d}", loacalDateTime);
			// Incrementing before formatting makes the first tick read 00:00:01. For example,
			// curTime 3725 shows 01:02:05, and hh is only the hours component, so the display
			// wraps after a day.
			curTime++;
			TimeSpan time = TimeSpan.FromSeconds(curTime);
			component.total_time_txt.text = time.ToString(@"hh\:mm\:ss");
		}

		private void LoadModel()
		{
			// UnloadModel nulls unit on hide, so each show normally takes a fresh unit from the
			// pool and positions it. The else branch only reloads the model.
			if (unit == null)
			{
				unit = UnitFactory.Ins.Take<UIUnit>(1000);
				unit.SetParent(component.model_parent.transform);
				unit.LoadUnitMode(unitAseetId, null);
				unit.doShow = true;
				unit.Body.SetPostion(new Vector3(40, -140, 0));
				unit.Body.SetActive(true);
			}
			else
			{
				unit.LoadUnitMode(unitAseetId, null);
			}
		}

		private void UnloadModel()
		{
			if (unit != null)
			{
				unit.Release();
				UnitFactory.Ins.Recover(unit);
				unit = null;
			}
		}

		private void SetBatteryLevel()
		{
			// The level arrives through a callback, which may run after this tick returns.
			PlatformAPI.GetBatteryLevel(OnBatteryLevelChanged);
		}

		private void OnBatteryLevelChanged(float batteryLevel)
		{
			// The level is printed as it comes, followed by %, and 10 or below counts as low; for
			// example, 8 shows "8%" in the warning colour with the low-battery icon. Zero or
			// negative readings show 0% the same way.
			if (batteryLevel > 0f)
			{
				component.battery_txt.text = $"{batteryLevel}%";
				if (batteryLevel <= 10)
				{
					component.battery_txt.color = warnBatteryColor;
					GameObjectUtil.SetActive(component.low_battery_img, true);
					GameObjectUtil.SetActive(component.battery_img, false);
				}
				else
				{
					component.battery_txt.color = Color.white;
					GameObjectUtil.SetActive(component.low_battery_img, false);
					GameObjectUtil.SetActive(component.battery_img, true);
				}
			}
			else
			{
				component.battery_txt.text = $"0%";
				component.battery_txt.color = warnBatteryColor;
				GameObjectUtil.SetActive(component.low_battery_img, true);
				GameObjectUtil.SetActive(component.battery_img, false);
			}
		}

		private void InitGoddessBless()
		{
			// Child order defines the index used by type in RefreshGoddessBless and
			// OnGoddessBlessClose, so child i must belong to type i.
			var childCount = component.icon_group.transform.childCount;
			goddessBlessItems = new GameObject[childCount];
			for (var i = 0; i < childCount; i++)
			{
				goddessBlessItems[i] = component.icon_group.transform.GetChild(i).gameObject;
			}
		}

		private void RefreshGoddessBless()
		{
			//女神特惠
			if (GlobalModule.SelfData.NvShenPrivilege)
			{
				foreach (var item in goddessBlessItems)
				{
					GameObjectUtil.SetActive(item, true);
				}
			}
			else if (SystemOpener.Ins.IsOpened(96, false))
			{
				var allInfo = ManagedSingleton<GoddessBlessData>.Ins.GetAllInfo();
				foreach (var info in allInfo.Values)
				{
					GameObjectUtil.SetActive(goddessBlessItems[info.Type], info.Opened);
				}
			}
			else
			{
				foreach (var item in goddessBlessItems)
				{
					GameObjectUtil.SetActive(item, false);
				}
			}
		}

		private void OnSliderValueChanged(float value)
		{
			// lock1 shows only at 0, while lock2_txt needs 0.5, so between 0 and 0.5 neither text
			// is visible.
			GameObjectUtil.SetActive(component.lock1_img, lockSlider.value <= 0);
			GameObjectUtil.SetActive(component.lock2_img, lockSlider.value > 0);
			GameObjectUtil.SetActive(component.lock1_txt, lockSlider.value <= 0);
			GameObjectUtil.SetActive(component.lock2_txt, lockSlider.value >= 0.5f);
			// The first move off 0 in a drag releases FullScreenCount and widens the culling mask.
			// unlock keeps this to once per drag.
			if (lockSlider.value != 0 && !unlock)
			{
				unlock = true;
				UIController.Ins.FullScreenCount--;
				stopedRender = false;
				SetMask(true);
			}

			if (value == 0)
			{
				SetMask(false);
			}

			if (unlock)
			{
				// Alpha is 1.3 minus the value, so 0.8 gives 0.5 and 1 gives 0.3.
				maskColor.a = 1.3f - lockSlider.value;
			}
			else
			{
				maskColor.a = 1f;
			}

			component.mask_img.color = maskColor;
		}

		private void SetMask(bool isSlide)
		{
			// This base mask is kept when not sliding. Sliding ORs in bits for each UI group not
			// hidden, or uses 0 when all UI is hidden.
			var cullMask = 1073742848;
			if (isSlide)
			{
				if (UIController.Ins.IsHideAllUI)
				{
					cullMask = 0;
				}
				else
				{
					if (!UIController.Ins.IsHideCommonUI)
					{
						cullMask |= 4128;
					}

					if (!UIController.Ins.IsHideSceneUI)
					{
						cullMask |= 512;
					}

					if (!UIController.Ins.IsHideMainUI)
					{
						cullMask |= 256;
					}
				}
			}

			UIController.Ins.UiCamera.cullingMask = cullMask;
		}

		private void OnUpdate()
		{
			// Fires on any left-button release. Assigning value raises onValueChanged when it
			// changes, so snapping to 0 resets the culling mask through the handler.
			if (Input.GetMouseButtonUp(0))
			{
				if (lockSlider.value < 0.5f)
				{
					lockSlider.value = 0f;
					// Re-locking takes the FullScreenCount increment back if the slider had
					// released it.
					if (unlock)
					{
						unlock = false;
						if (!stopedRender)
						{
							UIController.Ins.FullScreenCount++;
							stopedRender = true;
						}
					}
				}
				else
				{
					lockSlider.value = 1;
				}

				GameObjectUtil.SetActive(component.lock1_img, lockSlider.value != 1);
				// Here lock2 needs exactly 1, unlike the handler's test of above 0.
				GameObjectUtil.SetActive(component.lock2_img, lockSlider.value == 1);
				GameObjectUtil.SetActive(component.lock1_txt, lockSlider.value <= 0);
				GameObjectUtil.SetActive(component.lock2_txt, lockSlider.value >= 0.5f);
				if (lockSlider.value == 1)
				{
					Close();
				}
			}
		}

		private void OnGoddessBlessClose(object data)
		{
			// The payload is the blessing type, used as the index into goddessBlessItems.
			GameObjectUtil.SetActive(goddessBlessItems[(int)data], false);
		}

		private void OnDungeonTask()
		{
			// Only one progress tween runs at a time and the other is paused. Each is created
			// once, then resumed on later calls.
			if (SceneModule.Ins.MapType == MapType.MAIN_DUNGEON)
			{
				if (ManagedSingleton<DungeonData>.Ins.MainDungeon.IsMaxLayerAndTask)
				{
					GameObjectUtil.SetActive(component.schedule1_img, false);
					GameObjectUtil.SetActive(component.schedule2_img, true);
					component.bar_txt.text = Lang.Ins.Get("持续突破关卡中");
					loopTween?.Pause();
					if (advanceTween != null) advanceTween.Play();
					else
					{
						// The target is taken from the current world X on first creation, and the
						// tween yoyos 0.1 units over 0.3 s without end.
						advanceTween = component.schedule2_img.transform.DOMoveX(component.schedule2_img.transform.position.x - 0.1f, 0.3f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false);
					}
				}
				else
				{
					GameObjectUtil.SetActive(component.schedule1_img, true);
					GameObjectUtil.SetActive(component.schedule2_img, false);
					component.bar_txt.text = Lang.Ins.Get("反复进行关卡中");
					advanceTween?.Pause();
					if (loopTween != null) loopTween.Play();
					else
					{
						// One full turn per second, repeating without end.
						loopTween = component.schedule1_img.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast)
							.SetLoops(-1).SetAutoKill(false);
					}
				}

				// Shows Layer-Wave, so layer 12 wave 3 reads "12-3".
				component.desc_txt.text =
					$"{ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave}";
			}
			else
			{
				GameObjectUtil.SetActive(component.bar_group, false);
			}
		}
		//[ExportCode Code End]
	}
}
