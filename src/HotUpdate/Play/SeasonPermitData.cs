/*
 * Holds the client-side season pass state: a level table with cumulative experience and claim
 * flags per level, task progress, purchase options, and two flags for which pass tiers were
 * bought. Setters for tasks, levels, experience and claim status raise events only when a value
 * actually changes. The red-dot nodes registered in Initialize listen for those events and recount
 * claimable level and task prizes. The daily reset and limit-prize updates both ask
 * SeasonPermitRequester for fresh data, and KillMonsterHandle advances kill-monster tasks locally
 * in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play {
	/// <summary>
	/// Per-level row. TotalExp is the experience accumulated before this level, and Exp is the
	/// amount this level needs (see GetNeedExp).
	/// </summary>
	public class SeasonPermitLevelInfo {
		public int Level { get; set; }
		public int Exp { get; set; }
		public int TotalExp { get; set; }
		public bool IsBigAward { get; set; }
		public Proto.PrizeProto FreePrize { get; set; }
		public Proto.PrizeProto PayPrize { get; set; }
		public bool FreePrizeStatus { get; set; }
		public bool PayPrizeStatus { get; set; }
		public int ItemIndex { get; set; }
	}

	public class SeasonPermitTaskInfo {
		public SeasonPermitTaskType Type { get; private set; }
		public int Id { get; private set; }
		public BattlepassTargetDB Db { get; private set; }
		public int Progress { get; set; }
		public bool PrizeStatus { get; set; }
		/// <summary>
		/// True once the target count is reached and the prize is not yet claimed. For example,
		/// targetCount 10 and Progress 10 with PrizeStatus false gives true.
		/// </summary>
		public bool CanGetPrize => Progress >= Db.targetCount && !PrizeStatus;
		public SeasonPermitTaskInfo(SeasonPermitTaskType type, int id, int progress, bool prizeStatus)
		{
			Type = type;
			Id = id;
			// The table row is looked up once here, by id; the rest of this class reads Db.type
			// and Db.targetCount from it.
			Db = DB.Get<BattlepassTargetDB>(Id);
			Progress = progress;
			PrizeStatus = prizeStatus;
		}
	}

	public class SeasonPermitBuyInfo {
		public int Id { get; set; }
		public int Type { get; set; }
		public string Name { get; set; }
		public int Rmb { get; set; }
		public int AddExp { get; set; }
		public List<string> ClientParams { get; set; }
	}

	public class SeasonPermitData : DataSingleton<SeasonPermitData>, LimitPrizeHandler
	{
		public long StartTime { get; set; }
		public long EndTime { get; set; }
		public int Season { get; set; }
		public int MaxLevel { get; set; }
		/// <summary>
		/// Compares the local time strictly between the start and end timestamps, after TimeUtil
		/// converts them from milliseconds.
		/// </summary>
		public bool IsStartSeason => DateTime.Now > TimeUtil.GetDateMs(StartTime) && DateTime.Now < TimeUtil.GetDateMs(EndTime);
		public int Level { get; private set; }
		public int Exp { get; private set; }

		private Dictionary<int, SeasonPermitLevelInfo> dicLevelInfo = new();
		private Dictionary<int, SeasonPermitTaskInfo> dicTaskInfo = new();
		private List<SeasonPermitBuyInfo> lstBuyInfo = new();

		//是否购买了高级通行证
		public bool HasBuyPermit => PermitIsBuy.Contains(true);

		/// <summary>
		/// After ResetPermitIsBuy this holds exactly two flags, indexed by tier. HasBuyPermit is
		/// true if either flag is set.
		/// </summary>
		public List<bool> PermitIsBuy { get; private set; }

		//是否有新的赛季数据
		public bool HasNew { get; set; }//默认false

		/// <summary>
		/// Undoes the kill-monster hook added in Initialize, besides clearing all state.
		/// </summary>
		public override void Clean()
		{
			base.Clean();
			Clear();
			TaskModule.Ins.RemoveKillMonsterHandle(KillMonsterHandle);
		}
		public void Clear()
		{
			StartTime = 0;
			EndTime = 0;
			Season = 0;
			MaxLevel = 0;
			Level = 0;
			Exp = 0;
			dicLevelInfo.Clear();
			dicTaskInfo.Clear();
			ResetPermitIsBuy();
			// Clear marks the data as new, even though the property starts out false.
			HasNew = true;
		}

		public override void Initialize()
		{
			base.Initialize();
			LimitPrizeManager.Ins.AddHandler(LimitPrizeType.LIVENESS_LEVEL, this);
			LimitPrizeManager.Ins.AddHandler(LimitPrizeType.LIVENESS_BUY, this);
			// The daily reset drops task data and requests a fresh copy.
			AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OnSystemResetDaily);
			ResetPermitIsBuy();
			RegisterHD();
			TaskModule.Ins.AddKillMonsterHandle(KillMonsterHandle);
		}

		/// <summary>
		/// Adds two child red-dot nodes under the same parent: one lit while level prizes are
		/// claimable, the other while task prizes are. Each is re-evaluated on its own events and
		/// on this module's initialized event.
		/// </summary>
		private void RegisterHD()
		{
			long hdId = HDManager.GetHDID(2);
			var hdNode = HDManager.Ins.AddNode(hdId, HDManager.GetHDID(1005), () =>
			{
				return GetLevelPrizeCanGetCount() > 0;
			});
			hdNode.RegisterEvent(EventId.Season_Level_Update);
			hdNode.RegisterEvent(EventId.Season_Level_PrizeStatus_Update);
			hdNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 2));

			var hdNode2 = HDManager.Ins.AddNode(hdId, HDManager.GetHDID(1006), () =>
			{
				return GetTaskPrizeCanGetCount() > 0;
			});
			hdNode2.RegisterEvent(EventId.Season_Task_Progress_Update);
			hdNode2.RegisterEvent(EventId.Season_Task_PrizeStatus_Update);
			hdNode2.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 2));
		}

		private void ResetPermitIsBuy()
		{
			if (PermitIsBuy == null)
				PermitIsBuy = new List<bool>();
			// Reuses the existing list, resetting its first two entries to false or adding them,
			// so code holding PermitIsBuy keeps a valid reference.
			for (int i = 0; i < 2; i++)
			{
				if (i < PermitIsBuy.Count)
					PermitIsBuy[i] = false;
				else
					PermitIsBuy.Add(false);
			}
		}

		private void OnSystemResetDaily(object d)
		{
			// The dictionary is cleared first, so the reply rebuilds task entries from scratch.
			dicTaskInfo.Clear();
			SeasonPermitRequester.Ins.GetLivenessInfo();
		}

		/// <summary>
		/// Level 0 must be set first, because any other level reads entry level-1 and throws if it
		/// is missing. The previous level's Exp is added to the previous TotalExp, whatever exp
		/// is passed. For example, if level 1 has TotalExp 100 and Exp 50,
		/// setting level 2 gives 150.
		/// </summary>
		public void SetLevelInfo(int level, int exp, bool isBigAward, Proto.PrizeProto freePrize, Proto.PrizeProto payPrize)
		{
			if (dicLevelInfo.ContainsKey(level))
			{
				// Updating a level recomputes only its own TotalExp; later levels keep their old
				// totals until they are set again.
				dicLevelInfo[level].TotalExp = level == 0 ? 0 : dicLevelInfo[level - 1].TotalExp + dicLevelInfo[level - 1].Exp;
				dicLevelInfo[level].Exp = exp;
				dicLevelInfo[level].IsBigAward = isBigAward;
				dicLevelInfo[level].FreePrize = freePrize;
				dicLevelInfo[level].PayPrize = payPrize;
			}
			else
				dicLevelInfo.Add(level, new SeasonPermitLevelInfo { Level = level, TotalExp = level == 0 ? 0 : dicLevelInfo[level - 1].TotalExp + dicLevelInfo[level - 1].Exp, Exp = exp, IsBigAward = isBigAward, FreePrize = freePrize, PayPrize = payPrize });

		}

		public SeasonPermitLevelInfo GetLevelInfo(int level)
		{
			return dicLevelInfo[level];
		}

		public void SetFreeLevelPrizeStatus(int level, bool status)
		{
			// A claim status can arrive before the level row exists. The row is then created with
			// empty prizes, and a later SetLevelInfo keeps the status because it does not
			// overwrite the status fields.
			if (dicLevelInfo.ContainsKey(level))
				dicLevelInfo[level].FreePrizeStatus = status;
			else
				dicLevelInfo.Add(level, new SeasonPermitLevelInfo { Level = level, TotalExp = 99999, Exp = 0, IsBigAward = false, FreePrizeStatus = status, FreePrize = null, PayPrize = null });
		}

		public void SetPayLevelPrizeStatus(int level, bool status)
		{
			if (dicLevelInfo.ContainsKey(level))
				dicLevelInfo[level].PayPrizeStatus = status;
			else
				dicLevelInfo.Add(level, new SeasonPermitLevelInfo { Level = level, TotalExp = 99999, Exp = 0, IsBigAward = false, PayPrizeStatus = status, FreePrize = null, PayPrize = null });
		}

		/// <summary>
		/// Like GetLevelInfo, this throws KeyNotFoundException for a level that was never set.
		/// </summary>
		public bool GetFreeLevelPrizeStatus(int level)
		{
			return dicLevelInfo[level].FreePrizeStatus;
		}

		public bool GetPayLevelPrizeStatus(int level)
		{
			return dicLevelInfo[level].PayPrizeStatus;
		}

		public void SetTasklnfo(SeasonPermitTaskType type, int id, int progress, bool prizeStatus)
		{
			// New tasks start at progress 0 and unclaimed, so the two setters below fire their
			// events only for non-default values. For example, progress 3 raises an event, while
			// progress 0 does not.
			if (!dicTaskInfo.ContainsKey(id))
				dicTaskInfo.Add(id, new SeasonPermitTaskInfo(type, id, 0, false));
			SetTaskProgress(id, progress);
			SetTaskPrizeStatus(id, prizeStatus);
		}

		public List<SeasonPermitTaskInfo> GetAllTaskInfo()
		{
			return dicTaskInfo.Values.ToList();
		}

		public SeasonPermitTaskInfo GetTaskInfo(int id)
		{
			if (dicTaskInfo.ContainsKey(id))
				return dicTaskInfo[id];
			else
				return null;
		}

		public void SetTaskProgress(int id, int progress)
		{
			if (dicTaskInfo.ContainsKey(id) && dicTaskInfo[id].Progress != progress)
			{
				dicTaskInfo[id].Progress = progress;
				AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Task_Progress_Update, null, id);
			}
		}

		/// <summary>
		/// Adds the kill count to every KILL_MONSTER task but skips any task the addition would
		/// push past its target. For example, target 10, progress 8 and count 3 give 11, so
		/// progress stays 8. Only property values change during the loop, so enumerating the
		/// dictionary is not disturbed.
		/// </summary>
		private void KillMonsterHandle(int target, int count)
		{
			foreach (var item in dicTaskInfo)
			{
				if (item.Value.Db.type == TaskTargetType.KILL_MONSTER)
				{
					var num = item.Value.Progress + count;
					if (num <= item.Value.Db.targetCount)
					{
						SetTaskProgress(item.Key, num);
					}
				}
			}
		}

		public void SetTaskPrizeStatus(int id, bool status)
		{
			if (dicTaskInfo.ContainsKey(id) && dicTaskInfo[id].PrizeStatus != status)
			{
				dicTaskInfo[id].PrizeStatus = status;
				AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Task_PrizeStatus_Update, null, id);
			}
		}

		/// <summary>
		/// Only the flag picked by isFree is compared and updated, and an event carrying the level
		/// fires only on a real change.
		/// </summary>
		public void SetLevelPrizeStatus(int level, bool isFree, bool status)
		{
			if (dicLevelInfo.ContainsKey(level))
			{
				if (isFree && dicLevelInfo[level].FreePrizeStatus != status)
				{
					dicLevelInfo[level].FreePrizeStatus = status;
					AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Level_PrizeStatus_Update, null, level);
				}
				else if (!isFree && dicLevelInfo[level].PayPrizeStatus != status)
				{
					dicLevelInfo[level].PayPrizeStatus = status;
					AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Level_PrizeStatus_Update, null, level);
				}
			}
		}

		//领取所有的通行证等级奖励
		public void SetAllLevelPrizeStatusToTrue()
		{
			// Marks levels 1 to Level as claimed (the paid side only if a tier was bought) without
			// checking for changes, then raises one event with level 0.
			foreach (var item in dicLevelInfo)
			{
				if (item.Value.Level > 0 && item.Value.Level <= Level)
				{
					item.Value.FreePrizeStatus = true;
					if (HasBuyPermit)
						item.Value.PayPrizeStatus = true;
				}

			}
			AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Level_PrizeStatus_Update, null, 0);
		}

		public void SetBuyInfo(int id, int type, string name, int rmb, List<string> clientParams)
		{
			// Upserts by id. New entries are appended, so list positions follow first insertion
			// order, which GetBuyInfo relies on. AddExp is rmb times the VIP rate: for example, 30
			// and 10 give 300.
			var buyInfo = lstBuyInfo.Find(i => i.Id == id);
			if (buyInfo != null)
			{
				buyInfo.Type = type;
				buyInfo.Name = name;
				buyInfo.Rmb = rmb;
				buyInfo.AddExp = rmb * GlobalModule.rmb2VipExp;
				buyInfo.ClientParams = clientParams;
			}
			else
				lstBuyInfo.Add(new SeasonPermitBuyInfo { Id = id, Type = type, Name = name, Rmb = rmb, AddExp = rmb * GlobalModule.rmb2VipExp, ClientParams = clientParams });
		}

		/// <summary>
		/// Uses the tier value and its neighbour as indexes into the two PermitIsBuy flags, so this
		/// works only when Normal and Vip are 0 and 1. Normal returns entry 0 unless either tier is
		/// bought. Vip returns entry 1 if nothing is bought, entry 2 if only Normal is bought, and
		/// null once Vip is bought.
		/// </summary>
		public SeasonPermitBuyInfo GetBuyInfo(int type)
		{
			if (type == (int)SeasonPermitVipType.Normal)
			{
				if (PermitIsBuy[type] || PermitIsBuy[type + 1])
					return null;
				return lstBuyInfo[0];
			}
			else if (type == (int)SeasonPermitVipType.Vip)
			{
				if (PermitIsBuy[type])
					return null;

				if (!PermitIsBuy[type - 1])
					return lstBuyInfo[1];
				else
					return lstBuyInfo[2];
			}
			else
				return null;
		}

		public SeasonPermitBuyInfo GetBuyInfoById(int id)
		{
			return lstBuyInfo.Find(x => x.Id == id);
		}

		public void SetPermitIsBuy(int type, bool isBuy)
		{
			// The type must be 0 or 1; any other index throws.
			PermitIsBuy[type] = isBuy;
		}

		public void UpdateExp(int exp)
		{
			// Unchanged values return early, so listeners only hear about real changes.
			if (Exp == exp)
				return;
			Exp = exp;
			AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Task_Exp_Update);
		}

		public void UpdateLevel(int lev)
		{
			if (Level == lev)
				return;
			Level = lev;
			AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Season_Level_Update);
		}

		public int GetNeedExp(int level)
		{
			// Returns -1 outside 0 to MaxLevel − 1. With MaxLevel 50, level 50 gives -1.
			if (level < 0 || level >= MaxLevel)
				return -1;
			return dicLevelInfo[level].Exp;
		}

		//获取当前赛季经验奖励可领取数量
		public int GetLevelPrizeCanGetCount()
		{
			// Counts up to two prizes per reached level, skipping level 0. For example, Level 3
			// with a bought pass and nothing claimed gives 6.
			var count = 0;
			foreach (var item in dicLevelInfo)
			{
				if (item.Value.Level > 0 && item.Value.Level <= Level)
				{
					//免费的奖励
					if (!item.Value.FreePrizeStatus)
					{
						count++;
					}
					//付费的奖励
					if (HasBuyPermit && !item.Value.PayPrizeStatus)
					{
						count++;
					}
				}
			}
			return count;
		}

		//获取能领取的最低等级的奖励
		public int GetFirstLevelPrizeCanGet()
		{
			// Returns the first reached level found in dictionary order with an unclaimed free
			// prize, or an unclaimed paid prize if a tier was bought; 0 means none.
			foreach (var item in dicLevelInfo)
			{
				if (item.Value.Level > 0 && item.Value.Level <= Level)
				{
					//免费的奖励
					if (!item.Value.FreePrizeStatus)
						return item.Value.Level;
					//付费的奖励
					if (HasBuyPermit && !item.Value.PayPrizeStatus)
						return item.Value.Level;
				}

			}
			return 0;
		}

		//获取当前赛季任务奖励可领取数量
		public int GetTaskPrizeCanGetCount()
		{
			var count = 0;
			foreach (var item in dicTaskInfo)
			{
				if (item.Value.CanGetPrize)
					count++;
			}
			return count;
		}


		public void OnLimitPrizeStart(params object[] datas)
		{

		}

		public void OnLimitPrizeEnd(params object[] datas)
		{

		}

		public void OnLimitPrizeUpdate(params object[] datas)
		{
			// datas[0] must be a LimitPrizeType. Both handled types trigger the same refresh
			// request.
			var datatype = (LimitPrizeType)datas[0];
			if (datatype == LimitPrizeType.LIVENESS_LEVEL)
				SeasonPermitRequester.Ins.GetRefreshData();
			else if (datatype == LimitPrizeType.LIVENESS_BUY)
				SeasonPermitRequester.Ins.GetRefreshData();
		}
	}
}
