/*
 * Tracks which configured fishing events are currently active for the player and applies their
 * side effects. InitData restores saved counters and event dictionaries, and Init then walks the
 * event table. Each event is checked by Condition, which looks at its time window and its
 * condition list, and SetEvent routes eligible ones by Type and SubType to unlock flags, activity
 * state (collecting target, rank, wheel, packs, PVP, merge games) or other data providers, records
 * them in SystemOpen and publishes a TargetEvent. Later ConditionTypeEvent notifications re-run
 * SetEvent for the events that reference the changed condition type. Progress lives in
 * dictionaries that keep bookkeeping under small reserved keys next to id-keyed counts, and
 * changes are written back through PlayFabMgr.UpdateUserDataValue under fixed keys. The second
 * partial section handles end-of-event item conversion, the 1A1 and 1A2 chain packs, and PVP duel
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using asap.playfab.async;
using cfg;
using game;
using LitJson;
using Script.RuntimeScript;
using UnityEngine;
using Newtonsoft.Json;
using UniRx;
using Random = UnityEngine.Random;

namespace GameCore
{
	public partial class FishingEventData : IDisposable
	{
#region Init

		private string Pack1A1DataKey = "Pack1A1Data";
		private string Pack1A2DataKey = "Pack1A2Data";

		/// <summary>
		/// Configuration tables; every event, reward chain, wheel level and pack lookup in this
		/// class goes through them.
		/// </summary>
		private readonly Tables _tables;

		/// <summary>
		/// Collecting-target event that was last activated; GetCollectingTargetEndTime reads its
		/// ID.
		/// </summary>
		private FishingEvent collectingTargetEvent;
		/// <summary>
		/// Config row for the active collecting target, found by the event's RedirectID. It is null
		/// until a valid collecting-target event activates, and VIPPackList, OnFishReward and
		/// GetEventTargetExtraDrop all depend on it.
		/// </summary>
		public CollectingTargetInit collectingTargetInit;
		/// <summary>
		/// Key in ETDropAfterDropDic under which collecting-target progress tokens accumulate.
		/// </summary>
		public int collectingTargetInitTokenID;
		/// <summary>
		/// Id used for the gift face UI, the PlayerPrefs key and the filter in
		/// AddCollectingTarget(id, progress).
		/// </summary>
		public int collectingTargetInitTaskID;
		public bool IsJoinUsPanelOpen;
		public bool IsAquariumOpen;
		public int OpenAquariumID;
		/// <summary>
		/// Reward chain ids of the active collecting target; only element 0, the head of the chain,
		/// is read.
		/// </summary>
		private List<int> TargetList;
		/// <summary>
		/// First stage of the collecting-target chain that is not yet reached, or the last stage
		/// once the chain is finished.
		/// </summary>
		public CollectingTargetReward collectingTarget;
		/// <summary>
		/// Stages completed by the most recent AddCollectingTarget call, in completion order; null
		/// when that call completed none.
		/// </summary>
		public Queue<CollectingTargetReward> preCollectingTarget;
		/// <summary>
		/// Items granted by the most recent AddCollectingTarget call, or null when it granted
		/// nothing.
		/// </summary>
		public List<ItemData> targetItemDatas;
		/// <summary>
		/// Rank stages completed by the most recent AddRankTarget call; null when that call
		/// completed none.
		/// </summary>
		public List<RankTargets> preRankTarget;
		public List<ItemData> rankItemDatas;
		private FishingEvent rankEvent;
		public RankInit rankInit;
		/// <summary>
		/// Current rank stage, advanced the same way as collectingTarget.
		/// </summary>
		public RankTargets rankTarget;
		private FishingEvent turntableEvent;
		public WheelInit wheelInit;
		public WheelLevel wheelLevel;
		/// <summary>
		/// Number of AddIncreaseScore calls; AllWheelOperateCount adds up their multipliers
		/// instead.
		/// </summary>
		public int WheelOperateCount;
		public int AllWheelOperateCount;
		public TriggerPackBuyData Pack1A1Data;
		public Pack1A2Data Pack1A2Data;
		/// <summary>
		/// True when the collecting-target download package is ready or there is nothing to load.
		/// It is set to false when a valid collecting target is set up, until the load succeeds.
		/// </summary>
		public bool collectingTargetResoure = true;
		/// <summary>
		/// Key 0 holds the id of the rank event that these counts belong to; the rank TokenID key
		/// holds the player's score.
		/// </summary>
		public Dictionary<int, int> RankTargetCount = new Dictionary<int, int>();
		/// <summary>
		/// Maps wheel level to points earned on it. Key -1 holds the day of year of the next weekly
		/// reset and key -2 is seeded with 0.
		/// </summary>
		public Dictionary<int, int> WheelLevelCount = new Dictionary<int, int>();
		public readonly ThanksGivingPackData ThanksGivingPackData = new ThanksGivingPackData();

		public FishingEventData(Tables tables)
		{
			_tables = tables;
		}

		public Dictionary<int,FixedTimeEvent> FixedTimeEventDic => fixedTimeEventDic;
		// VIP奖池信息
		public List<List<int>> VIPPackList
		{
			// Requires collectingTargetInit to be set. Returns the VIP pack lists of the
			// event-pack row that its TriggerPackID points to, or null when no such row exists.
			get
			{
				var eventPackManager = _tables.TbEventPackManager.GetOrDefault(collectingTargetInit.TriggerPackID);
				if (eventPackManager != null) return eventPackManager.VIPPackList;
				return null;
			}
		}

		/// <summary>
		/// Restores saved state from the user-data key/value map; InitData is meant to run before
		/// Init. A key that is missing leaves the current value untouched, and only a failure while
		/// reading LimitedTimeEventDic is caught and logged.
		/// </summary>
		public void InitData(Dictionary<string, string> userDatas)
		{
			string value;
			try
			{
				if(userDatas.TryGetValue("LimitedTimeEventDic", out value))
				{
					Dictionary<int, LimitedTimeEvent> _limitedTimeEventDic = 
						JsonConvert.DeserializeObject<Dictionary<int, LimitedTimeEvent>>(value);
					// Filtered on load, so limited-time entries whose duration has already passed
					// are dropped rather than restored.
					SetLimitedTimeEventDic(_limitedTimeEventDic);
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}

			if(userDatas.TryGetValue("DailyTaskToWeeklyEvent", out value))
				GContext.container.Resolve<TaskData>().SetDailyTaskToWeeklyEvent(value);

			if(userDatas.TryGetValue("FixedTimeEventDic", out value))
			{
				// Replaces the whole dictionary, so fixed-time end times that were computed in an
				// earlier session are reused and not recomputed.
				fixedTimeEventDic =
					JsonConvert.DeserializeObject<Dictionary<int, FixedTimeEvent>>(value);
			}

			if(userDatas.TryGetValue("ETDropAfterDropDic", out value))
			{
				ETDropAfterDropDic =
					JsonConvert.DeserializeObject<Dictionary<int, int>>(value);
			}
			
			if(userDatas.TryGetValue("RankTargetCount", out value))
			{
				RankTargetCount =
					JsonConvert.DeserializeObject<Dictionary<int, int>>(value);
			}
			
			if(userDatas.TryGetValue("WheelLevelCount", out value))
			{
				WheelLevelCount =
					JsonConvert.DeserializeObject<Dictionary<int, int>>(value);
			}
			
			if(userDatas.TryGetValue("WheelOperateCount", out value))
			{
				WheelOperateCount = GlobalUtils.TryParseInt(value, 0);
			}
			
			if(userDatas.TryGetValue("AllWheelOperateCount", out value))
			{
			    AllWheelOperateCount = GlobalUtils.TryParseInt(value, 0);
			}
			
			if(userDatas.TryGetValue("WheelLevelFreeCount", out value))
			{
				freecount = GlobalUtils.TryParseInt(value, 0);
			}
			
			if(userDatas.TryGetValue(TransitionDataKey, out value))
			{
				transitionDataDic = JsonConvert.DeserializeObject<Dictionary<int, int>>(value);
			}

			if (userDatas.TryGetValue("PVPToken", out value))
			{
				PVPToken = GlobalUtils.TryParseInt(value, 0);
			}
		}
		
		/// <summary>
		/// Rebuilds limitedTimeEventDic, keeping only entries still inside their window, that is,
		/// minutes since startTime below duration. Example: duration 90 and 60 minutes elapsed
		/// keeps the entry, while 91 minutes elapsed drops it. A startTime that cannot be parsed
		/// falls back to now, which gives 0 elapsed.
		/// </summary>
		public void SetLimitedTimeEventDic(Dictionary<int, LimitedTimeEvent> _limitedTimeEventDic)
		{
			// Cleared before refilling so that entries from an earlier load cannot outlive a new
			// snapshot.
			limitedTimeEventDic.Clear();
			DateTime utcNow = ZZTimeHelper.UtcNow().UtcNowOffset();
			
			foreach(var kv in _limitedTimeEventDic)
			{
				if((utcNow
				    - GlobalUtils.TryParseDateTime(kv.Value.startTime,utcNow))
				   .TotalMinutes < kv.Value.duration)
				{
					limitedTimeEventDic.Add(kv.Key,kv.Value);
				}
			}
		}

		private Dictionary<int, LimitedTimeEvent> limitedTimeEventDic = new Dictionary<int, LimitedTimeEvent>();
		private Dictionary<int, FixedTimeEvent> fixedTimeEventDic = new Dictionary<int, FixedTimeEvent>();
		/// <summary>
		/// The first pass records each Game and Activity event's id on its feature's data provider
		/// as the lock-hint source, whether or not the event is eligible, and then calls SetEvent,
		/// which activates only events that pass Condition. The second pass force-activates every
		/// table event stored in limitedTimeEventDic, skipping Condition. Settlement data is loaded
		/// last, after the events have been evaluated.
		/// </summary>
		public void Init()
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			foreach (var t in eventTable)
			{
				switch (t.Type)
				{
					case (int)TriggerEvent.EventType.Game:
						switch ((TriggerEvent.GameSubType)t.SubType)
						{
							case TriggerEvent.GameSubType.UnlockCamp:
								GContext.container.Resolve<CampData>().TipforUnlocked = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockVip:
								GContext.container.Resolve<PlayerShopData>().vipTipforUnlocked = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockShop:
								GContext.container.Resolve<PlayerShopData>().shopTipforUnlocked = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockClub:
								GContext.container.Resolve<ClubService>().socialTipforUnlocked = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockMap:
								GContext.container.Resolve<PlayerFishData>().MapTipforUnlocked = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockFishingEvent:
								GContext.container.Resolve<FishingBoxDataProvier>().EventTipID = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockBattlePass:
								GContext.container.Resolve<BattlePassDataProvider>().LockTipID = t.ID;
								break;
							case TriggerEvent.GameSubType.UnlockAdj:
								GContext.container.Resolve<PlayerData>().OpenGradeID = t.ID;
								break;
							case TriggerEvent.GameSubType.OpenAquarium:
								OpenAquariumID = t.ID;
								break;
						}

						break;
					case (int)TriggerEvent.EventType.Activity:
						switch ((TriggerEvent.ActivitySubStype)t.SubType)
						{
							case TriggerEvent.ActivitySubStype.Album:
								GContext.container.Resolve<AlbumData>().TipforUnlocked = t.ID;
								break;
						}

						break;
				}

				SetEvent(t);
			}

			foreach (var kv in limitedTimeEventDic)
			{
				var table = _tables.TbFishingEvent.GetOrDefault(kv.Key);
				if (table != null) SetEvent(table, false);
			}

			// Subscribes only once, so repeated Init calls do not stack handlers; Dispose clears
			// the subscription.
			if (disposable == null)
			{
				disposable = GContext.OnEvent<ConditionTypeEvent>().Subscribe(OnEventDataChange);
			}
			
			InitTransitionDataDic();
		}

		/// <summary>
		/// With several conditions, returns the hint text of the first one that is not met, or ""
		/// when all are met. With a single condition it returns that condition's hint even if it is
		/// already met, and it indexes element 0, so the list must not be empty. Unknown ids give
		/// "".
		/// </summary>
		public string GetTipforUnlocked(int id)
		{
			FishingEvent TriggerEvent = _tables.TbFishingEvent.GetOrDefault(id);
			if (TriggerEvent != null)
			{
				var conditionCount = TriggerEvent.ConditionList.Count;
				if (conditionCount > 1)
				{
					for (int i = 0; i < conditionCount; i++)
					{
						if (!GetEventCondition(TriggerEvent.ConditionList[i]))
						{
							return GetEventConditionString(TriggerEvent.ConditionList[i]);
						}
					}
				}
				else
				{
					return GetEventConditionString(TriggerEvent.ConditionList[0]);
				}
			}
			return "";
		}

		/// <summary>
		/// Formats the localized lock hint. For GetFishCount the number shown is the fish still
		/// needed, clamped at 0: Param[0] "50" with 38 caught gives 12, and with 60 caught gives 0.
		/// </summary>
		private string GetEventConditionString(EventCondition eventCondition)
		{
			switch (eventCondition.Condition)
			{
				case ConditionType.GetFishCount:
					var l = int.Parse(eventCondition.Param[0]) - GContext.container.Resolve<PlayerFishData>().GetAnglingCount();
					if (l < 0)
					{
						l = 0;
					}
					return LocalizationMgr.GetFormatTextValue(eventCondition.TipforUnlocked_l10n_key,l);
				case ConditionType.AccountLevel:
					return LocalizationMgr.GetFormatTextValue(eventCondition.TipforUnlocked_l10n_key,eventCondition.Param[0]);
				case ConditionType.MasteryLevel:
					return LocalizationMgr.GetFormatTextValue(eventCondition.TipforUnlocked_l10n_key,int.Parse(eventCondition.Param[0]));
				default:
					return "";
			}
		}

		private void OnEventDataChange(ConditionTypeEvent conditionTypeEvent)
		{
			OnEventDataChange(conditionTypeEvent.type, conditionTypeEvent.count);
		}

		/// <summary>
		/// The count carried by the notification is not used; any event with a condition of the
		/// changed type is re-evaluated in full. The break makes SetEvent run at most once per
		/// event even when several of its conditions share the type.
		/// </summary>
		private void OnEventDataChange(ConditionType type, int count)
		{
			foreach (var t in _tables.TbFishingEvent.DataList)
			{
				var conditions = t.ConditionList;
				for (int j = 0; j < conditions.Count; j++)
				{
					var curCondition = conditions[j];
					if (curCondition.Condition == type)
					{
						SetEvent(t);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Activates at most one event per Type*100+SubType key, the first eligible one in table
		/// order, and skips types 1 and 2. Example: Type 3 and SubType 5 give key 305, and a second
		/// eligible 305 event is skipped.
		/// </summary>
		public void AllRefresh()
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			var archives = new List<int>();
			foreach (var t in eventTable)
			{
				int val = t.Type * 100 + t.SubType;
				if (t.Type <= 2 || archives.Contains(val) ||
				    !SetEvent(t)) continue;
				archives.Add(val);
			}
		}

		/// <summary>
		/// Returns the id of the first event with this type and subtype that passes Condition and
		/// activates it, or -1 when there is none.
		/// </summary>
		public int GetEventAndInit(int type, int subType)
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			foreach (var t in eventTable)
			{
				if (t.Type != type)
					continue;
				if (t.SubType != subType)
					continue;
				if (SetEvent(t))
					return t.ID;
			}

			return -1;
		}

		/// <summary>The eligible event of a fishing mini game (an EventFuncType).</summary>
		public int GetEvent(int funcType) => GetEvent((int)TriggerEvent.EventType.FishingGame, funcType);

		/// <summary>
		/// Same lookup as GetEventAndInit, but it only checks eligibility and triggers no side
		/// effects.
		/// </summary>
		public int GetEvent(int type, int subType)
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			foreach (var t in eventTable)
			{
				if (t.Type != type)
					continue;
				if (t.SubType != subType)
					continue;
				if (Condition(t))
					return t.ID;
			}

			return -1;
		}

		/// <summary>
		/// 获取满足条件的活动跳转ID
		/// </summary>
		/// <param name="type">活动类型</param>
		/// <param name="subType">活动子类型</param>
		/// <param name="isCheckCondition">是否检查活动的触发条件</param>
		/// <returns></returns>
		public int GetEventRedirectID(int type, int subType, bool isCheckCondition = true)
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			foreach (var t in eventTable)
			{
				if (t.Type != type)
					continue;
				if (t.SubType != subType)
					continue;
				if (Condition(t) || !isCheckCondition)
					return t.RedirectID;
			}

			return -1;
		}
		
		public FishingEvent GetEventByTypeAndSubType(int type, int subType, bool isCheckCondition = true)
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			foreach (var t in eventTable)
			{
				if (t.Type != type)
					continue;
				if (t.SubType != subType)
					continue;
				if (Condition(t) || !isCheckCondition)
					return t;
			}

			return null;
		}
		
		/// <summary>
		/// Matches on type only, so the first eligible event of any subtype is returned.
		/// </summary>
		public FishingEvent GetEventTable(int type)
		{
			var eventTable = _tables.TbFishingEvent.DataList;
			foreach (var t in eventTable)
			{
				if (t.Type != type)
					continue;
				if (Condition(t))
					return t;
			}

			return null;
		}

		/// <summary>
		/// Runs an event's activation side effects when it passes Condition, or unconditionally
		/// when condition is false. Returns true if it activated. The steps are: route by Type and
		/// SubType, mark SystemOpen, queue the face UI when FaceID &gt; 0, and publish TargetEvent.
		/// </summary>
		private bool SetEvent(FishingEvent t, bool condition = true)
		{
			if (Condition(t) || !condition)
			{
				// A fixed-time event gets its end time once, at first activation: now plus the
				// configured StartTime in seconds. It is persisted straight away, and later
				// activations keep that stored end.
				if (t.TimeDefinition is FixedTime && !fixedTimeEventDic.ContainsKey(t.ID))
				{
					var fixedTime = (FixedTime) t.TimeDefinition;
					fixedTimeEventDic[t.ID] = new FixedTimeEvent()
					{
						id = t.ID,
						endTime = ZZTimeHelper.UtcNow().UtcNowOffset().AddSeconds(fixedTime.StartTime).ToString()
					};
					PlayFabMgr.Instance.UpdateUserDataValue("FixedTimeEventDic",
						JsonMapper.ToJson(fixedTimeEventDic));
				}
				switch (t.Type)
				{
					case (int) TriggerEvent.EventType.Game:
						SetEvent1(t);
						break;
					case (int) TriggerEvent.EventType.GiftPopup:
						SetEvent2(t);
						break;
					case (int) TriggerEvent.EventType.Activity:
						SetEvent3(t);
						break;
					case (int) TriggerEvent.EventType.FishingGame:
						switch ((TriggerEvent.FishingGameSubType) t.SubType)
						{
							case TriggerEvent.FishingGameSubType.DrillModeActivity:
								var activityModeData = GContext.container.Resolve<SmallGameData>(); 
								activityModeData.SetSmallGame(t);
								break;
							case TriggerEvent.FishingGameSubType.DigGame:
								GContext.container.Resolve<DiggingGameManager>().DataModel.ActivityOpen(t);
								break;
							case TriggerEvent.FishingGameSubType.EventPartner:
								var eventPartnerData = GContext.container.Resolve<EventPartnerData>();
								try
								{
									// Partner data load failures are logged and swallowed, so the
									// remaining activation steps still run.
									Debug.Log("<color=red>[EventPartner]Event On, Try load data</color>");
									eventPartnerData.LoadData(t);
								}
								catch (Exception e)
								{
									Debug.Log("<color=red>[EventPartner] Load data error from server: " + e.Message + " </color>");
								}
								break;
							case TriggerEvent.FishingGameSubType.EventWashing:
								GContext.container.Resolve<EventWashingDataManager>().ActivateEvent(t);
								break;
							case TriggerEvent.FishingGameSubType.EventPotion:
								GContext.container.Resolve<EventPotionDataManager>().ActivateEvent(t);
								break;
							case TriggerEvent.FishingGameSubType.EventPinball:
								GContext.container.Resolve<EventPinballDataManager>().ActivateEvent(t);
								break;
						}
						break;
					case (int) TriggerEvent.EventType.PVP:
						switch ((TriggerEvent.PVPSubType) t.SubType)
						{
							case TriggerEvent.PVPSubType.FindRival:
								InitSoloData(t);
								break;
						}
						break;
					case (int)TriggerEvent.EventType.BossEvent:
						SetEvent6(t);
						break;
					case (int) TriggerEvent.EventType.MergeGame:
						SetEvent7(t);
						break;
					case EventID.FishingEventRV:
						if (t.SubType == (int) EFishingEvent.WeeklyTask)
							GContext.container.Resolve<TaskData>().SetTaskToWeeklyEvent(t);
						break;
				}

				// Same Type*100+SubType key that GetSystemOpen and AllRefresh use; entries are
				// only ever set to true.
				SystemOpen[t.Type * 100 + t.SubType] = true;

				if(t.FaceID > 0)
				{
					GContext.container
						.Resolve<IFaceUIService>()
						.AddFaceUIData(t.FaceID, t.RedirectID, Level.Global);
				}

				GContext.Publish(new TargetEvent(t.ID, t.Type, t.SubType));

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true while the stored end time is still in the future, and also when no record
		/// exists yet, so an event that has not started counts as in time. An end time that cannot
		/// be parsed falls back to now, which makes the ticks equal and returns false.
		/// </summary>
		public bool FixedTimeEventExpired(int eventId)
		{
			if(fixedTimeEventDic.TryGetValue(eventId, out var fixedTime))
			{
				var endTime = GlobalUtils.TryParseDateTime(fixedTime.endTime, ZZTimeHelper.UtcNow().UtcNowOffset());
				return endTime.Ticks > ZZTimeHelper.UtcNow().UtcNowOffset().Ticks;
			}

			return true;
		}

		/// <summary>
		/// Time gate first, then the condition list. UserRegistration needs account age in seconds
		/// within [StartTime, EndTime). FixedTime uses the stored end time. LimitedTime needs now
		/// within [start, end), where a start that cannot be parsed becomes now (passes) and an end
		/// that cannot be parsed becomes now (fails). Any other time definition has no time gate.
		/// </summary>
		public bool Condition(FishingEvent fishingEvent)
		{
			if (fishingEvent == null) return false;
			
			bool isInTime = true;

			if(fishingEvent.TimeDefinition is UserRegistration)
			{
				var registration = (UserRegistration) fishingEvent.TimeDefinition;
				var userCreateTime = GContext.container.Resolve<IUserService>().CreateTotalSeconds();

				isInTime = registration.StartTime <= userCreateTime && userCreateTime < registration.EndTime;
			}
			else if(fishingEvent.TimeDefinition is FixedTime)
			{
				isInTime = FixedTimeEventExpired(fishingEvent.ID);
			}
			else if(fishingEvent.TimeDefinition is LimitedTime)
			{
				var limitedTime = (LimitedTime) fishingEvent.TimeDefinition;
				isInTime = GlobalUtils.TryParseDateTime(limitedTime.StartTime, ZZTimeHelper.UtcNow()) <= ZZTimeHelper.UtcNow()
				           && ZZTimeHelper.UtcNow() < (GlobalUtils.TryParseDateTime(limitedTime.EndTime, ZZTimeHelper.UtcNow()));
			}

			if (!isInTime)
			{
				// An expired rank event whose conditions still hold stays visible as the last rank
				// event while now is before start + HoldTime seconds. Even then Condition returns
				// false, so it is not reactivated.
				if ((TriggerEvent.EventType) fishingEvent.Type == TriggerEvent.EventType.Activity 
				    && (TriggerEvent.ActivitySubStype) fishingEvent.SubType == TriggerEvent.ActivitySubStype.Rank
				    && fishingEvent.TimeDefinition is LimitedTime
				    && GetOpenByConditionList(fishingEvent.ConditionList, fishingEvent.ConditionRelation))
				{
					var limitedTime = (LimitedTime) fishingEvent.TimeDefinition;
					var rankInit = _tables.TbRankInit.GetOrDefault(fishingEvent.RedirectID);
					if (rankInit != null)
					{
						if (GlobalUtils.TryParseDateTime(limitedTime.StartTime, ZZTimeHelper.UtcNow().AddMonths(-1))
								.AddSeconds(rankInit.HoldTime)
							> ZZTimeHelper.UtcNow())
						{
							GContext.container.Resolve<LeadboardData>().lastEventRank = rankInit;
							GContext.container.Resolve<LeadboardData>().fishingEvent = fishingEvent;
						}
					}
				}
				return false;
			}

			return GetOpenByConditionList(fishingEvent.ConditionList, fishingEvent.ConditionRelation);
		}

		/// <summary>
		/// ConditionRelation 0 means any condition suffices, and any other value means all must
		/// hold. Example: [level met, fish count not met] is open with relation 0 and closed with
		/// relation 1. A single condition is read directly from element 0.
		/// </summary>
		private bool GetOpenByConditionList(List<EventCondition> ConditionList, int ConditionRelation)
		{
			bool isOpen = false;
			var conditionCount = ConditionList.Count;
			if (conditionCount > 1)
			{
				if (ConditionRelation == 0)
				{
					isOpen = false;
					for (int i = 0; i < conditionCount; i++)
					{
						if (GetEventCondition(ConditionList[i]))
						{
							isOpen = true;
							break;
						}
					}
				}
				else
				{
					isOpen = true;
					for (int k = 0; k < conditionCount; k++)
					{
						if (!GetEventCondition(ConditionList[k]))
						{
							isOpen = false;
							break;
						}
					}
				}
			}
			else
			{
				isOpen = GetEventCondition(ConditionList[0]);
			}

			return isOpen;
		}

		/// <summary>
		/// Param[0] is parsed as an integer each time. The two role-create-time checks convert
		/// hours to seconds: "72" gives 259200. AccountLevelAfterNoEnergy needs a strictly higher
		/// level. Unregistered types log a warning and count as not met.
		/// </summary>
		private bool GetEventCondition(EventCondition eventCondition)
		{
			bool isOpen = false;
			switch (eventCondition.Condition)
			{
				case ConditionType.AccountLevel:
					isOpen = (int) GContext.container.Resolve<PlayerData>().lv >= int.Parse(eventCondition.Param[0]);
					break;
				case ConditionType.GetFishCount:
					isOpen = GContext.container.Resolve<PlayerFishData>().GetAnglingCount() >= int.Parse(eventCondition.Param[0]);
					break;
				case ConditionType.MasteryLevel:
					isOpen = (int) GContext.container.Resolve<PlayerData>().weightScore >= int.Parse(eventCondition.Param[0]);
					break;
				case ConditionType.RoleCreateTime:
					isOpen = GContext.container.Resolve<IUserService>().CreateTotalSeconds() >= int.Parse(eventCondition.Param[0]) * 3600;
					break;
				case ConditionType.RoleCreateTimeLessThan:
					isOpen = GContext.container.Resolve<IUserService>().CreateTotalSeconds() < int.Parse(eventCondition.Param[0]) * 3600;
					break;
				case ConditionType.AccountLevelAfterNoEnergy:
					isOpen = (int) GContext.container.Resolve<PlayerData>().lv > int.Parse(eventCondition.Param[0]);
					break;
				default:
					Debug.LogWarning($"Event {eventCondition.Condition} not registered.");
					break;
			}

			return isOpen;
		}

		/// <summary>
		/// Only sets flags to true or calls an opener; nothing here locks a feature again.
		/// </summary>
		private void SetEvent1(FishingEvent t)
		{
			switch ((TriggerEvent.GameSubType) t.SubType)
			{
				case TriggerEvent.GameSubType.UnlockCamp:
					GContext.container.Resolve<CampData>().IsOpen = true;
					break;
				case TriggerEvent.GameSubType.UnlockRodFish:
					GContext.container.Resolve<PlayerData>().IsOpenMagnification = true;
					break;
				case TriggerEvent.GameSubType.UnlockVip:
					GContext.container.Resolve<PlayerShopData>().IsVIPOpen = true;
					break;
				case TriggerEvent.GameSubType.UnlockShop:
					GContext.container.Resolve<PlayerShopData>().IsShopOpen = true;
					GContext.Publish(new SUnlockDiamondShopEvent());
					break;
				case TriggerEvent.GameSubType.UnlockClub:
					GContext.container.Resolve<ClubService>().IsOpenClubJoined = true;
					break;
				case TriggerEvent.GameSubType.UnlockMap:
					GContext.container.Resolve<PlayerFishData>().IsOpenMap = true;
					break;
				case TriggerEvent.GameSubType.UnlockRod:
					GContext.container.Resolve<PlayerFishData>().IsOpenRod = true;
					break;
				case TriggerEvent.GameSubType.UnlockLeadboard:
					GContext.container.Resolve<LeadboardData>().IsOpenleaderboard = true;
					break;
				case TriggerEvent.GameSubType.UnlockShopTop:
					GContext.container.Resolve<PlayerShopData>().IsShopTopOpen = true;
					break;
				case TriggerEvent.GameSubType.UnlockAd:
					GContext.container.Resolve<PlayerShopData>().OpenAdPack();
					break;
				case TriggerEvent.GameSubType.UnlockFishingEvent:
					GContext.container.Resolve<FishingBoxDataProvier>().IsUnclocked = true;
					break;
				case TriggerEvent.GameSubType.UnlockClean:
					GContext.container.Resolve<PlayerFishData>().IsOpenPiercing = true;
					break;
				case TriggerEvent.GameSubType.UnlockMail:
					GContext.container.Resolve<IInGameMailService>().IsUnlock = true;
					break;
				case TriggerEvent.GameSubType.UnlockBattlePass:
					GContext.container.Resolve<BattlePassDataProvider>().IsUnlock = true;
					break;
				case TriggerEvent.GameSubType.UnlockAdj:
					GContext.container.Resolve<PlayerData>().OpenGrade = true;
					break;
				case TriggerEvent.GameSubType.UnlockJoinUsCard:
					IsJoinUsPanelOpen = true;
					break;
				case TriggerEvent.GameSubType.OpenAquarium:
					IsAquariumOpen = true;
					break;
			}
		}

		/// <summary>
		/// Converts an event id to its Type*100+SubType key, so every event that shares the pair
		/// reports the same open state. Unknown ids and keys never set both give false.
		/// </summary>
		public bool GetSystemOpen(int id)
		{
			var eventRes = _tables.TbFishingEvent.GetOrDefault(id);
			if (eventRes == null)
				return false;
			id = eventRes.Type*100 + eventRes.SubType;
			if (!SystemOpen.TryGetValue(id, out var open))
				return false;
			return open;
		}

		private Dictionary<int, bool> SystemOpen = new Dictionary<int, bool>();

		private void SetEvent2(FishingEvent t)
		{
			switch ((TriggerEvent.GiftPopupSubType) t.SubType)
			{
				case TriggerEvent.GiftPopupSubType.UnlockDailySign:
					GContext.container.Resolve<SigninData>().SetDailySignEvent(t);
					break;
				case TriggerEvent.GiftPopupSubType.PromotionProbability:
					GContext.container.Resolve<FishingChallengeCenter>().IsOpen = true;
					break;
			}
		}

		/// <summary>
		/// For BlackFriday the popup is queued only while the coupon is active and DoesPop is set,
		/// and DoesPop is then cleared so the popup shows once.
		/// </summary>
		private void SetEvent3(FishingEvent t)
		{
			switch ((TriggerEvent.ActivitySubStype) t.SubType)
			{
				case TriggerEvent.ActivitySubStype.CollectingTarget:
					SetCollectingTargetEvent(t);
					break;
				case TriggerEvent.ActivitySubStype.Rank:
					SetRankEvent(t);
					break;
				case TriggerEvent.ActivitySubStype.WheelOfFortune:
					SetTurntable(t);
					break;
				case TriggerEvent.ActivitySubStype.NewUsersSignIn:
					GContext.container.Resolve<SigninData>().SetNewSignEvent(t);
					break;
				case TriggerEvent.ActivitySubStype.BattlePass:
					GContext.container.Resolve<BattlePassData>().RefreshBattlePassRecord(t);
					GContext.container.Resolve<SmallGameData>().AlbumEventID = t.ID;
					break;
				case TriggerEvent.ActivitySubStype.EventPackage:
					SetEventPackData(t);
					break;
				case TriggerEvent.ActivitySubStype.BlackFriday:
					var couponData = GContext.container.Resolve<PlayerShopData>().CouponData;
					couponData.UpdateData(t);
					if(couponData.IsActive && couponData.DoesPop)
					{
						GContext.container.Resolve<IFaceUIService>()
							.AddGiftFaceUI(t.ID, UITypes.BlackFridayPopupPanel, 0, true);
						couponData.DoesPop = false;
					}

					break;
			}
		}

		/// <summary>
		/// Thanksgiving data is reset only when the event id changes, which keeps progress across
		/// re-activations; the panel prefab is reassigned every time.
		/// </summary>
		private void SetEvent6(FishingEvent t)
		{
			switch ((TriggerEvent.BossEventSubType)t.SubType)
			{
				case TriggerEvent.BossEventSubType.Pack1A2:
					SetPack1A2(t);
					break;
				case TriggerEvent.BossEventSubType.ThanksGiving:
					var thanksGivingPack = GContext.container.Resolve<FishingEventData>().ThanksGivingPackData;
					if(t.ID != thanksGivingPack.EventId)
					{
						thanksGivingPack.UpdateData(t);
					}
					
					UITypes.ChainPackPanel.SetType(thanksGivingPack.PanelUrl);
					break;
			}
		}

		/// <summary>
		/// Merge-game setup. The shooting range is registered as a singleton if the container
		/// yields null, and its panel prefabs are set. The break and can games rebuild static
		/// contexts from tables and locally cached server data. The can game also merges
		/// PlayerPrefs data, and the break game's chain pack shares ChainPackProgress by ref.
		/// </summary>
		private void SetEvent7(FishingEvent source)
		{
			switch ((MergeGameSubType)source.SubType)
			{
				case MergeGameSubType.NewYearShootingRange:
					EventShootingRangeData shootingRangeData = GContext.container.Resolve<EventShootingRangeData>();
					if (shootingRangeData == null)
					{
						GContext.container.Register<EventShootingRangeData>().AsSingleton();
						shootingRangeData = GContext.container.Resolve<EventShootingRangeData>();
					}

					shootingRangeData.UpdateData(source);
					UITypes.EventWinterShootingPanel.SetType(shootingRangeData.MainPanelUrl);
					UITypes.ShootingChainPackPanel.SetType(shootingRangeData.ChainPackPanelUrl);
					UITypes.ShootingRangeFinalRewardPopup.SetType(shootingRangeData.RewardPanelUrl);
					UITypes.ShootingRangeInfoPanel.SetType(shootingRangeData.InfoPanelUrl);
					UITypes.ShootingNormalPackPanel.SetType(shootingRangeData.PackPanelUrl);
					UITypes.ShootingRangeTransitionPanel.SetType(shootingRangeData.TransitionPanelUrl);
					break;

				case MergeGameSubType.NewYrearFishBreak:
					EventBreakAct.Ctx = EventBreakTableContext.ReadTables(source.ID, GContext.container.Resolve<cfg.Tables>());
					var localData = EventBreakPfData.Deserialize(PlayFabMgr.Instance.GetLocalData("EventBreak"));
					EventBreakAct.DrillModel = DrillModel.GetDrillModel(source.ID, localData);
					EventBreakAct.EntranceButtonData = EventBreakAct.Ctx.GetEntranceButtonData();
					var breakGameUIData = EventBreakAct.Ctx.GetUIData();
					UITypes.EventBreakPanel.SetType(breakGameUIData.MainPanelUrl);
					EventBreakAct.ChainPackData = new EventBreakChainPackData(EventBreakAct.Ctx.GetPackData(), source.ID, 
						ref EventBreakAct.DrillModel.ChainPackProgress);
					break;

				case MergeGameSubType.NewYearFishCan:
					EventCanAct.TableContext = EventCanTableContext.ReadTables(source.ID);
					EventCanAct.EntranceData = EventCanAct.TableContext.GetEntranceBtnData();
					var serverData = PlayFabMgr.Instance.GetLocalData("EventCan");
					var playerPerfData = PlayerPrefs.GetString(EventCanPlayerPreferenceData.PlayerPrefsKey);
					var dataFromServer = EventCanPlayfabData.Deserialize(serverData);
					var playerPrefData = EventCanPlayerPreferenceData.Desereialize(playerPerfData);
					EventCanAct.Model = EventCanModel.GetModel(source.ID, dataFromServer, playerPrefData);
					break;
			}
			
		}

		/// <summary>
		/// Reloads the rank config when none is loaded or when RankTargetCount key 0 holds a
		/// different event id. Re-activating the same event leaves the score and stage untouched.
		/// </summary>
		public void SetRankEvent(FishingEvent t)
		{
			rankEvent = t;
			if (!RankTargetCount.ContainsKey(0))
			{
				RankTargetCount[0] = 0;
			}

			if (rankInit == null || RankTargetCount[0] != rankEvent.ID)
			{
				rankInit = _tables.TbRankInit.GetOrDefault(rankEvent.RedirectID);
				InitRankTarget();
			}
		}

		/// <summary>
		/// Reloads the wheel config only when the event points to a different wheel row.
		/// </summary>
		private void SetTurntable(FishingEvent t)
		{
			turntableEvent = t;
			if (wheelInit == null || wheelInit.ID != t.RedirectID)
			{
				wheelInit = _tables.TbWheelInit.GetOrDefault(t.RedirectID);
				InitWheelLevel();
			}
		}

		/// <summary>
		/// Activates an event directly, without conditions. For Activity and FishingGame events
		/// with LimitedTime or FixedTime, it stores a limited-time record that starts now and lasts
		/// as long as the configured window, and persists it, so the next Init re-activates the
		/// event through limitedTimeEventDic. Unknown ids do nothing.
		/// </summary>
		public void GMSetEvent(int eventId)
		{
			var source = _tables.TbFishingEvent.GetOrDefault(eventId);
			if(source == null)
			{
				return;
			}

			switch ((TriggerEvent.EventType)source.Type)
			{
				case TriggerEvent.EventType.Game:
					SetEvent1(source);

					if(source.FaceID > 0)
					{
						GContext.container
							.Resolve<IFaceUIService>()
							.AddFaceUIData(source.FaceID, source.RedirectID, Level.Global);
					}

					SystemOpen[source.Type * 100 + source.SubType] = true;
					break;

				case TriggerEvent.EventType.Activity:
				case TriggerEvent.EventType.FishingGame:
					if(source.TimeDefinition is LimitedTime)
					{
						var limit = (LimitedTime) source.TimeDefinition;
						// Duration is the configured window length in minutes; a 7-day window
						// gives 10080, whatever the real calendar dates are.
						limitedTimeEventDic[eventId] = new LimitedTimeEvent
						{
							id = eventId,
							duration = (GlobalUtils.TryParseDateTime(limit.EndTime, ZZTimeHelper.UtcNow()) - GlobalUtils.TryParseDateTime(limit.StartTime, ZZTimeHelper.UtcNow())).TotalMinutes,
							startTime = ZZTimeHelper.UtcNow().UtcNowOffset().ToString("yyyy-MM-dd HH:mm:ss"),
						};
					}
					else if(source.TimeDefinition is FixedTime)
					{
						var fixedTime = (FixedTime) source.TimeDefinition;
						// FixedTime StartTime is in seconds, so 86400 becomes a 1440-minute
						// record.
						limitedTimeEventDic[eventId] = new LimitedTimeEvent
						{
							id = eventId,
							duration = fixedTime.StartTime / 60,
							startTime = ZZTimeHelper.UtcNow().UtcNowOffset().ToString("yyyy-MM-dd HH:mm:ss"),
						};
					}

					SetLimitedTimeEventDic();
					
					if(source.Type == (int) TriggerEvent.EventType.Activity)
					{
						SetEvent3(source);
					}
					else if(source.Type == (int) TriggerEvent.EventType.FishingGame)
					{
						switch ((TriggerEvent.FishingGameSubType) source.SubType)
						{
							case TriggerEvent.FishingGameSubType.DrillModeActivity:
								var activityModeData = GContext.container.Resolve<SmallGameData>();
								activityModeData.SetSmallGame(source);
								break;
							case TriggerEvent.FishingGameSubType.EventWashing:
								GContext.container.Resolve<EventWashingDataManager>().ActivateEvent(source);
								break;
							case TriggerEvent.FishingGameSubType.EventPotion:
								GContext.container.Resolve<EventPotionDataManager>().ActivateEvent(source);
								break;
							case TriggerEvent.FishingGameSubType.EventPinball:
								GContext.container.Resolve<EventPinballDataManager>().ActivateEvent(source);
								break;
						}
					}
					else if(source.Type == (int)TriggerEvent.EventType.BossEvent)
					{
						SetEvent6(source);
					}

					if(source.FaceID > 0)
					{
						GContext.container
							.Resolve<IFaceUIService>()
							.AddFaceUIData(source.FaceID, source.RedirectID, Level.Global);
					}

					SystemOpen[source.Type * 100 + source.SubType] = true;
					break;
			}

			// Published for every event id found in the table, including types that the switch
			// above does not handle.
			GContext.Publish(new TargetEvent(eventId, source.Type, source.SubType));

			return;
		}

		/// <summary>
		/// Writes limitedTimeEventDic as it is; unlike the overload with a parameter, it drops no
		/// expired entries.
		/// </summary>
		private void SetLimitedTimeEventDic()
		{
			PlayFabMgr.Instance.UpdateUserDataValue("LimitedTimeEventDic", JsonConvert.SerializeObject(limitedTimeEventDic));
		}
		
		/// <summary>
		/// Handles a fish caught while a collecting target is active. index selects the extra-drop
		/// id from the keepsake or new-item list and must be in range. A positive id adds fishCount
		/// to the counter under the item's RedirectID and 1 to the counter under the id itself. The
		/// result is the map's extra-point buff, or 0 when no drop applies.
		/// </summary>
		public float OnFishReward(int mapId, int index, int fishCount)
		{
			float extraPoint = 0;
			if (collectingTargetInit != null)
			{
				var fishingExtraDrop = collectingTargetInit.FishingExtraDrop;
				var fishingID = 0;
				if (fishingExtraDrop is ETKeepsake)
				{
					fishingID = (fishingExtraDrop as ETKeepsake).FishIDList[index];
					if (index == 0)
					{
						// Buckets the hour into three daily slots: hours 0-7 give 0, 8-15 give 8,
						// and 16-23 give 16. For example, 13:00 counts toward "CTFishID08".
						var hour = ZZTimeHelper.UtcNow().UtcNowOffset().Hour;
						if (hour >= 16)
						{
							hour = 16;
						}
						else if (hour >= 8)
						{
							hour = 8;
						}
						else
						{
							hour = 0;
						}
						GContext.container.Resolve<PlayerShopData>().AddShopPackDailyBuyCount("CTFishID0" + hour.ToString());
					}
				}
				else if (fishingExtraDrop is ETNewItem)
				{
					fishingID = (fishingExtraDrop as ETNewItem).NewItemID[index];
				}

				if (fishingID > 0)
				{
					var comID = _tables.TbItem[fishingID].RedirectID;
					ETDropAfterDropDic.TryGetValue(comID, out var comCount);
					ETDropAfterDropDic[comID] = comCount + fishCount;
					ETDropAfterDropDic.TryGetValue(fishingID, out var fishingCount);
					ETDropAfterDropDic[fishingID] = fishingCount + 1;

					PlayFabMgr.Instance.UpdateUserDataValue("ETDropAfterDropDic", JsonMapper.ToJson(ETDropAfterDropDic));
					extraPoint += GContext.container.Resolve<BuffDataCenter>().GetCollectionTargetExtraPointBuffValue(mapId);
				}
			}

			return extraPoint;
		}
#endregion

#region CollectingTarget

		/// <summary>
		/// Collecting-target counters. Key 0 holds the event id they belong to, key -1 the gift
		/// purchase count, key 1 the times guidance fired, TokenID the progress, and item ids the
		/// drop tallies.
		/// </summary>
		private Dictionary<int, int> ETDropAfterDropDic = new Dictionary<int, int>();

		/// <summary>
		/// Rebuilds the collecting target when none is loaded or when the stored event id differs.
		/// A missing config row or an empty target list logs an error, clears target buffs, drops
		/// the current stage and marks resources ready, so no download is attempted.
		/// </summary>
		private void SetCollectingTargetEvent(FishingEvent t)
		{
			collectingTargetEvent = t;
			if (!ETDropAfterDropDic.ContainsKey(0))
			{
				ETDropAfterDropDic[0] = 0;
			}

			if (collectingTargetInit == null || ETDropAfterDropDic[0] != collectingTargetEvent.ID)
			{
				collectingTargetInit = _tables.TbCollectingTargetInit.GetOrDefault(t.RedirectID);
				if (collectingTargetInit == null || collectingTargetInit.TargetList.Count == 0)
				{
					Debug.LogError($"CollectingTargetInit Error Id == {t.RedirectID}  EventId == {t.ID}");
					GContext.container.Resolve<BuffDataCenter>().ClearTargetBuff();
					collectingTarget = null;
					collectingTargetResoure = true;
					return;
				}

				// Marked not ready so that IsDownLoadPkg actually loads the new event's package.
				collectingTargetResoure = false;
				collectingTargetInitTokenID = collectingTargetInit.TokenID;
				collectingTargetInitTaskID = collectingTargetInit.TaskID;
				TargetList = collectingTargetInit.TargetList;
				InitCollectingTarget();
				UITypes.FishingTargetPopupPanel.SetType(collectingTargetInit.BgDescPrefab);
				UITypes.GiftPopupPanel_7.SetType(collectingTargetInit.GiftPrefab);
				// 下载预制体资源
				DownloadPkg();
			}
		}
		
		// 下载活动资源
		private async void DownloadPkg()
		{
			// 等待加载资源
			if (await IsDownLoadPkg())
			{
				// 显示FaceUI
				ShowCTGift();
			}
		}

		/// <summary>
		/// Loads the package at most once per event; after success it returns true at once, and a
		/// failed load leaves the flag false so the next call retries.
		/// </summary>
		public async Task<bool> IsDownLoadPkg()
		{
			if (!collectingTargetResoure)
			{
				collectingTargetResoure = await GContext.container.Resolve<ILoadResourceService>().Load(collectingTargetInit.DownloadPkg);
			}

			return collectingTargetResoure;
		}

		/// <summary>
		/// For the same event, walks the chain from TargetList[0] while the cumulative requirement
		/// is within the stored tokens. The result is collectingTarget set to the first stage not
		/// reached and requiredCount set to its cumulative threshold. Example: stage costs 10, 20,
		/// 30 with 35 tokens stop at stage 3 with requiredCount 60. The loop also stops at the last
		/// stage, so requiredCount can already be met when the chain is finished.
		/// </summary>
		void InitCollectingTarget()
		{
			if (!ETDropAfterDropDic.ContainsKey(0))
			{
				ETDropAfterDropDic[0] = 0;
			}
			
			collectingTarget = _tables.TbCollectingTargetReward.GetOrDefault(TargetList[0]);
			requiredCount = collectingTarget.TokenRequired;

			if (collectingTarget != null && collectingTargetEvent.ID == ETDropAfterDropDic[0])
			{
				ETDropAfterDropDic.TryGetValue(collectingTargetInitTokenID, out var count);
				while (collectingTarget != null && collectingTarget.NextTarget > 0 && requiredCount <= count)
				{
					collectingTarget = _tables.TbCollectingTargetReward.GetOrDefault(collectingTarget.NextTarget);
					requiredCount += collectingTarget.TokenRequired;
					ETDropAfterDropDic.TryGetValue(collectingTargetInitTokenID, out count);
				}
			}
			else
			{
				// For a new event, every counter is wiped, key 0 is stamped with the new event id,
				// guidance is re-armed and target buffs are cleared before persisting.
				RefreshTargetGuidance();
				ETDropAfterDropDic.Clear();
				ETDropAfterDropDic[0] = collectingTargetEvent.ID;
				GContext.container.Resolve<BuffDataCenter>().ClearTargetBuff();
				PlayFabMgr.Instance.UpdateUserDataValue("ETDropAfterDropDic", JsonMapper.ToJson(ETDropAfterDropDic));
			}
		}

		// 展示礼包
		public void ShowCTGift()
		{
			// 查看是否需要展示礼包
			if (IsShowCTGift() != null)
			{
				// 得到当前用户UserId
				string userId = GContext.container.Resolve<IUserService>().UserId;
				// 根据UserId删除PlayerPrefs本地缓存
				PlayerPrefs.DeleteKey($"{collectingTargetInitTaskID}_{userId}");
				// 显示FaceUI
				GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(collectingTargetInitTaskID, UITypes.GiftPopupPanel_7, collectingTargetInitTaskID, false);
			}
		}

		/// <summary>
		/// Key -1 counts purchased collecting-target gifts; IsShowCTGift uses it as the index of
		/// the next pack.
		/// </summary>
		public void AddCollectingTargetCount()
		{
			if (!ETDropAfterDropDic.ContainsKey(-1))
			{
				ETDropAfterDropDic[-1] = 1;
			}
			else
			{
				ETDropAfterDropDic[-1]++;
			}
			GContext.Publish(new TargetEvent(collectingTargetInitTaskID, 3, 2));
			PlayFabMgr.Instance.UpdateUserDataValue("ETDropAfterDropDic", JsonMapper.ToJson(ETDropAfterDropDic));
		}

		/// <summary>
		/// Lets TargetGuidance try at most once until RefreshTargetGuidance re-arms it, which
		/// happens when a new collecting event resets the counters.
		/// </summary>
		private bool _isTargetGuidance = true;
		
		/// <summary>
		/// Only the first call after arming can fire a guide, and only while the configured
		/// SkillGuidanceRemainings exceeds the times already shown (key 1). Example: a limit of 3
		/// with 2 shown tries once more, and with 3 shown it returns false. The counter grows only
		/// when the guide actually triggered.
		/// </summary>
		public bool TargetGuidance(string guidanceName)
		{
			if (_isTargetGuidance)
			{
				_isTargetGuidance = false;
				int fishRodOffine;
				if (_tables.TbGlobalConfig.SkillGuidanceRemainings > (ETDropAfterDropDic.TryGetValue(1, out fishRodOffine)?fishRodOffine:0))
				{
					var value = GContext.container.Resolve<GuideDataCenter>().TriggerGuide(guidanceName, "FishingPanel_Advanced", true);
					if (value)
					{
						if (!ETDropAfterDropDic.ContainsKey(1))
						{
							ETDropAfterDropDic[1] = 1;
						}
						else
						{
							ETDropAfterDropDic[1]++;
						}

						PlayFabMgr.Instance.UpdateUserDataValue("ETDropAfterDropDic",
							JsonMapper.ToJson(ETDropAfterDropDic));
					}

					return value;
				}
			}

			return false;
		}

		public void RefreshTargetGuidance()
		{
			_isTargetGuidance = true;
		}

		// 获取需要展示的礼包
		public Pack IsShowCTGift()
		{	
			// 得到对应的vip等级        
			int level = GContext.container.Resolve<TriggerPackData>().GetVIPLevel("CollectingTarget");
			// 查看领取了多少礼包
			int count = GContext.container.Resolve<FishingEventData>().GetCollectingTargetCount();
			// 超礼包奖池信息
			List<List<int>> listStr = VIPPackList;
			// 判断是否能展示
			if (listStr != null &&	   // vip奖池列表    
			    listStr.Count > level &&   // 当前vip等级
			    listStr[level].Count > count)  // 当前领取数量  
			{
				var Pack = _tables.TbPack.GetOrDefault(listStr[level][count]);
				return Pack;
			}
			        
			return null;
		}

		public int GetCollectingTargetCount()
		{
			int isvalue;
			if (!ETDropAfterDropDic.TryGetValue(-1, out isvalue))
				return 0;
			return isvalue;
		}

		/// <summary>
		/// Adds tokens to the current collecting target. isComplete is read before adding, so an
		/// already finished chain grants nothing, and TargetAddData carries the progress before the
		/// add. Crossing requiredCount grants the drops of every stage crossed in one call.
		/// Example: threshold 60, 50 held, +25 makes 75, which grants stage 3 and moves to stage 4
		/// at 100.
		/// </summary>
		public void AddCollectingTarget(int progress)
		{
			if (collectingTarget != null)
			{
				preCollectingTarget = null;
				if (!ETDropAfterDropDic.ContainsKey(collectingTargetInitTokenID))
				{
					ETDropAfterDropDic[collectingTargetInitTokenID] = 0;
				}

				var isComplete = requiredCount <= (ETDropAfterDropDic.TryGetValue(collectingTargetInitTokenID, out int count) ? count : 0);
				GContext.Publish(new TargetAddData(collectingTargetInitTokenID, GetCurCollectingTarget(), progress, false));
				ETDropAfterDropDic[collectingTargetInitTokenID] += progress;
				targetItemDatas = null;
				if (!isComplete)
				{
					if (requiredCount <= (ETDropAfterDropDic.TryGetValue(collectingTargetInitTokenID, out count) ? count : 0))
					{
						var dropIDs = new List<int>();
						preCollectingTarget = new Queue<CollectingTargetReward>();
						SetNextCollectingTarget(dropIDs);
						
						// 战利品走固定队列初始化背包
						var fishingStage = ContainerStageExtenssion.ResolveStage(GContext.container, "FishingStage") as FishingStage;
						if (fishingStage != null)
						{
							fishingStage.IsNextQueue = true;
							fishingStage.NextQueueKey = NextQueueKey;
						}
						targetItemDatas = GContext.container.Resolve<PlayerItemData>().AddItemByDropList(dropIDs);
						if (fishingStage != null)
						{
							fishingStage.IsNextQueue = false;
							fishingStage.NextQueueKey = String.Empty;
						}
						GContext.Publish(new TargetEvent(collectingTargetInitTaskID, 3, 2));
					}
				}

				using (var ge = GEvent.GameEvent("target_event"))
				{
					ge.AddContent("event_no", collectingTargetInitTaskID).AddContent("reward_info", progress).AddContent("range_no", collectingTarget.TaskID);
					if (targetItemDatas!=null)
					{
						// Only item ids 1001 and 1002 are reported, each under its own analytics
						// key.
						for (int i = 0; i < targetItemDatas.Count; i++)
						{
							if (targetItemDatas[i].id == 1001)
							{
								ge.AddContent("reward_hook", targetItemDatas[i].count);
							}
							else if (targetItemDatas[i].id == 1002)
							{
								ge.AddContent("reward_cash", targetItemDatas[i].count);
							}
						}
					}
				}

				PlayFabMgr.Instance.UpdateUserDataValue("ETDropAfterDropDic", JsonMapper.ToJson(ETDropAfterDropDic));
			}
		}

		public static string NextQueueKey = "CollectingTargetNextQueueKey"; 
		/// <summary>
		/// Collects the current stage's drop and advances, recursing while the new cumulative
		/// threshold is still met. At a stage with NextTarget &lt;= 0 it stops without raising
		/// requiredCount, so that stage stays current.
		/// </summary>
		private void SetNextCollectingTarget(List<int> dropIDs)
		{
			dropIDs.Add(collectingTarget.DropID);
			preCollectingTarget.Enqueue(collectingTarget);
			if (collectingTarget.NextTarget <= 0)
			{
				return;
			}

			collectingTarget = _tables.TbCollectingTargetReward.GetOrDefault(collectingTarget.NextTarget);
			requiredCount += collectingTarget.TokenRequired;
			if (requiredCount <= ETDropAfterDropDic[collectingTargetInitTokenID])
			{
				SetNextCollectingTarget(dropIDs);
			}
		}

		// 获取累计进度
		public int GetAllCollectingTarget()
		{
			if (collectingTarget != null)
			{
				return GetEtDropAfterDropDic(collectingTargetInitTokenID);
			}

			return 0;
		}
		
		// 获取当前进度
		public int GetCurCollectingTarget()
		{
			if (collectingTarget != null)
			{
				var nextRequired = 0;
				var curID = TargetList[0];
				var tempCurTarget = _tables.TbCollectingTargetReward.GetOrDefault(curID);
				if (collectingTarget.TaskID != curID)
				{
					nextRequired += tempCurTarget.TokenRequired;
					ETDropAfterDropDic.TryGetValue(collectingTargetInitTokenID, out int count);
					while (tempCurTarget != null && nextRequired <= count)
					{
						tempCurTarget = _tables.TbCollectingTargetReward.GetOrDefault(tempCurTarget.NextTarget);
						if (tempCurTarget.NextTarget <= 0)
						{
							if (tempCurTarget.NextTarget == 0)
							{
								Debug.LogError("CollectingTargetReward NextTarget == 0");
							}

							break;
						}

						nextRequired += tempCurTarget.TokenRequired;
						if (nextRequired > count)
						{
							nextRequired -= tempCurTarget.TokenRequired;
							break;
						}
					}
				}

				return GetAllCollectingTarget() - nextRequired;
			}
			return 0;
		}

		/// <summary>
		/// Ignores progress for any task id other than the active collecting target's.
		/// </summary>
		public void AddCollectingTarget(int id, int progress)
		{
			if (collectingTarget == null || id != collectingTargetInitTaskID)
			{
				return;
			}

			AddCollectingTarget(progress);
		}

#endregion

#region Redirect

		/// <summary>
		/// Fetches the event leaderboard only after the rank unlock point is reached; the level
		/// leaderboards are fetched for both flag values whenever the general leaderboard is
		/// unlocked.
		/// </summary>
		public void GetRankData()
		{
			if(IsOpenRank())
			{
				GContext.container.Resolve<LeadboardData>().GetLeaderboard(RankTargetCount[rankInit.TokenID]);
			}
			if(GContext.container.Resolve<LeadboardData>().IsOpenleaderboard){
				GContext.container.Resolve<LeadboardData>().GetLevelLeadboardData(false, "LevelB");
				GContext.container.Resolve<LeadboardData>().GetLevelLeadboardData(true, "LevelB");
			}
		}

		/// <summary>
		/// Mirrors AddCollectingTarget for rank score. It also pushes the new score to the
		/// leaderboard once rank is open, and it persists the score before any stage rewards are
		/// granted. isComplete is read before adding, so a finished chain grants nothing more.
		/// </summary>
		public void AddRankTarget(int progress)
		{
			if (rankInit != null)
			{
				preRankTarget = null;
				if (!RankTargetCount.ContainsKey(rankInit.TokenID))
				{
					RankTargetCount[rankInit.TokenID] = 0;
				}

				GContext.Publish(new TargetAddData(rankInit.TokenID, GetCurRankTarget(), progress, true));
				var isComplete = requiredRankCount <= RankTargetCount[rankInit.TokenID];
				RankTargetCount[rankInit.TokenID] += progress;
				if (IsOpenRank())
				{
					GContext.container.Resolve<LeadboardData>().UpdateScore(RankTargetCount[rankInit.TokenID]);
				}

				PlayFabMgr.Instance.UpdateUserDataValue("RankTargetCount", JsonMapper.ToJson(RankTargetCount));
				rankItemDatas = null;
				if (!isComplete && requiredRankCount <= RankTargetCount[rankInit.TokenID])
				{
					var dropIDs = new List<int>();
					preRankTarget = new List<RankTargets>();
					SetNextRankTarget(dropIDs);
					rankItemDatas = GContext.container.Resolve<PlayerItemData>().AddItemByDropList(dropIDs);
				}

				using (var ge = GEvent.GameEvent("rank_reward"))
				{
					ge.AddContent("event_no", rankInit.ID).AddContent("reward_info", progress).AddContent("range_no", rankTarget.TaskID);
					if (rankItemDatas != null)
					{
						for (int i = 0; i < rankItemDatas.Count; i++)
						{
							if (rankItemDatas[i].id == 1001)
							{
								ge.AddContent("reward_hook", rankItemDatas[i].count);
							}
							else if (rankItemDatas[i].id == 1002)
							{
								ge.AddContent("reward_cash", rankItemDatas[i].count);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same stage walk as SetNextCollectingTarget; the last stage stays current without raising
		/// requiredRankCount.
		/// </summary>
		void SetNextRankTarget(List<int> dropIDs)
		{
			preRankTarget.Add(rankTarget);
			dropIDs.Add(rankTarget.DropID);
			if (rankTarget.NextTarget <= 0)
			{
				return;
			}

			rankTarget = _tables.TbRankTargets.GetOrDefault(rankTarget.NextTarget);
			requiredRankCount += rankTarget.TokenRequired;
			if (requiredRankCount <= RankTargetCount[rankInit.TokenID])
			{
				SetNextRankTarget(dropIDs);
			}
		}
		
		public int GetAllRankTarget()
		{
			if (rankInit != null)
			{
				if (!RankTargetCount.TryGetValue(rankInit.TokenID, out var value))
					return 0;
				return value;
			}
			return 0;
		}
		
		/// <summary>
		/// Same walk as GetCurCollectingTarget, over the rank chain. Example: costs 10, 20, 30 with
		/// 35 score give 5 points into stage 3.
		/// </summary>
		public int GetCurRankTarget()
		{
			if (rankInit != null)
			{
				var nextRequired = 0;
				var curID = rankInit.TargetList[0];
				var tempCurTarget = _tables.TbRankTargets.GetOrDefault(curID);
				if (rankTarget.TaskID != curID)
				{
					nextRequired += tempCurTarget.TokenRequired;
					RankTargetCount.TryGetValue(rankInit.TokenID, out var count);
					while (tempCurTarget != null && nextRequired <= count)
					{
						tempCurTarget = _tables.TbRankTargets.GetOrDefault(tempCurTarget.NextTarget);
						if (tempCurTarget.NextTarget <= 0)
						{
							if (tempCurTarget.NextTarget == 0)
							{
								Debug.LogError("RankTargets NextTarget == 0");
							}

							break;
						}

						nextRequired += tempCurTarget.TokenRequired;
						if (nextRequired > count)
						{
							nextRequired -= tempCurTarget.TokenRequired;
							break;
						}
					}
				}

				return GetAllRankTarget() - nextRequired;
			}
			return 0;
		}

		/// <summary>
		/// Requires rankInit to be loaded whenever rankTarget is set; it accepts only progress
		/// tagged with the current rank config id.
		/// </summary>
		public void AddRankTarget(int id, int progress)
		{
			if (rankTarget == null || id != rankInit.ID)
			{
				return;
			}

			AddRankTarget(progress);
		}

#endregion

		public int GetEtDropAfterDropDic(int id)
		{
			if (!ETDropAfterDropDic.TryGetValue(id, out int count))
				return 0;
			return count;
		}
		
		public int GetWheelLevelCount(int id)
		{
			if (!WheelLevelCount.TryGetValue(id, out int count))
				return 0;
			return count;
		}

		public DateTime GetCollectingTargetEndTime()
		{
			return GetEventEndTime(collectingTargetEvent.ID);
		}
		
		/// <summary>
		/// End time by time definition. LimitedTime uses its configured end, FixedTime the stored
		/// end, UserRegistration the account creation plus EndTime seconds, and any other kind
		/// falls back to now. A limited-time record set by GMSetEvent takes precedence: its own
		/// start plus the configured window length. The event id must exist in the table.
		/// </summary>
		public DateTime GetEventEndTime(int eventId)
		{
			FishingEvent targetData = _tables.TbFishingEvent.GetOrDefault(eventId);
			DateTime endTime = ZZTimeHelper.UtcNow().UtcNowOffset();

			if(targetData.TimeDefinition is LimitedTime)
			{
				endTime = GlobalUtils.TryParseDateTime(((LimitedTime)targetData.TimeDefinition).EndTime, ZZTimeHelper.UtcNow()).UtcNowOffset();
			}
			else if(targetData.TimeDefinition is FixedTime)
			{
				if(fixedTimeEventDic.TryGetValue(targetData.ID, out var fixedTime))
				{
					endTime = GlobalUtils.TryParseDateTime(fixedTime.endTime, ZZTimeHelper.UtcNow().UtcNowOffset());
				}
			}
			else if(targetData.TimeDefinition is Weekly)
			{
				// 针对每周的情况计算
				var weekday = ZZTimeHelper.UtcNow().UtcNowOffset().Date;
				var weekly = (Weekly) targetData.TimeDefinition;
				// 计算距离weekly.StartTime多久
				var num = (int) weekday.DayOfWeek - weekly.StartTime;
				if (num < 0)
				{
					num = -num;
				}
				else
				{
					num = 7 - num;
				}
				// 只计算到天
				endTime = weekday.AddDays(num);
			}
			else if(targetData.TimeDefinition is UserRegistration)
			{
				var registration = (UserRegistration) targetData.TimeDefinition;

				endTime = GContext.container.Resolve<IUserService>().CreateTime.AddSeconds(registration.EndTime).UtcNowOffset();
			}

			if(limitedTimeEventDic.TryGetValue(targetData.ID,out var limitTime))
			{
				var limit = (LimitedTime) targetData.TimeDefinition;
				var utcNow = ZZTimeHelper.UtcNow();
				endTime = GlobalUtils.TryParseDateTime(limitTime.startTime, utcNow.UtcNowOffset())
				          .Add(GlobalUtils.TryParseDateTime(limit.EndTime, utcNow)
				               -GlobalUtils.TryParseDateTime(limit.StartTime, utcNow));
			}

			return endTime;
		}

		public EventTargetExtraDrop GetEventTargetExtraDrop()
		{
			if (collectingTargetInit != null)
			{
				return collectingTargetInit.FishingExtraDrop;
			}

			return null;
		}
		
		#region Rank

		/// <summary>
		/// 转盘活动的剩余免费抽奖次数
		/// </summary>
		public int freecount;
		
		/// <summary>
		/// Same resume-or-reset rule as InitCollectingTarget, using RankTargetCount key 0 as the
		/// owning event id. It also guarantees that the token key exists and pushes the score once
		/// rank is open. An empty target list clears rankTarget, which keeps IsOpenRank false.
		/// </summary>
		private void InitRankTarget()
		{
			if (!RankTargetCount.ContainsKey(0))
			{
				RankTargetCount[0] = 0;
			}

			if (rankInit != null && rankInit.TargetList.Count > 0)
			{
				rankTarget = _tables.TbRankTargets.GetOrDefault(rankInit.TargetList[0]);
				requiredRankCount = rankTarget.TokenRequired;
				if (rankTarget != null && rankEvent.ID == RankTargetCount[0])
				{
					RankTargetCount.TryGetValue(rankInit.TokenID, out var count);
					while (rankTarget != null && rankTarget.NextTarget > 0 && requiredRankCount <= count)
					{
						rankTarget = _tables.TbRankTargets.GetOrDefault(rankTarget.NextTarget);
						requiredRankCount += rankTarget.TokenRequired;
						RankTargetCount.TryGetValue(rankInit.TokenID, out count);
					}
				}
				else
				{
					RankTargetCount.Clear();
					RankTargetCount[0] = rankEvent.ID;
				}

				if (!RankTargetCount.ContainsKey(rankInit.TokenID))
				{
					RankTargetCount[rankInit.TokenID] = 0;
				}

				if (IsOpenRank())
				{
					GContext.container.Resolve<LeadboardData>().UpdateScore(RankTargetCount[rankInit.TokenID]);
				}
			}
			else
			{
				rankTarget = null;
			}
		}
		
		public DateTime GetRankEndTime()
		{
			return GetEventEndTime(rankEvent.ID);
		}

		/// <summary>
		/// Rank counts as open once the score reaches UnlockPoint; with UnlockPoint 100, a score of
		/// 99 is closed and 100 is open.
		/// </summary>
		public bool IsOpenRank()
		{
			return rankTarget != null && rankInit != null && !(GetAllRankTarget() < rankInit.UnlockPoint);
		}

		#endregion
		
		#region Turntable

		/// <summary>
		/// Resumes at the highest level that has stored points, with the reserved negative keys
		/// lifted to 1. Example: keys {-1, -2, 3} resume at level 3, and {-1, -2} resume at level
		/// 1. With no counts it starts at the first table row.
		/// </summary>
		void InitWheelLevel()
		{
			if (wheelInit != null)
			{
				if (WheelLevelCount.Count > 0)
				{
					var maxk = WheelLevelCount.Keys.Max();
					maxk = maxk < 1 ? 1 : maxk;
					wheelLevel = _tables.TbWheelLevel.GetOrDefault(maxk);
				}
				else
				{
					wheelLevel = _tables.TbWheelLevel.DataList[0];
				}

				if (wheelLevel != null)
				{
					// 添加红点显示
					GContext.container.Resolve<PlayerShopData>().TurntableRed();
				}
			}
		}

		/// <summary>
		/// For weekly wheels, key -1 holds the day of year of the next reset day, computed like
		/// GetEventEndTime. TryAdd seeds it on the first check without resetting. When the computed
		/// day changes, the wheel restarts at level 1 with no points and no free spins.
		/// </summary>
		public void CheckTurntable()
		{
			if (turntableEvent.TimeDefinition is Weekly)
			{
				var weekday = ZZTimeHelper.UtcNow().UtcNowOffset().Date;
				var weekly = (Weekly) turntableEvent.TimeDefinition;
				// 计算距离weekly.StartTime多久
				var num = (int) weekday.DayOfWeek - weekly.StartTime; 
				if (num < 0)
				{
					num = -num;
				}
				else
				{
					num = 7 - num;
				}

				var nextDay = weekday.AddDays(num);
				// 只计算到天
				WheelLevelCount.TryAdd(-1, nextDay.DayOfYear);
				WheelLevelCount.TryAdd(-2, 0);
				PlayFabMgr.Instance.UpdateUserDataValue("WheelLevelCount", JsonMapper.ToJson(WheelLevelCount));
				if (WheelLevelCount[-1] != nextDay.DayOfYear)
				{
					WheelLevelCount.Clear();
					WheelLevelCount[-1] = nextDay.DayOfYear;
					WheelLevelCount[-2] = 0;
					freecount = 0;
					wheelLevel = _tables.TbWheelLevel.GetOrDefault(1);
					UpdateTurnTableData();
				}
			}
		}

		public void UpdateTurnTableData()
		{
			PlayFabMgr.Instance.UpdateUserDataValue("WheelLevelCount", JsonMapper.ToJson(WheelLevelCount));
			PlayFabMgr.Instance.UpdateUserDataValue("WheelLevelFreeCount", freecount.ToString());
		}

		/// <summary>
		/// Takes one item from the drop and multiplies its count. With doAdd false the scaled item
		/// is only returned and not granted.
		/// </summary>
		public ItemData UpdateWheel(int dropId,int magnification, bool doAdd = true)
		{
			var added = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(dropId);
			added.count *= magnification;

			if(doAdd)
			{
				GContext.container.Resolve<PlayerItemData>().AddItem(added, false);
			}
			
			return added;
		}

		/// <summary>
		/// Example: score 5 with multiplier 3 adds 15 points, WheelOperateCount + 1 and
		/// AllWheelOperateCount + 3.
		/// </summary>
		public void AddIncreaseScore(int score, int multiplier)
		{
			IncreaseScore(score*multiplier);
			++WheelOperateCount;
			PlayFabMgr.Instance.UpdateUserDataValue("WheelOperateCount", WheelOperateCount.ToString());
			AllWheelOperateCount += multiplier;
			PlayFabMgr.Instance.UpdateUserDataValue("AllWheelOperateCount", AllWheelOperateCount.ToString());
		}

		/// <summary>
		/// Adds points to the current level. Reaching NextLevelPoint hands off to
		/// IncreaseWheelLevel, which persists; otherwise the counts are persisted here. wheelLevel
		/// must be set.
		/// </summary>
		public void IncreaseScore(int score)
		{
			var num = GetWheelLevelCount(wheelLevel.Level);
			num += score;
			WheelLevelCount[wheelLevel.Level] = num;
			if (num >= wheelLevel.NextLevelPoint)
			{
				IncreaseWheelLevel();
			}
			else
			{
				PlayFabMgr.Instance.UpdateUserDataValue("WheelLevelCount", JsonMapper.ToJson(WheelLevelCount));
			}
		}
		
		/// <summary>
		/// Negative counts are logged as a spend of item 6002 before being applied; the result
		/// never goes below 0, so 1 plus -3 gives 0.
		/// </summary>
		public void AddFreecount(int count)
		{
		    if(count < 0)
		    {
			using(var ge = GEvent.GameEvent("item_change"))
			{
			    ge.AddContent("item_id", 6002)
			      .AddContent("state_info", "cost")
			      .AddContent("change_num", count);
			}
		    }
		    
			freecount += count;
			if (freecount < 0)
			{
				freecount = 0;
			}

			PlayFabMgr.Instance.UpdateUserDataValue("WheelLevelFreeCount", freecount.ToString());
		}

		/// <summary>
		/// Carries surplus points up through the levels, recording each passed level as full. It
		/// stops at the last level (NextLevel &lt;= 0 or pointing to itself) or at a NextLevelPoint
		/// of -1. Example: thresholds 100 and 150 with 270 points store 100 and 150 and leave 20 on
		/// level 3.
		/// </summary>
		public void IncreaseWheelLevel()
		{
			if (wheelLevel != null)
			{
				var num = GetWheelLevelCount(wheelLevel.Level);
				var point = wheelLevel.NextLevelPoint;
				while (wheelLevel.NextLevel > 0 && wheelLevel.NextLevel != wheelLevel.Level && num >= point && point != -1)
				{
					WheelLevelCount[wheelLevel.Level] = wheelLevel.NextLevelPoint;
					wheelLevel = _tables.TbWheelLevel.GetOrDefault(wheelLevel.NextLevel);
					num -= point;
					point = wheelLevel.NextLevelPoint;
				}

				WheelLevelCount[wheelLevel.Level] = num;
				GContext.container.Resolve<PlayerShopData>().TurntableRed();
				PlayFabMgr.Instance.UpdateUserDataValue("WheelLevelCount", JsonMapper.ToJson(WheelLevelCount));
			}
		}

		public DateTime GetTurntableEndTime()
		{
			return GetEventEndTime(turntableEvent.ID);
		}

		/// <summary>
		/// Routes a pack event by the PackType of its EventPackManager row; unknown types are only
		/// logged.
		/// </summary>
		private void SetEventPackData(FishingEvent t)
		{
			int a = _tables.TbEventPackManager[t.RedirectID].PackType;
			switch ((PackType) a)
			{
				case PackType.ThreeChoseOne:
					ActivateThreeChoseOnePack(t);
					break;
				case PackType.PiggyBank:
					ActivatePiggyBankPack(t);
					break;
				case PackType.Barrgin:
					ActiavteBargainPack(t);
					break;
				case PackType.RodSelection:
					ActivateRodSelectionPack(t);
					break;
				case PackType.CustomSelection:
					ActivateSelectionPack(t);
					break;
				case PackType.Pack1A1:
					SetPack1A1(t);
					break;
				default:
					Debug.Log($"Pack Type {a} of event {t.ID} unrecognized.");
					break;
			}
		}

		private void ActivateThreeChoseOnePack(FishingEvent t)
		{
			EventPackData eventPackData = GContext.container.Resolve<EventPackData>();
			var eventPackManager = GContext.container.Resolve<Tables>().TbEventPackManager.DataMap[t.RedirectID];
			var isUpdated = eventPackData.UpdateEventData(t);
			// Shows the popup only when purchases remain under MaxCount and UpdateEventData
			// reports that this activation changed the data.
			if (eventPackData.PurchaseCount < eventPackManager.MaxCount && isUpdated)
			{
				GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(t.ID, UITypes.GiftPopupPanel_9, eventPackManager.PackType, true);
			}
		}

		private void ActivatePiggyBankPack(FishingEvent t)
		{
			PiggyBankPackData eventPackData = GContext.container.Resolve<PiggyBankPackData>();
			eventPackData.UpdateData(t);
		}
		
		private void ActiavteBargainPack(FishingEvent t)
		{
			BargainPackData eventPackData = GContext.container.Resolve<BargainPackData>();
			eventPackData.UpdateData(t);
		}

		private void ActivateRodSelectionPack(FishingEvent t)
		{
			var eventPackData = GContext.container.Resolve<RodSelectionPackData>();
			var isUpdated = eventPackData.UpdateData(t);
			if (eventPackData.IsPackActivated && isUpdated)
			{
				var packType = _tables.TbEventPackManager[eventPackData.RedirectID].PackType;
				GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(t.ID, UITypes.GiftRodSelectionPopupPanel, packType, true);
			}
		}

		private void ActivateSelectionPack(FishingEvent t)
		{
			var eventPackData = GContext.container.Resolve<SelectionPackData>();
			var isUpdated = eventPackData.UpdateData(t);
			if (eventPackData.IsPackActivated && isUpdated)
			{
				var packType = _tables.TbEventPackManager[eventPackData.RedirectID].PackType;
				GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(t.ID, UITypes.GiftSelectionPanel, packType, true);
			}
		}

		public int curActivateItemId { get; set; }
		
		/// <summary>
		/// With chance CommercialFishParam (0.3 gives about 30%), returns the activation item of an
		/// active piggy bank, or else of an active bargain pack. Returns 0 when the roll fails or
		/// neither applies.
		/// </summary>
		public int GetActivateItemId()
		{
			if(Random.Range(0f,1f) <= _tables.TbGlobalConfig.CommercialFishParam)
			{
				var commerciale = GContext.container.Resolve<PiggyBankPackData>();
				if(commerciale.DoNeedUpdate && commerciale.IsWithinEventTime)
				{
					return commerciale.ActivateItemId;
				}
				
				var bargain = GContext.container.Resolve<BargainPackData>();
				if(bargain.DoNeedTrigger && bargain.IsWithinEventTime)
				{
					return bargain.ActivateItemId;
				}
			}
			
			return 0;
		}

		/// <summary>
		/// Forwards fish progress to both commercial packs, skipping any the container does not
		/// return.
		/// </summary>
		public void AddProgress(int fishTier, int magnification)
		{
			var commerciale = GContext.container.Resolve<PiggyBankPackData>();
			if(commerciale != null) commerciale.AddProgress(fishTier, magnification);
			
			var bargain = GContext.container.Resolve<BargainPackData>();
			if(bargain != null) bargain.AddProgress(fishTier, magnification);
		}

		#endregion
		
		public void Dispose()
		{
			disposable?.Dispose();
			disposable = null;
		}
	}

	#region Transition 

        public partial class FishingEventData
	{
		/// <summary>
		/// Subscription to ConditionTypeEvent made in Init and released by Dispose.
		/// </summary>
		private IDisposable disposable;
		/// <summary>
		/// Cumulative token cost up to and including the current collecting stage, which is the
		/// total that completes it.
		/// </summary>
		private int requiredCount;
		/// <summary>
		/// Cumulative score threshold of the current rank stage.
		/// </summary>
		private int requiredRankCount;

		private const string TransitionDataKey = "TransitionData";	// 活动结算存档
		public Dictionary<int, TransitionData> curTransitionData { get; private set; } = new Dictionary<int, TransitionData>();  // 活动结算缓存
		/// <summary>
		/// Maps an event id to the item count saved for conversion when that event ends.
		/// </summary>
		private Dictionary<int, int> transitionDataDic = new Dictionary<int, int>();    // 缓存id对应的item数量

		/// <summary>
		/// Ignores ids &lt;= 0; otherwise it overwrites the saved count and persists the whole map.
		/// </summary>
		public void SaveTransitionData(int eventId, int count)
		{
			if (eventId > 0)
			{
				transitionDataDic[eventId] = count;
				SaveTransitionData();
			}
		}

		private void SaveTransitionData()
		{
			var value = JsonConvert.SerializeObject(transitionDataDic);
			PlayFabMgr.Instance.UpdateUserDataValue(TransitionDataKey, value);
		}

		// 存储各类型活动结算缓存
		// 每次活动结束都会存进去，然后这个字典清空，开始一次新的累积
		// 每开启结算面板将这次结算数据加载进来，这样就不会影响到最新活动
		private void InitTransitionDataDic()
		{
			GetTransition4Data();
			GetTransition7Data();
		}
		
		/// <summary>
		/// PVP专属结算队列
		/// </summary>
		private void GetTransitionDataPVP(int subType = 0)
		{
			FishingEvent tempFishingEvent = null;
			if (transitionDataDic != null)
			{
				foreach (var pair in transitionDataDic)
				{
					var fe = _tables.TbFishingEvent.GetOrDefault(pair.Key);
					if (fe != null)
					{
						if (subType == fe.SubType || subType == 0)
						{
							if (fe.Type == (int)TriggerEvent.EventType.PVP && !Condition(fe))
							{
								tempFishingEvent = fe;
								if (transitionDataDic[tempFishingEvent.ID] > 0)
								{
									var eventCycleItem =
										_tables.TbPvpEventCycleItem.DataList.Find(x => x.Type == fe.Type
										                                               && x.SubType == fe.SubType);
									if (eventCycleItem == null)
										break;
									SetTransitionData(tempFishingEvent.ID, eventCycleItem.EventName_l10n_key,
										eventCycleItem.ItemId,
										eventCycleItem.EventEndSettlement);
									return;
								}
								else
								{
									// 如果活动转换所需道具个数存在，且为0，那么移除字典对象，不再显示
									transitionDataDic.Remove(tempFishingEvent.ID);
									SaveTransitionData();
									return;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 when the event or its PVP cycle row is missing.
		/// </summary>
		public int GetInitWelcomeGiftPVP(int eventID)
		{
			int value = 0;
			if (eventID > 0)
			{
				FishingEvent fe = _tables.TbFishingEvent.GetOrDefault(eventID);
				if (fe != null)
				{
					var data = _tables.TbPvpEventCycleItem.DataList.Find(x => x.Type == fe.Type && x.SubType == fe.SubType);
					if (data != null)
					{
						value = data.WelcomeGift;
					}
				}
			}

			return value;
		}
		
		/// <summary>
		/// Falls back to 10 when the event or its PVP cycle row is missing.
		/// </summary>
		public int GetRedDotPVP(int eventID)
		{
			int value = 10;
			if (eventID > 0)
			{
				FishingEvent fe = _tables.TbFishingEvent.GetOrDefault(eventID);
				if (fe != null)
				{
					var data = _tables.TbPvpEventCycleItem.DataList.Find(x => x.Type == fe.Type && x.SubType == fe.SubType);
					if (data != null)
					{
						value = data.RedDot;
					}
				}
			}

			return value;
		}

		// 存储各type为4的活动结算缓存
		private void GetTransition4Data()
		{
			FishingEvent tempFishingEvent = null;
			if (transitionDataDic != null)
			{
				foreach (var pair in transitionDataDic)
				{
					var fe = _tables.TbFishingEvent.GetOrDefault(pair.Key);
					if (fe != null && fe.Type == 4 && !Condition(fe))
					{
						tempFishingEvent = fe;
						if (transitionDataDic[tempFishingEvent.ID] > 0)
						{
							var eventCycleItem =
								_tables.TbFishingEventCycleItem.DataList.Find(x => x.Type == fe.Type
																				   && x.SubType == fe.SubType
																				   && x.RedirectID == fe.RedirectID);
							if (eventCycleItem == null)
								break;
							SetTransitionData(tempFishingEvent.ID, eventCycleItem.EventName_l10n_key, eventCycleItem.ItemId,
								eventCycleItem.EventEndSettlement);
							return;
						}
						else
						{
							// 如果活动转换所需道具个数存在，且为0，那么移除字典对象，不再显示
							transitionDataDic.Remove(tempFishingEvent.ID);
							SaveTransitionData();
							return;
						}
					}
				}
			}
		}

		// 存储各type为7的活动结算缓存
		private void GetTransition7Data()
		{
			FishingEvent tempFishingEvent = null;
			if (transitionDataDic != null)
			{
				foreach (var pair in transitionDataDic)
				{
					var fe = _tables.TbFishingEvent.GetOrDefault(pair.Key);
					if (fe != null && fe.Type == 7 && !Condition(fe))
					{
						tempFishingEvent = fe;
						if (transitionDataDic[tempFishingEvent.ID] > 0)
						{
							var eventCycleItem =
								_tables.TbFishingEventCycleItem2.GetOrDefault(fe.RedirectID);
							if (eventCycleItem == null)
								break;
							SetTransitionData(tempFishingEvent.ID, eventCycleItem.EventName_l10n_key,
								eventCycleItem.ItemId,
								eventCycleItem.EventEndSettlement);
							return;
						}
						else
						{
							// 如果活动转换所需道具个数存在，且为0，那么移除字典对象，不再显示
							transitionDataDic.Remove(tempFishingEvent.ID);
							SaveTransitionData();
							return;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// EventEndSettlement[0] is the target item and [1] the per-item rate; 12 saved items at
		/// rate 5 give 60. A target id of 1002 is passed through GetExtraCoinMag. The saved count
		/// stays in transitionDataDic until ClearTransitionData.
		/// </summary>
		private void SetTransitionData(int eventID, string eventName, int itemId, List<int> EventEndSettlement)
		{
			TransitionData transitionData = new TransitionData();
			transitionData.eventID = eventID;
			transitionData.eventName = eventName;
			transitionData.sourceItemID = itemId;
			transitionData.sourceCount = transitionDataDic[eventID];
			transitionData.targetItemID = EventEndSettlement[0];
			int targetCount = transitionDataDic[eventID] * EventEndSettlement[1];
			if(transitionData.targetItemID == 1002)
			{
				targetCount = GContext.container.Resolve<PlayerItemData>().GetExtraCoinMag(targetCount);
			}
			transitionData.targetCount = targetCount;
			curTransitionData[eventID] = transitionData;
			GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(eventID, UITypes.EventConvertedPopupPanel, 0, true);
		}

		// 将当前的缓存数据从活动转换字典curTransitionData中移除
		public void ClearTransitionData(TransitionData transitionData)
		{
			curTransitionData.Remove(transitionData.eventID);
			// 并将对应活动字典中的对应活动缓存道具数量移除
			if (transitionDataDic != null && transitionDataDic.ContainsKey(transitionData.eventID))
			{
				using (var ge = GEvent.GameEvent("cycle_item_redemption"))
				{
					ge.AddContent("event_id", transitionData.eventID)
					  .AddContent("charge_count", GContext.container.Resolve<PlayerShopData>().GetBuyPaymentAmount())
					  .AddContent("item_id", transitionData.sourceItemID)
					  .AddContent("item_count", transitionData.sourceCount)
					  .AddContent("change_item", transitionData.targetItemID)
					  .AddContent("change_count", transitionData.targetCount);
				}
				transitionDataDic.Remove(transitionData.eventID);
				SaveTransitionData();
			}
		}

		/// <summary>
		/// Matches the cycle row on type, subtype and RedirectID; returns 0 when there is no match.
		/// </summary>
		public int GetInitWelcomeGift(int eventID)
		{
			int value = 0;
			if (eventID > 0)
			{
				FishingEvent fe = _tables.TbFishingEvent.GetOrDefault(eventID);
				if (fe != null)
				{
					var data = _tables.TbFishingEventCycleItem.DataList.Find(x => x.Type == fe.Type && x.SubType == fe.SubType && x.RedirectID == fe.RedirectID);
					if (data != null)
					{
						value = data.WelcomeGift;
					}
				}
			}

			return value;
		}
		
		public int GetRedDot(int eventID)
		{
			int value = 10;
			if (eventID > 0)
			{
				FishingEvent fe = _tables.TbFishingEvent.GetOrDefault(eventID);
				if (fe != null)
				{
					var data = _tables.TbFishingEventCycleItem.DataList.Find(x => x.Type == fe.Type && x.SubType == fe.SubType && x.RedirectID == fe.RedirectID);
					if (data != null)
					{
						value = data.RedDot;
					}
				}
			}

			return value;
		}

		/// <summary>
		/// Records a pack purchase for a LimitedTime event that has more than one second left.
		/// Unlike the other time checks, it parses EndTime with DateTime.Parse, which throws on bad
		/// input. The counter it touches depends on event type, subtype and pack type, and
		/// TargetEvent is published after any in-window purchase.
		/// </summary>
		public void OnBuyEventPack(int eventID)
		{
			var costEvent = _tables.TbFishingEvent.GetOrDefault(eventID);
			if (costEvent != null && (costEvent.TimeDefinition is LimitedTime))
			{
				// 如果在活动时间内
				if ((DateTime.Parse(((costEvent.TimeDefinition as LimitedTime)).EndTime) - ZZTimeHelper.UtcNow()).TotalSeconds > 1)
				{
					if (costEvent.Type == (int)TriggerEvent.EventType.Activity)
					{
						if (costEvent.SubType == (int)TriggerEvent.ActivitySubStype.CollectingTarget)
						{
							AddCollectingTargetCount();
						}
						else if (costEvent.SubType == (int)TriggerEvent.ActivitySubStype.EventPackage)
						{

							int value = _tables.TbEventPackManager[costEvent.RedirectID].PackType;
							switch ((PackType)value)
							{
								case PackType.ThreeChoseOne:
									GContext.container.Resolve<EventPackData>().AddPurchaceCount();
									break;
								case PackType.PiggyBank:
									GContext.container.Resolve<PiggyBankPackData>().AddPurchase();
									break;
								case PackType.Barrgin:
									GContext.container.Resolve<BargainPackData>().AddPurchase();
									break;
								case PackType.RodSelection:
									GContext.container.Resolve<RodSelectionPackData>().AddPurchase();
									break;
								case PackType.CustomSelection:
									GContext.container.Resolve<SelectionPackData>().AddPurchase();
									break;
								case PackType.Pack1A1:
									SetPack1A1Index(1);
									break;
							}
						}
					}
					else if (costEvent.Type == (int)TriggerEvent.EventType.BossEvent)
					{
						if (costEvent.SubType == (int)TriggerEvent.BossEventSubType.Pack1A2)
						{
							SetPack1A2Index();
						}
						else if (costEvent.SubType == (int)TriggerEvent.BossEventSubType.ThanksGiving)
						{
							ThanksGivingPackData.OnBuySuccess();
						}
					}
					else if (costEvent.Type == (int)TriggerEvent.EventType.MergeGame)
					{
						switch ((MergeGameSubType)costEvent.SubType)
						{
							case MergeGameSubType.NewYearShootingRange:
								var shootingData = GContext.container.Resolve<EventShootingRangeData>();
								if (shootingData.IsChainPackDepleted)
									break;
								shootingData.OnBuySuccess();
								break;

							case MergeGameSubType.NewYrearFishBreak:
								var chainPackData = EventBreakAct.ChainPackData;
								if (chainPackData.IsChainPackDepleted)
									break;
								chainPackData.OnBuySuccess();
								break;
						}
					}

					GContext.Publish(new TargetEvent(costEvent.ID, costEvent.Type, costEvent.SubType));
				}
			}
		}

		#region 1A1

		/// <summary>
		/// Loads cached data lazily and offers the face popup before the same-event check. A new
		/// event id starts fresh state at index 0 with the current price level and map, and turns
		/// the red dot off.
		/// </summary>
		public void SetPack1A1(FishingEvent t)
		{
			if (Pack1A1Data == null)
			{
				string value = PlayFabMgr.Instance.GetLocalData("Pack1A1Data");
				if (value != null)
				{
					Pack1A1Data = JsonConvert.DeserializeObject<TriggerPackBuyData>(value);
				}
			}

			var packManager = _tables.TbEventPackManager.DataMap[t.RedirectID];
			GiftFace1A1(packManager.PackType, t.ID);
			if (Pack1A1Data != null && Pack1A1Data.lastID == t.ID)
			{
				return;
			}

			Pack1A1Data = new TriggerPackBuyData
			{
				ID = packManager.ID,
				lastID = t.ID,
				index = 0,
				vipLevel = GContext.container.Resolve<PlayerData>().PriceLv,
				mapID = (int) GContext.container.Resolve<PlayerData>().lastMapId
			};
			RedPointManager.Instance.SetRedPointState("Home.OneOne", false, 0);
			PlayFabMgr.Instance.UpdateUserDataValue("Pack1A1Data", JsonMapper.ToJson(Pack1A1Data));
		}

		/// <summary>
		/// 是否显示全部Face图标
		/// </summary>
		private bool isFace;

		/// <summary>
		/// Suppressed once GetPack1A1Index has been called. Otherwise it shows while no data
		/// exists, the index is below 2, or the stored data belongs to another event.
		/// </summary>
		private void GiftFace1A1(int packType, int eventID)
		{
			if (isFace)
				return;
			if (Pack1A1Data == null || Pack1A1Data.index < 2 || Pack1A1Data.lastID != eventID)
			{
				GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(eventID, UITypes.GiftPopupPanel_10, packType, true);
			}
		}

		/// <summary>
		/// The index can only stay the same or move forward. Reaching 2 publishes completion, and
		/// the red dot is on exactly when the index is 1.
		/// </summary>
		public void SetPack1A1Index(int index)
		{
			if (Pack1A1Data == null || index < Pack1A1Data.index)
			{
				return;
			}

			Pack1A1Data.index = index;
			if (Pack1A1Data.index >= 2)
			{
				GContext.Publish(new TargetEvent(Pack1A1Data.lastID, 3, 8));
			}

			RedPointManager.Instance.SetRedPointState("Home.OneOne", Pack1A1Data.index == 1, 0);
			PlayFabMgr.Instance.UpdateUserDataValue("Pack1A1Data", JsonMapper.ToJson(Pack1A1Data));
		}

		/// <summary>
		/// Also disables further 1A1 face popups; 100 is returned when no data exists.
		/// </summary>
		public int GetPack1A1Index()
		{
			isFace = true;
			if (Pack1A1Data == null)
			{
				return 100;
			}

			return Pack1A1Data.index;
		}

		public EventPackManager Get1A1EventPackManager()
		{
			if (Pack1A1Data == null)
			{
				return null;
			}

			return _tables.TbEventPackManager.DataMap[Pack1A1Data.ID];
		}

		public DateTime GetEvent1A1EndTime()
		{
			if (Pack1A1Data == null)
				return ZZTimeHelper.UtcNow().UtcNowOffset();
			return GetEventEndTime(Pack1A1Data.lastID);
		}

		#endregion

		#region 1A2

		/// <summary>
		/// 是否显示全部Face图标
		/// </summary>
		private bool isFace12;

		/// <summary>
		/// Same flow as SetPack1A1. New data also picks the destination rod and turns the red dot
		/// off.
		/// </summary>
		public void SetPack1A2(FishingEvent t)
		{
			if (Pack1A2Data == null)
			{
				string value = PlayFabMgr.Instance.GetLocalData("Pack1A2Data");
				if (value != null)
				{
					Pack1A2Data = JsonConvert.DeserializeObject<Pack1A2Data>(value);
				}
			}

			var packManager = _tables.TbEventPackManager.DataMap[t.RedirectID];
			GiftFace1A2(packManager, t.ID);
			if (Pack1A2Data != null && Pack1A2Data.lastID == t.ID)
			{
				return;
			}

			Pack1A2Data = new Pack1A2Data(packManager.ID, t.ID, GContext.container.Resolve<PlayerData>().PriceLv);
			SetRodDstId();
			RedPointManager.Instance.SetRedPointState("Home.OneTwo", false, 0);
			PlayFabMgr.Instance.UpdateUserDataValue("Pack1A2Data", JsonMapper.ToJson(Pack1A2Data));
		}

		/// <summary>
		/// From the source item's drop list, chooses the rod with the highest level the player
		/// holds; on ties the earlier rod is kept. If every level reported is below 0, rodDstId is
		/// left unset.
		/// </summary>
		private void SetRodDstId()
		{
			Pack1A2Data.rodSrcId = 330040000;
			var srcItem = _tables.TbItem.GetOrDefault(Pack1A2Data.rodSrcId);
			var rodList = _tables.TbDrop.GetOrDefault(srcItem.RedirectID).DropList.DropIDList;
			int maxLv = -1;
			var playerFishData = GContext.container.Resolve<PlayerFishData>();
			for (int i = 0; i < rodList.Count; i++)
			{
				var lv = playerFishData.GetRodLevel(rodList[i]);
				if (lv > maxLv)
				{
					maxLv = lv;
					Pack1A2Data.rodDstId = rodList[i];
				}
			}
		}

		/// <summary>
		/// Shows while no data exists, the stored data is for another event, or packs remain at the
		/// stored VIP level; 3 packs with index 3 show nothing.
		/// </summary>
		private void GiftFace1A2(EventPackManager packManager, int eventID)
		{
			if (isFace12)
				return;
			if (Pack1A2Data == null)
			{
				GContext.container.Resolve<IFaceUIService>()
					.AddGiftFaceUI(eventID, UITypes.GiftPopupPanel_11, packManager.PackType, true);
				return;
			}

			var packs = packManager.VIPPackList[Pack1A2Data.vipLevel];
			if (Pack1A2Data.lastID != eventID || packs.Count > Pack1A2Data.index)
			{
				GContext.container.Resolve<IFaceUIService>()
					.AddGiftFaceUI(eventID, UITypes.GiftPopupPanel_11, packManager.PackType, true);
			}
		}

		/// <summary>
		/// Each purchase moves to the next pack in the chain; the red dot follows the new index.
		/// </summary>
		public void SetPack1A2Index()
		{
			if (Pack1A2Data == null)
			{
				return;
			}

			++Pack1A2Data.index;
			PlayFabMgr.Instance.UpdateUserDataValue("Pack1A2Data", JsonMapper.ToJson(Pack1A2Data));
			SetChainPackRed();
		}
		
		private void SetChainPackRed() {
            // The red dot marks a next pack with no IAP entry. Once the index passes the end of
            // the list, completion is published and the dot goes off.
            bool isNotBuy = false;
            var packList = Get1A2EventPackManager().VIPPackList[Pack1A2Data.vipLevel];
            if (packList.Count > Pack1A2Data.index) {
                var pack = _tables.TbPack.GetOrDefault(packList[Pack1A2Data.index]);
                isNotBuy = _tables.TbIAPItemList.GetOrDefault(pack.IAPID) == null;    // 如果这次没买则有小红点
            } else {
                GContext.Publish(new TargetEvent(Pack1A2Data.lastID, 6, 1));
            }
            RedPointManager.Instance.SetRedPointState("Home.OneTwo", isNotBuy, 0);
        }

		/// <summary>
		/// Also disables further 1A2 face popups; 100 is returned when no data exists.
		/// </summary>
		public int GetPack1A2Index()
		{
			isFace12 = true;
			if (Pack1A2Data == null)
			{
				return 100;
			}

			return Pack1A2Data.index;
		}

		public EventPackManager Get1A2EventPackManager()
		{
			if (Pack1A2Data == null)
			{
				return null;
			}

			return _tables.TbEventPackManager.DataMap[Pack1A2Data.ID];
		}

		public DateTime GetEvent1A2EndTime()
		{
			if (Pack1A2Data == null)
				return ZZTimeHelper.UtcNow().UtcNowOffset();
			return GetEventEndTime(Pack1A2Data.lastID);
		}

		/// <summary>
		/// Swaps the placeholder rod in the drop for the rod chosen by SetRodDstId, changing the
		/// returned list in place.
		/// </summary>
		public List<ItemData> Get1A2ItemDatasBuyPack(int dropID)
		{
			var itemList = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(dropID, -1);
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i].id == Pack1A2Data.rodSrcId)
				{
					itemList[i].id = Pack1A2Data.rodDstId;
				}
			}

			return itemList;
		}

		#endregion

		#region PVP

		public DuelData duelData { get; private set; }

		public int PVPToken { get; private set; }

		/// <summary>
		/// 0 means no pending popup, 1 a rank-up and 2 a rank-down.
		/// </summary>
		private int rankTierChangeState;
		private EventSolomain rankTierChangeSolomain;

		public void SetRankTierChange(bool isUp, EventSolomain eventSolomain)
		{
			rankTierChangeState = isUp ? 1 : 2;
			rankTierChangeSolomain = eventSolomain;
		}

		/// <summary>
		/// Shows the pending tier-change popup and then clears it, so each change is shown once.
		/// </summary>
		public async void ShowRankTierChange()
		{
			if (rankTierChangeState > 0 && rankTierChangeSolomain != null)
			{
				var childObject = await UIManager.Instance.ShowUI(UITypes.EventFishingDuelRankChangePopupPanel);
				var rankChangePopup = childObject.GetComponent<EventFishingDuelRankChangePopupPanel>();
				rankChangePopup.SetRank(rankTierChangeState == 1, rankTierChangeSolomain);
				rankTierChangeState = 0;
				rankTierChangeSolomain = null;
			}
		}

		/// <summary>
		/// Reloads duel data and queues the settlement panel when reward progress from a different
		/// event is pending. When no PVP event is eligible, curEvent is -1, so any pending reward
		/// qualifies.
		/// </summary>
		public void SoloCheckClaimReward()
		{
			var value = PlayFabMgr.Instance.GetLocalData("SoloDataKey");
			if (value != null)
			{
				duelData = JsonConvert.DeserializeObject<DuelData>(value);

				var curEvent = GContext.container.Resolve<FishingEventData>().GetEvent(
					(int) TriggerEvent.EventType.PVP,
					(int) TriggerEvent.PVPSubType.FindRival);

				if (duelData.rewardEventID > 0 && duelData.preProgress > 0 && duelData.rewardEventID != curEvent)
				{
					GContext.container.Resolve<IFaceUIService>().AddFaceCustomUIData(UITypes.EventFishingDuelSettlementPanel, true);
				}
			}
		}

		/// <summary>
		/// Requires duelData to be loaded; it clears the pending reward and the match count, then
		/// persists.
		/// </summary>
		public void ClaimReward()
		{
			if (duelData.rewardEventID > 0 && duelData.preProgress > 0)
			{
				duelData.soloTimes = 0;
				duelData.rewardEventID = 0;
				duelData.preProgress = 0;
				var value = JsonConvert.SerializeObject(duelData);
				PlayFabMgr.Instance.UpdateUserDataValue("SoloDataKey", value);
			}
		}
		
		public void GMAddSoloProgress(int count)
		{
			if (duelData != null)
			{
				duelData.progress = count;
				SaveDuelData();
			}
		}

		/// <summary>
		/// On the first activation for a new event id it resets the per-event counters and raises
		/// tickets to the welcome gift. If the trophies are above MinTrophy, it deducts the
		/// SettleDeducTrophy of the highest tier whose TrophyRange[0] is at most the trophies, then
		/// clamps to MinTrophy. Example: tier starts 0, 500 and 1000 with a deduction of 300 at
		/// 1000 turn 1200 into 900.
		/// </summary>
		public void InitSoloData(FishingEvent t)
		{
			var value = PlayFabMgr.Instance.GetLocalData("SoloDataKey");
			if (value != null)
			{
				duelData = JsonConvert.DeserializeObject<DuelData>(value);
			}
			else
			{
				duelData = new DuelData {progress = _tables.TbEventSoloConfig.InitTrophy};
			}

			if (t.ID != duelData.eventID)
			{
				duelData.eventID = t.ID;
				int minServerValue = GetInitWelcomeGiftPVP(t.ID);
				if (duelData.tickets < minServerValue)
				{
					duelData.tickets = minServerValue;
				}
				duelData.soloTimes = 0;
				duelData.rePVPToken = 0;
				duelData.buyItem.Clear();

				if (duelData.progress - _tables.TbEventSoloConfig.MinTrophy > 0)
				{
					var tempTable = _tables.TbEventSolomain.DataList;
					var solo = tempTable[0];
					if (duelData.progress > 0)
					{
						for (int i = tempTable.Count - 1; i >= 0; i--)
						{
							if (duelData.progress >= tempTable[i].TrophyRange[0])
							{
								solo = tempTable[i];
								break;
							}
						}
					}

					duelData.progress -= solo.SettleDeducTrophy;
				}

				if (duelData.progress < _tables.TbEventSoloConfig.MinTrophy)
				{
					duelData.progress = _tables.TbEventSoloConfig.MinTrophy;
				}

				SaveDuelData();
			}
		}

		// 匹配到一个敌人结束
		public void AddDuelTickets(int tickets)
		{
			if (duelData != null)
			{
				// 模式
				if (tickets < 0)
				{
					duelData.soloTimes++;
					if (duelData.soloTimes >= _tables.TbEventSoloConfig.ClaimRewardMatchCount)
					{
						duelData.rewardEventID = duelData.eventID;
						duelData.preProgress = duelData.progress;
					}
				}

				duelData.tickets += tickets;
				SaveDuelData();
			}
		}

		public int GetDuelTickets()
		{
			if (duelData != null)
			{
				return duelData.tickets;
			}

			return 0;
		}

		/// <summary>
		/// pvp道具购买
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool BuyPVPItem(int id)
		{
			if (duelData != null && !duelData.buyItem.ContainsKey(id))
			{
				duelData.buyItem[id] = 1;
				SaveDuelData();
				return true;
			}

			return false;
		}

		public bool IsBuyPVPItem(int id)
		{
			if (duelData != null && duelData.buyItem.ContainsKey(id))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The next refresh is the coming Monday, 7 days ahead when today is Monday and 1 day ahead
		/// on Sunday. A new period clears purchases unless the stored day is -1, and the new day of
		/// year is saved. duelData must be loaded.
		/// </summary>
		public DateTime SetPVPShopTime()
		{
			// 如果不是第一天则不刷新
			var weekday = ZZTimeHelper.UtcNow().UtcNowOffset().Date;

			var num = (int) weekday.DayOfWeek - 1;
			if (num < 0)
			{
				num = -num;
			}
			else
			{
				num = 7 - num;
			}

			var nextDay = weekday.AddDays(num);
			if (nextDay.DayOfYear != duelData.pvpShopTimeDay)
			{
				if (duelData.pvpShopTimeDay != -1)
				{
					duelData.buyItem.Clear();
				}

				duelData.pvpShopTimeDay = nextDay.DayOfYear;
				SaveDuelData();
			}

			return nextDay;
		}

		/// <summary>
		/// Spending is also tracked in duel data as a positive total: a value of -30 adds 30 to
		/// rePVPToken.
		/// </summary>
		public void AddPVPToken(int value)
		{
			PVPToken += value;
			PlayFabMgr.Instance.UpdateUserDataValue("PVPToken", PVPToken.ToString());
			if (value < 0 && duelData != null)
			{
				duelData.rePVPToken -= value;
				SaveDuelData();
			}
		}

		public void SaveDuelData()
		{
			var value = JsonConvert.SerializeObject(duelData);
			PlayFabMgr.Instance.UpdateUserDataValue("SoloDataKey", value);
		}

		#endregion
	}

#endregion
}
