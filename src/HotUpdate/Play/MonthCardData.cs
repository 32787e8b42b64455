/*
 * Keeps one MonthCardInfo per card type. Initialize seeds the entries from every CardMonthDB row,
 * and the responser updates them as server replies arrive. Each setter changes state only when the
 * value really differs, and then fires the matching MonthCard event; the HD node registered here
 * listens for these events. SetPrivilege rebuilds the player's four privilege flags from bought,
 * unexpired cards, while PrivilegeActiveOk can only switch flags on. Bonus queries add up config
 * fields across cards, and a daily reset clears the prize flags and asks the server for fresh
 * info.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play {
	public class MonthCardData : DataSingleton<MonthCardData> {
		/// <summary>
		/// Keyed by card type, not card id. Each entry tracks whichever id of that type was last
		/// passed to SetExpireTime.
		/// </summary>
		private readonly Dictionary<int, MonthCardInfo> infos = new Dictionary<int, MonthCardInfo>();
		public string[,] DianIconList = new string[,] {
			{ "icon_yueka_dian1.png", "icon_yueka_dian5.png" },
			{ "icon_yueka_dian1.png", "icon_yueka_dian2.png" },
			{ "icon_yueka_dian3.png", "icon_yueka_dian4.png" },
			{ "icon_yueka_dian3.png", "icon_yueka_dian4.png" },
			{ "icon_yueka_dian3.png", "icon_yueka_dian4.png" },
			{ "icon_yueka_dian3.png", "icon_yueka_dian4.png" },
			{ "icon_yueka_dian3.png", "icon_yueka_dian4.png" }
		};

		public string[,] TextColorList = new string[,] {
			{ "243EBC", "6D84E0" },
			{ "AD58E5", "BE66DB" },
			{ "CA562E", "F47B48" },
			{ "CA562E", "F47B48" },
			{ "CA562E", "F47B48" },
			{ "CA562E", "F47B48" },
			{ "CA562E", "F47B48" }
		};
		/// <summary>
		/// Set in Initialize and cleared in Clean. MonthCardModule checks it so that this data and
		/// the requester are set up only once.
		/// </summary>
		public bool IsInited = false;

		public override void Initialize()
		{
			base.Initialize();
			IsInited = true;
			// On every daily reset, DailyUpdate asks the server for card info again.
			Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
			// UpdateInfo adds a type only once, so when several rows share a type, the first row
			// enumerated supplies the starting id.
			foreach (var KV in DB.GetAll<CardMonthDB>())
			{
				UpdateInfo(KV.Value.type, KV.Value.id);
			}
			
			// Registered after infos is filled, so the node's first check already sees every card.
			RegisterHD();
		}

		public override void Clean()
		{
			infos.Clear();
			IsInited = false;
			Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
			base.Clean();
		}

		public void SetExpireTime(int id, long time)
		{
			CardMonthDB db = DB.Get<CardMonthDB>(id);
			// Makes sure an entry exists for the card's type. SetId then switches that entry to
			// this id, and reloads config, rewards and privileges only when the id differs.
			var info = UpdateInfo(db.type, id);
			info.SetId(id);
			// An unchanged expiry raises no event, so repeated info replies carrying the same time
			// notify nobody.
			if (info != null && info.ExpireTime != time) {
				info.ExpireTime = time;
				Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_ExpireTimeChange, null, db.type);
			}
		}

		public void SetPrizeStatus(int type, bool status)
		{
			var info = GetInfo(type);
			// Unknown types and unchanged values are ignored, so RewardStatusChange fires only
			// when the flag really flips.
			if (info != null && info.HasGetPrize != status) {
				info.HasGetPrize = status;
				Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_RewardStatusChange, null, type);
			}
		}

		/// <summary>
		/// Turns on, never off, the flags listed in the card's privilegeTypes string. Entries
		/// outside the four known types set no flag, but still fire the event.
		/// </summary>
		public void PrivilegeActiveOk(int type)
		{
			var info = GetInfo(type);
			if (info == null) {
				return;
			}
			int[] typeList = info.Db.privilegeTypes.ToIntArr();
			foreach(int a in typeList)
			{
				var t = (MonthCardPrivilegeType)a;
				switch(t)
				{
				    case MonthCardPrivilegeType.AdvPrivilege:
					    GlobalModule.SelfData.MonthCardAdvPrivilege = true;
					    break;
				    case MonthCardPrivilegeType.SweepPrivilege:
					    GlobalModule.SelfData.MonthCardSweepPrivilege = true;
					    break;
				    case MonthCardPrivilegeType.MainDungeonPrivilege:
					    GlobalModule.SelfData.MonthCardMainDungeonPrivilege = true;
					    break;
				    case MonthCardPrivilegeType.FastKillPrivailege:
					    GlobalModule.SelfData.FastkillPrivilege = true;
					    break;
				}
				
				AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_PrivilegeActiveOk, null, t);
			}
		}

		public MonthCardInfo GetInfo(int type)
		{
			return !infos.ContainsKey(type) ? null : infos[type];
		}

		public List<MonthCardInfo> GetAll()
		{
			return infos.Values.ToList();
		}

		/// <summary>
		/// Rebuilds the flags from scratch. Clearing them first is what removes the privileges of
		/// cards that have since expired; if two active cards grant the same privilege, it is
		/// simply set twice.
		/// </summary>
		public void SetPrivilege() {
			GlobalModule.SelfData.MonthCardAdvPrivilege = false;
			GlobalModule.SelfData.MonthCardMainDungeonPrivilege = false;
			GlobalModule.SelfData.MonthCardSweepPrivilege = false;
			GlobalModule.SelfData.FastkillPrivilege = false;
			
			foreach (var item in infos.Values)
			{
				if (item.HasBuy && !item.IsExpire)
				{
					int[] typeList = item.Db.privilegeTypes.ToIntArr();
					foreach(int a in typeList)
					{
						switch(a)
						{
						case (int)MonthCardPrivilegeType.AdvPrivilege: GlobalModule.SelfData.MonthCardAdvPrivilege = true; break;
						case (int)MonthCardPrivilegeType.SweepPrivilege: GlobalModule.SelfData.MonthCardSweepPrivilege = true; break;
						case (int)MonthCardPrivilegeType.MainDungeonPrivilege: GlobalModule.SelfData.MonthCardMainDungeonPrivilege = true; break;
						case (int)MonthCardPrivilegeType.FastKillPrivailege: GlobalModule.SelfData.FastkillPrivilege = true; break;
						}
					}
				}
			}
        }
		
		/// <summary>
		/// Clears each card's taken-prize flag, firing an event only where it was set. It then
		/// re-announces cards that are already expired and recomputes privileges, so expired cards
		/// lose theirs.
		/// </summary>
		public void OnDailyResetSystem() {
			foreach (var item in infos) {
				SetPrizeStatus(item.Key, false);
                
				if (item.Value.IsExpire) 
				{
					Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_ExpireTimeChange, null, item.Key);
				}
			}
			SetPrivilege();
        }

		/// <summary>
		/// 获取月卡额外增加的加成
		/// 传-1则计算的是全部月卡，否则则指定获取分卡的。
		/// </summary>
		public int GetMonthCardExtraBonus(VipAttType type, int cardType = -1, int wuxing = 0)
		{
			int ret = 0;
			//月卡分卡获取
			if (cardType != -1)
			{
				// This single-card path checks HasBuy but not IsExpire, unlike the summing loop
				// below.
				var info = GetInfo(cardType);
				if (info.HasBuy)
				{
					ret += GetMonthCardExtraBonus(type, info.Db, wuxing);
				}
			}
			//全部月卡获取
			else
			{
				// Example: two bought, unexpired cards with addDiamondTimes 2 and 3 give 5 for
				// AddDiamondTimes.
				foreach (var card in infos.Values)
				{
					if (card.HasBuy && !card.IsExpire)
					{
						ret += GetMonthCardExtraBonus(type, card.Db, wuxing);
					}
				}
			}

			return ret;
		}
		
		/// <summary>
		/// 获取月卡额外广告次数
		/// </summary>
		public List<string> GetMonthCardExtraAdTimes(VipAttType type, int cardType = -1)
		{
			// Holds one string per qualifying card. Any type other than AddAdCallTimes adds empty
			// strings rather than leaving the list empty.
			List<string> ret = new List<string>();
			//月卡分卡获取
			if (cardType != -1)
			{
				var info = GetInfo(cardType);
				if (info.HasBuy)
				{
					ret.Add(GetMonthCardExtraAdTimes(type, info.Db));
				}
			}
			//全部月卡获取
			else
			{
				foreach (var card in infos.Values)
				{
					if (card.HasBuy && !card.IsExpire)
					{
						ret.Add(GetMonthCardExtraAdTimes(type, card.Db));
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Maps a bonus type to the matching CardMonthDB field; unlisted types contribute 0.
		/// </summary>
		private int GetMonthCardExtraBonus(VipAttType type, CardMonthDB db, int wuxing = 0)
		{
			switch(type)
			{
				case VipAttType.AddDiamondTimes: return db.addDiamondTimes;
				case VipAttType.AddSilverTimes: return db.addSilverTimes;
				case VipAttType.AddSpellTimes: return db.addSpellTimes;
				case VipAttType.AddWuxingTimes: 
					// addWuxingTimes holds one number per wuxing and is read 1-based, so wuxing 2
					// returns the second number. A null or empty string gives 0.
					if(string.IsNullOrEmpty(db.addWuxingTimes))
					{
						return 0;
					} else 
						return db.addWuxingTimes.ToIntArr()[wuxing - 1];
				case VipAttType.AddRuneTimes: return db.addRuneTimes;
				case VipAttType.AddPokerTimes: return db.addPokerTimes;
				case VipAttType.AddNecklaceTimes: return db.addNecklaceTimes;
				case VipAttType.AddPetTimes: return db.addPetTimes;
				case VipAttType.AddGodProtectTimes: return db.addGodProtectTimes;
				case VipAttType.SubSilverPer: return db.subSilverPer;
				case VipAttType.AddRoleExpPer: return db.addRoleExpPer;
				case VipAttType.AddOfflinePer: return db.addOfflinePer;
				case VipAttType.AddMainTaskPer: return db.addMainTaskPer;
				case VipAttType.AddDailyTaskPer: return db.addDailyTaskPer;
				case VipAttType.AddWuXingHurtPer: return db.addWuXingHurtPer;
				case VipAttType.AddPokerFragmentPer: return db.addPokerFragmentPer;
				case VipAttType.BossChallengeTime: return db.bossChallengeTime;
				default: return 0;
			}
		}
		
		private string GetMonthCardExtraAdTimes(VipAttType type, CardMonthDB db)
		{
			switch (type)
			{
				case VipAttType.AddAdCallTimes: return db.addAdTimes;
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Returns an existing entry as it is, without changing its id; callers that need the id
		/// switched call SetId afterwards.
		/// </summary>
		private MonthCardInfo UpdateInfo(int type, int id)
		{
			var info = GetInfo(type);
			if (info == null) {
				infos.Add(type, info = new MonthCardInfo(id));
			}
			return info;
		}

		private void DailyUpdate()
		{
			// The reply arrives in MonthCardResponser.OnInfoGetOk, which refreshes expiry, prize
			// flags and privileges.
			BaseRequester<MonthCardRequester>.Ins.GetInfo();
		}
		
		private void RegisterHD()
		{
			// CheckHD is the node's condition. The events below are raised by this class and the
			// responser, and FreshState runs the check once right away.
			var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(14L), HDManager.GetHDID(83L), CheckHD);
			node.RegisterEvent(EventId.MonthCard_ExpireTimeChange);
			node.RegisterEvent(EventId.MonthCard_RewardStatusChange);
			node.RegisterEvent(EventId.MonthCard_InfoGetOk);
			node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, 83));
			node.FreshState();
		}
		
		private bool CheckHD()
		{
			// Nothing is flagged while SystemOpener reports system 83 as closed.
			if (!AOT.Singleton<SystemOpener>.Ins.IsOpened(83)) return false;
			
			// Returns true at the first open card that is either free (rmb 0) and not yet taken,
			// or bought, unexpired and with today's prize unclaimed. The second case also requires
			// open to be exactly 1.
			foreach (var item in infos)
			{
				//开放
				if (item.Value.Db.open != 0)
				{
					//免费
					if (item.Value.Db.rmb == 0 && !item.Value.HasBuy)
					{
						return true;
					}
					//开通、未过期、
					else if (item.Value.HasBuy && !item.Value.IsExpire && !item.Value.HasGetPrize && item.Value.Db.open == 1)
					{
						return true;
					}
				}
            }
			
			return false;
		}
	}
}
