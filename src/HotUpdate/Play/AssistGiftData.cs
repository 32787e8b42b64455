/*
 * Holds one assist event's time window and its ordered list of gift tiers, each with a claimed
 * flag. The responser sets the flags by list index, and GetShowGift chooses which tiers the window
 * draws. RegisterHD builds a red-dot node for the event and one per tier, and a tier node lights
 * only for the first unclaimed tier when it costs nothing.
 */
using AOT;

using Proto;

using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
	public class AssistGiftData
	{
		public int TimeId;
		public long StartTime { get; set; }

		public long EndTime { get; set; }
		List<AssistGiftDataInfo> GiftList = new List<AssistGiftDataInfo>() { };

		public void Clear()
		{
			GiftList.Clear();
		}

		public void GiftAdd(AssistGiftDataInfo info)
		{
			GiftList.Add(info);
		}

		public List<AssistGiftDataInfo> GetGiftList()
		{
			return GiftList;
		}

		public void SetStatus(int idx, bool IsGot, bool IsGetPrize = false)
		{
			// Indices past the end are ignored, so status bits beyond the tier count have no
			// effect.
			if (GiftList.Count > idx)
			{
				GiftList[idx].IsGot = IsGot;
				if (IsGetPrize)
				{
					TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, GiftList[idx].prizeProto);
				}
			}
		}

		public List<AssistGiftDataInfo> GetShowGift()
		{
			List<AssistGiftDataInfo> list = new List<AssistGiftDataInfo> { };
			// With six or more unclaimed tiers, every unclaimed tier is returned in list order.
			if (IsEnough())
			{
				for (int i = 0; i < GiftList.Count; i++)
				{
					if (!(GiftList[i].IsGot))
					{
						list.Add(GiftList[i]);
					}
				}
				return list;
			}

			// Otherwise the last six tiers are returned in list order, claimed or not. For
			// example, with 10 tiers the loop collects indices 9 down to 4, and Reverse gives 4
			// through 9.
			for (int i = GiftList.Count - 1; i >= 0; i--)
			{
				if (list.Count >= 6)
				{
					list.Reverse();
					return list;
				}
				list.Add(GiftList[i]);
			}
			list.Reverse();
			return list;
		}

		public bool IsEnough()
		{
			int Not = 0;
			foreach (var item in GiftList)
			{
				if (!item.IsGot)
				{
					Not++;
				}
			}
			return Not >= 6;
		}

		public bool IsCanCreat()
		{
			int Not = 0;
			foreach (var item in GiftList)
			{
				if (!item.IsGot)
				{
					Not++;
				}
			}
			// Strictly more than six unclaimed, unlike IsEnough; AddNewOne relies on this to know
			// that GetShowGift will return a seventh entry.
			return Not > 6;
		}

		public List<string> GetClientParme()
		{
			// Client params come from the first tier only, so this throws when the list is empty.
			return GiftList[0].param;
		}

		public void RegisterHD()
		{
			// The event node is created once under the shared root, and tier nodes hang under it.
			if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(133, TimeId)) == null)
			{
				Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(133),
				HDManager.GetHDID(133, TimeId), null);
			}
			foreach (var item in GiftList)
			{
				var subId = item.SubId;
				if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(133, TimeId, subId)) == null)
				{
					HDNode node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(133, TimeId),
					HDManager.GetHDID(133, TimeId, subId),
					() => OnCheckHD(subId));
					// Tier nodes recompute their state when a purchase or claim event fires.
					node.RegisterEvent(EventId.Assist_BuyOk);
					node.RegisterEvent(EventId.Assist_GetPrize);
					node.FreshState();
				}
			}
		}

		private bool OnCheckHD(int subid)
		{
			if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.ASSIST))
			{
				return false;
			}
			var info = GetInfo(subid);
			if (info == null)
			{
				return false;
			}
			var first = GetFirstCanInfo();
			if (first == null)
			{
				return false;
			}
			// Lit only when the tier is free, unclaimed and is the first unclaimed tier in the
			// list.
			if (info.RMB == 0 && !info.IsGot && first.SubId == subid)
			{
				return true;
			}
			return false;
		}

		public AssistGiftDataInfo GetInfo(int subId)
		{
			foreach (var item in GiftList)
			{
				if (item.SubId == subId)
				{
					return item;
				}
			}
			return null;
		}

		public AssistGiftDataInfo GetFirstCanInfo()
		{
			for (int i = 0; i < GiftList.Count; i++)
			{
				if (!GiftList[i].IsGot)
				{
					return GiftList[i];
				}
			}
			return null;
		}

		public bool CanGetPrize(int groupIdx)
		{
			// Tier 0 can always be claimed, and any other in-range tier only after the one before
			// it is claimed. For example, groupIdx 2 with tier 1 claimed gives true.
			if (groupIdx - 1 < 0)
			{
				return true;
			}
			if (GiftList.Count <= groupIdx)
			{
				return false;
			}
			if (GiftList[groupIdx - 1].IsGot)
			{
				return true;
			}
			return false;
		}
	}

	public class AssistGiftDataInfo
	{
		public int SubId;
		public int GroupIdx;
		public int RMB;
		public string name;
		public PrizeProto prizeProto;
		public bool IsGot = false;
		public List<string> param = new List<string>();
	}
}
