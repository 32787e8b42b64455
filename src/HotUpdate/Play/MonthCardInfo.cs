/*
 * Holds one card's client state: the config row for its id, the expiry time, whether it is bought
 * and whether today's prize was taken. Bought and expired are derived from the row's expireDay. A
 * positive value marks a timed card, judged by ExpireTime; -1 marks a permanent card, whose bought
 * flag is stored directly. SetId reloads the row and rebuilds the reward and privilege lists, and
 * a language change rebuilds the privilege text.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class MonthCardInfo
	{
		private bool hasBuy;
		public int          Id             { get; private set; }
		public long         ExpireTime     { get; set; }
		public CardMonthDB  Db             { get; private set; }
		/// <summary>
		/// For timed cards (expireDay &gt; 0), bought just means an expiry time has been set. The
		/// setter stores a value only for permanent cards and ignores it otherwise.
		/// </summary>
		public bool         HasBuy         {
			get {
				return Db.expireDay > 0 ? ExpireTime > 0 : hasBuy;
			}
			set {
				if (Db.expireDay == -1) {
					hasBuy = value;
				}
			}
		}
		public bool         HasGetPrize    { get; set; }
		public bool         IsExpire       {
			get
			{
				// A permanent card counts as expired whenever it is not bought. A timed card
				// counts as expired only once it is bought and past ExpireTime, so an unbought
				// timed card is not expired.
				return Db.expireDay == -1 ? !HasBuy : (HasBuy && DateTime.Now > TimeUtil.GetDateMs(ExpireTime));
			}
		}
		public List<CommonItemData> DailyRewardList { get; private set; } = new List<CommonItemData>();
		public List<CommonItemData> BuyRewardList { get; private set; } = new List<CommonItemData>();

		public List<string> PrivilegeList { get; private set; } = new List<string>();

		public MonthCardInfo(int id)
		{
			SetId(id);
			Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, GetPrivilegeList);
		}
		
		public bool SetId(int id)
		{
			// Passing the current id returns false and reloads nothing.
			if (Id == id)
			{
				return false;
			}

			Id = id;
			Db = DB.Get<CardMonthDB>(Id);
			GetRewardList();
			GetPrivilegeList();
			return true;
		}

		private void GetRewardList()
		{
			DailyRewardList.Clear();
			BuyRewardList.Clear();
			if(Db.DAILYPRIZE_ItemStruct != null)
				foreach (var item in Db.DAILYPRIZE_ItemStruct)
				{
					DailyRewardList.Add(new CommonItemData(item.Key, item.Value));
				}
			if(Db.DAILYPRIZE_CurrencyStruct != null)
				foreach (var item in Db.DAILYPRIZE_CurrencyStruct)
				{
					DailyRewardList.Add(new CommonItemData(item.Key, item.Value));
				}

			if(Db.PRIZE_ItemStruct != null)
				foreach (var item in Db.PRIZE_ItemStruct)
				{
					BuyRewardList.Add(new CommonItemData(item.Key, item.Value));
				}
			if(Db.PRIZE_CurrencyStruct != null)
				foreach (var item in Db.PRIZE_CurrencyStruct)
				{
					BuyRewardList.Add(new CommonItemData(item.Key, item.Value));
				}
		}

		private void GetPrivilegeList()
		{
			PrivilegeList.Clear();
            // The translated and raw strings are split on '_' in parallel. Segment i of the
            // translation is dropped when raw segment i starts with the fixed prefix.
            var lanList = Singleton<Lang>.Ins.DBGet(Db.Privilege).Split('_');
            var lnaList = Db.Privilege.Split('_');
            if (lanList.Length != 0)
            {
	            for(int i = 0; i < lanList.Length;i++)
	            {
		            if (!lnaList[i].StartsWith("购买立得：")) {
			            PrivilegeList.Add(lanList[i]);
		            }
	            }
            } else {
	            PrivilegeList.Add(Singleton<Lang>.Ins.DBGet(Db.Privilege));
			}
		}
	}
}
