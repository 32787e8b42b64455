/*
 * Holds the client state of a charge-based reward activity: the entries keyed by id, the total
 * charged amount, and the state that limits how often the popup opens. The responser fills the map
 * through AddInfo, sets TotalRmb, overlays buy records, then calls RegisterHD and RegisterEvent,
 * which build one red-dot node per entry and subscribe to pay and system-open events. Setting
 * TotalRmb stamps a buy time on type-1 entries whose Rmb threshold is reached and raises a change
 * event that the nodes listen to. OnLimitPrizeUpdate closes the window, drops the nodes and the
 * map, and requests the data again. PopChargeFirst gates automatic popups either by a configured
 * task id list or by a daily count and a cooldown kept in PlayerPrefs and a one-second timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>
	/// Registered with LimitPrizeManager in Initialize so the manager can call the OnLimitPrize
	/// methods below.
	/// </summary>
	public class ChargeFirstData : DataSingleton<ChargeFirstData>, LimitPrizeHandler   // LimitPrizeHandler 限时奖励
	{
		/// <summary>
		/// Keyed by entry id; AddInfo never replaces an entry that is already present.
		/// </summary>
		private Dictionary<int, ChargeFirstInfo> dicInfo = new Dictionary<int, ChargeFirstInfo>();
		/// <summary>
		/// Remaining cooldown in seconds; ChargeFirstCountDown lowers it by one per timer tick.
		/// </summary>
		private int chargeCD;
		private SettingData settingData;
		/// <summary>
		/// Filled lazily from SundryClientDB 86 on the first Task popup; if that string is empty
		/// the list stays empty, so later calls stop at the Count check.
		/// </summary>
		private List<int> taskList;
		/// <summary>
		/// Index 0 is the daily popup limit and index 1 the cooldown in minutes, both parsed lazily
		/// from the "a=b" string of SundryClientDB 87.
		/// </summary>
		private int[] cdArray;

		// 3 个热更活动都要用的市场系统
		public List<int> systemIdList { get; set; }

		// 充值数,用于全局判断系统是否开启
		private int totalRmb;

		public int TotalRmb
		{
			get { return totalRmb; }
			set
			{
				// Setting the same value does nothing, so no buy time is stamped and no event
				// fires.
				if (value != totalRmb)
				{
					totalRmb = value;
					// Only type 1 entries are unlocked by the running total; with a total going
					// from 0 to 6, an entry with Rmb 6 is stamped and one with Rmb 30 is not. An
					// entry already over its threshold is stamped again with the current time on
					// each later change.
					List<ChargeFirstInfo> units = GetAllInfo(1);
					for (int i = 0; i < units.Count; i++)
					{
						ChargeFirstInfo unit = units[i];
						if (unit != null &&
						    unit.Rmb <= totalRmb)
						{
							unit.SetBuyTime(TimeUtil.GetMilliseconds());
						}
					}
					Singleton<EventModule>.Ins.TriggerEvent(EventId.Charge_First_TotalRmb_Change, null, totalRmb);
				}
			}
		}

		// 弹窗
		public bool isCanPop { get; set; }

		//倒计时相关
		private bool isCD;

		public override void Clean()
		{
			base.Clean();
			// The list is rebuilt with its three ids by Initialize.
			systemIdList?.Clear();
			Timer.Clear(ChargeFirstCountDown);
		}

		public override void Initialize()
		{
			base.Initialize();
			Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.CHARGE_FIRST, this);
			// Order matters: OnSystemOpened checks element 0 for the open state and passes each
			// id's index to the window.
			systemIdList = new List<int>(3);
			systemIdList.Add(88);
			systemIdList.Add(134);
			systemIdList.Add(135);
		}

		public void RegisterEvent()
		{
			// Removing before watching keeps repeated calls, one per info response, from
			// subscribing the handlers twice.
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Pay_Success, OnPaySuccess);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemOpened);
			Singleton<EventModule>.Ins.WatchEvent(EventId.Pay_Success, OnPaySuccess);
			Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemOpened);
		}

		public void RegisterHD()
		{
			// Child node ids combine the same system id 88 with each entry id, placing every entry
			// under this parent.
			HDNode parentHDNode = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(88L), true);
			foreach (KeyValuePair<int, ChargeFirstInfo> pair in dicInfo)
			{
				ChargeFirstInfo info = pair.Value;
				// Entries that already have a node are skipped, so a repeated info response adds
				// no duplicates.
				if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(88L, (long)pair.Value.Id), false) == null)
				{
					HDNode node = Singleton<HDManager>.Ins.AddNode(parentHDNode, HDManager.GetHDID(88L, (long)pair.Value.Id), () =>
					{
						// info is declared inside the loop, so each closure evaluates its own
						// entry.
						return info.HasBuy && info.HasPrizeCanGet;
					});

					node.RegisterEvent(EventId.Charge_First_Reward_Status_Change);
					node.RegisterEvent(EventId.Charge_First_TotalRmb_Change);
					node.RegisterEvent(EventId.Charge_First_BuyTime_Change);
					node.RegisterEvent(EventId.DailyReset_Hero);
					// Computes the initial state; the events registered above make the node
					// re-evaluate later.
					node.FreshState();
				}
			}
			// Runs after nodes are built so finished activities close their systems on load.
			ChargeFirstIsClose();
		}

		/// <summary>
		/// 重构，计算红点，不存储
		/// </summary>
		private bool CheckHd()
		{
			// Same test each red-dot node uses, taken over all entries: true as soon as one bought
			// entry has a prize to take.
			foreach (ChargeFirstInfo info in dicInfo.Values)
			{
				if (info.HasBuy && info.HasPrizeCanGet)
				{
					return true;
				}
			}
			return false;
		}

		public void UnRegisterHD()
		{
			foreach (KeyValuePair<int, ChargeFirstInfo> pair in dicInfo)
			{
				// Removes only the child nodes; the parent node stays.
				Singleton<HDManager>.Ins.RemoveNode(HDManager.GetHDID(88L, (long)pair.Value.Id));
			}
		}

		public ChargeFirstInfo AddInfo(int id, int type, int rmb)
		{
			// An existing id returns the stored entry unchanged, so type and rmb passed on a
			// second call are ignored.
			if (!dicInfo.ContainsKey(id))
			{
				ChargeFirstInfo info = new ChargeFirstInfo(id, type, rmb);
				dicInfo.Add(id, info);
				return info;
			}
			else
			{
				return dicInfo[id];
			}
		}

		public ChargeFirstInfo GetInfo(int id)
		{
			if (dicInfo.ContainsKey(id))
			{
				return dicInfo[id];
			}
			return null;
		}

		public List<ChargeFirstInfo> GetAllInfo()
		{
			return dicInfo.Values.ToList();
		}

		/// <summary>
		/// Builds a new list on each call, holding only entries whose Type matches.
		/// </summary>
		public List<ChargeFirstInfo> GetAllInfo(int type)
		{
			List<ChargeFirstInfo> lst = new List<ChargeFirstInfo>();
			foreach (KeyValuePair<int, ChargeFirstInfo> pair in dicInfo)
			{
				if (pair.Value.Type == type)
				{
					lst.Add(pair.Value);
				}
			}
			return lst;
		}

		public void GetReward(int id)
		{
			var unit = GetInfo(id);
			if (unit == null)
			{
				return;
			}
			if (!unit.HasPrizeCanGet)
			{
				return;
			}
			List<int> prizes = new List<int>();
			// A day's chosen item is sent only when its condition holds, it is not yet taken and a
			// choice exists.
			for (int i = 0; i < unit.DayCount; i++)
			{
				if (unit.CheckGetPrizeCondition(i))
				{
					var prizeGetInfo = unit.GetPrizeInfo(i, false);
					if (prizeGetInfo != null &&
					    !prizeGetInfo.HasGetPrize &&
					    prizeGetInfo.HasChoose)
					{
						prizes.Add(prizeGetInfo.ChooseItemId);
					}
				}
			}

			// An empty list still sends a request carrying only the entry id.
			BaseRequester<ChargeFirstRequester>.Ins.GetPrize(unit.Id, prizes);
		}

		/********* Event *********/
		private void OnPaySuccess(object d)
		{
			BuyData data = d as BuyData;
			if (data == null)
			{
				return;
			}
			// Only purchases of Type 6 are handled here; the purchase Id is used as the entry id.
			if (data.Type != 6)
			{
				return;
			}
			GetInfo(data.Id).SetBuyTime(TimeUtil.GetMilliseconds());
		}

		private void OnSystemOpened(object data)
		{
			// The event payload is cast straight to an int system id.
			int systemId = (int)data;
			if (!systemIdList.Contains(systemId))
			{
				return;
			}
			
			// 判断是否有活动在开放
			if (!Singleton<SystemOpener>.Ins.IsOpened(systemIdList[0]))
			{
				return;
			}
			// 判断系统是否弹出
			SystemDB systemInfo = DB.Get<SystemDB>(systemId);
			if (systemInfo == null)
			{
				return;
			}
			if (!systemInfo.isAutoOpen)
			{
				return;
			}
			// 判断初始系统是否弹出
			if (!Singleton<SystemOpener>.Ins.IsInitOpen(systemId))
			{
				// The position in systemIdList is the window argument; for example, id 134 opens
				// with index 1.
				var index = systemIdList.IndexOf(systemId);
				Singleton<WindowManager>.Ins.Open<ChargeFirstWindow>(UIRootType.UI,index);
			}
		}

		/// <summary>
		///     限时奖励开始
		/// </summary>
		/// <param name="datas"></param>
		public void OnLimitPrizeStart(params object[] datas)
		{
		}

		/// <summary>
		///     限时奖励结束
		/// </summary>
		/// <param name="datas"></param>
		public void OnLimitPrizeEnd(params object[] datas)
		{
		}

		/// <summary>
		///     限时奖励更新
		/// </summary>
		/// <param name="datas"></param>
		public void OnLimitPrizeUpdate(params object[] datas)
		{
			var window = Singleton<WindowManager>.Ins.Get<ChargeFirstWindow>();
			if (window != null)
			{
				if (window.State == ViewState.Showed)
				{
					Singleton<WindowManager>.Ins.Close<ChargeFirstWindow>(true);
				}
			}
			// Nodes must be removed before the map is cleared, because UnRegisterHD reads entry
			// ids from it; the reply to GetInfo rebuilds both.
			UnRegisterHD();
			dicInfo.Clear();
			BaseRequester<ChargeFirstRequester>.Ins.GetInfo();
		}

		
		public void ChargeFirstIsClose()
		{
			// With an empty map the loop does not run, so the flag stays true and all three
			// systems are closed.
			bool allPrizeAllGet = true;
			foreach (ChargeFirstInfo info in dicInfo.Values)
			{
				if (!info.HasGetAllPrize)
				{
					allPrizeAllGet = false;
					break;
				}
			}
			if (allPrizeAllGet)
			{
				Singleton<SystemOpener>.Ins.FinishCloseSystem(88);
				Singleton<SystemOpener>.Ins.FinishCloseSystem(134);
				Singleton<SystemOpener>.Ins.FinishCloseSystem(135);
			}
		}

		public void PopChargeFirst(PopChargeFirstEnum popChargeFirst,int arg)
		{
			//判断是否有活动在开放
			if (!Singleton<SystemOpener>.Ins.IsOpened(88))
			{
				return;
			}

			// Any earlier charge on the account stops every automatic popup.
			if (GlobalModule.totalChargeRMB > 0)
			{
				return;
			}

			if (Singleton<WindowManager>.Ins.IsShowActiveSelf<MeditationWindow>())
			{
				return;
			}
			
			if (popChargeFirst == PopChargeFirstEnum.Task)
			{
				if(taskList == null)
				{
					taskList = new List<int>();
					SundryClientDB sundry = DB.Get<SundryClientDB>(86);
					if (string.IsNullOrEmpty(sundry.strintValue))
					{
						return;
					}
					// A value such as "101=102" yields task ids 101 and 102.
					string[] strArry = sundry.strintValue.Split("=");
					foreach (var item in strArry)
					{
						taskList.Add(item.ToInt());
					}
				}
				if (taskList.Count <= 0)
				{
					return;
				}
				// Find returns 0 when arg is absent, so only a matching positive id opens the
				// window.
				if(taskList.Find(item => item == arg) > 0)
				{
					Singleton<WindowManager>.Ins.Open<ChargeFirstWindow>();
				}
			}
			else
			{
				//判断不是战斗中+配置金额内+次数3次每一次间隔5分钟
				if (cdArray == null)
				{
					cdArray = new int[2];
					// A value such as "2=10" gives a limit of two popups a day and a ten-minute
					// cooldown.
					string[] strArry = DB.Get<SundryClientDB>(87).strintValue.Split("=");
					cdArray[0] = strArry[0].ToInt();
					cdArray[1] = strArry[1].ToInt();
				}
				if (isCanPop) 
				{
					// The flag is consumed before the cooldown check, so each time it is set
					// allows at most one attempt.
					isCanPop = false;

					if (isCD)
					{
						return;
					}
					//每天最大次数
					int num = PlayerPrefs.GetInt(GlobalModule.SelfData.HeroId.Id + "CHARGE_FIRST_COUNT");
					// Server time is in milliseconds and is stored in PlayerPrefs as whole
					// seconds.
					int currentTime = (int)(Singleton<ServerTime>.Ins.Time / 1000L);
					// Keys are prefixed with the hero id, so counts are kept per character; on a
					// new day the count restarts at 1.
					if (!TimeUtil.IsSameDay(TimeUtil.GetDate(PlayerPrefs.GetInt(GlobalModule.SelfData.HeroId.Id + "CHARGE_FIRST_TIME")), TimeUtil.GetDate(currentTime)))
					{
						// 跨天弹出
						num = 1;
					}
					else
					{
						// 当天弹出
						if (num >= cdArray[0])
						{
							return;
						}
						num += 1;
					}
					PlayerPrefs.SetInt(GlobalModule.SelfData.HeroId.Id + "CHARGE_FIRST_COUNT", num);
					PlayerPrefs.SetInt(GlobalModule.SelfData.HeroId.Id + "CHARGE_FIRST_TIME", currentTime);
					// Minutes become seconds, counted down by the one-second loop below.
					chargeCD = cdArray[1] * 60;     //倒计时
					isCD = true;
					Timer.Loop(1f, ChargeFirstCountDown);
					Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<ChargeFirstWindow>(() =>
					{
						Singleton<WindowManager>.Ins.Open<ChargeFirstWindow>();
					}, false, 0);
				}
			}
		}
		/// <summary>
		/// Starts the countdown without resetting chargeCD; if no time remains, the first tick ends
		/// it.
		/// </summary>
		public void SetCd()
		{
			if (cdArray == null)
			{
				cdArray = new int[2];
				string[] strArry = DB.Get<SundryClientDB>(87).strintValue.Split("=");
				cdArray[0] = strArry[0].ToInt();
				cdArray[1] = strArry[1].ToInt();
			}
			if (!isCD)
			{
				isCD = true;
				Timer.Loop(1f, ChargeFirstCountDown);
			}
		}

		private void ChargeFirstCountDown()
		{
			chargeCD--;
			// The timer is cleared and isCD reset together, so the next popup may start a new
			// cooldown.
			if (chargeCD <= 0)
			{
				isCD = false;
				Timer.Clear(ChargeFirstCountDown);
			}
		}
	}
}
