/*
 * Keeps the active assist events keyed by TimeId. AssistResponser fills it after each full data
 * fetch, and the main window reads from it. It registers as the ASSIST limit-prize handler, and
 * each update callback refetches all data from the server.
 */
using AOT;

using Proto;

using System.Collections.Generic;

using System.Linq;

namespace HotUpdate.Play
{
	public class AssistData : DataSingleton<AssistData>, LimitPrizeHandler
	{
		public override void Initialize()
		{
			base.Initialize();
			Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.ASSIST, this);
		}

		public override void Clean()
		{
			base.Clean();
			Clear();
		}

		public void Clear()
		{
			ActiveList.Clear();
		}

		private Dictionary<int, AssistGiftData> ActiveList = new Dictionary<int, AssistGiftData>();

		public void AddActive(AssistGiftData data)
		{
			// Dictionary.Add throws on a duplicate TimeId, which is why the responser clears the
			// map before refilling it.
			ActiveList.Add(data.TimeId, data);
		}

		public AssistGiftData GetActiveData(int id)
		{
			if (ActiveList.ContainsKey(id))
			{
				return ActiveList[id];
			}
			return null;
		}

		public List<AssistGiftData> GetActiveDataList()
		{
			return ActiveList.Values.ToList(); ;
		}

		public int GetHdTimeId()
		{
			// Returns the first event whose red-dot node is lit, otherwise the first event; First
			// throws when the map is empty.
			foreach (var item in ActiveList)
			{
				HDNode node = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(133, item.Value.TimeId));
				if (node != null && node.State)
				{
					return item.Value.TimeId;
				}
			}
			return ActiveList.First().Value.TimeId;
		}

		public void GetPrize(int timeid, int subid, bool Isshow)
		{
			if (ActiveList.ContainsKey(timeid))
			{
				int GroupIdx = 0;
				// Finds the GroupIdx of the tier with this SubId (the last match wins, 0 if none)
				// and passes it to SetStatus, which uses it as the list index.
				foreach (var item in ActiveList[timeid].GetGiftList())
				{
					if (item.SubId == subid)
					{
						GroupIdx = item.GroupIdx;
					}
				}
				ActiveList[timeid].SetStatus(GroupIdx, true, Isshow);
			}
		}

		public void InitHD()
		{
			Singleton<HDManager>.Ins.RemoveNode(HDManager.GetHDID(133));
			foreach (var item in ActiveList)
			{
				item.Value.RegisterHD();
			}
		}

		public void OnLimitPrizeStart(params object[] datas)
		{
		}

		public void OnLimitPrizeEnd(params object[] datas)
		{
		}

		public void OnLimitPrizeUpdate(params object[] datas)
		{
			BaseRequester<AssistRequester>.Ins.GetData();
		}
	}
}
