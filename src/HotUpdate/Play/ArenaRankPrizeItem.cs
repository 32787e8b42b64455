/*
 * Shows one reward row for an arena day or season rank bracket. SetData reads the bracket and
 * reward dictionaries from either award table and shows a top-three badge or a range text. It then
 * lays out one prize slot per reward through LoadPrizeItem. Slots live in pool, which starts with
 * the template prizeItem and grows by cloning it, so a recycled row reuses slots created for
 * earlier data.
 */
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class ArenaRankPrizeItem:LoopScrollCellItemDelegate
	{
		private ArenaRankPrizeItemComponent component;
		ArenaRankPrizeWindow win;
		/// <summary>
		/// Prize slot objects by display index; index 0 is the template itself.
		/// </summary>
		List<GameObject> pool = new List<GameObject>();
		public ArenaRankPrizeItem(ArenaRankPrizeWindow win)
        {
			this.win = win;
        }
		public override void Initialize(LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			component = new ArenaRankPrizeItemComponent(transform);
			pool.Add(component.prizeItem.gameObject);
		}

		public override void SetData(object data)
		{
			base.SetData(data);
			Dictionary<int, BigInt> PRIZE_CurrencyStruct = null;
			Dictionary<int, int> PRIZE_ItemStruct = null;
			string ranks = null;
			// Any data that is not an ArenaDayRankAwardDB is read as an ArenaSeasonRankAwardDB.
			if (data is ArenaDayRankAwardDB)
			{
				var db = data as ArenaDayRankAwardDB;
				PRIZE_CurrencyStruct = db.PRIZE_CurrencyStruct;
				PRIZE_ItemStruct = db.PRIZE_ItemStruct;
				ranks = db.ranks;
			}
			else
            {
				var db = data as ArenaSeasonRankAwardDB;
				PRIZE_CurrencyStruct = db.PRIZE_CurrencyStruct;
				PRIZE_ItemStruct = db.PRIZE_ItemStruct;
				ranks = db.ranks;
			}
			// ranks is split on '=' into ints. For example, "4=10" gives rank[0] 4 and rank[1] 10,
			// shown as a 4-10 range. A first value of 3 or less shows the color background and
			// rank icon instead.
			var rank = ranks.ToIntArr('=');
			GameObjectUtil.SetActive(component.colorBg, rank[0] <= 3);
			GameObjectUtil.SetActive(component.rank, rank[0] <= 3);
			GameObjectUtil.SetActive(component.rankRangeTxt, rank[0] > 3);
			if (rank[0] <= 3)
			{
				win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(rank[0]), component.colorBg);
				component.rankTxt.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(rank[0]), rank[0]);
				win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rank[0]), component.rank);
			}
			else
            {
				component.rankRangeTxt.text = string.Format(Lang.Ins.Get("第{0}-{1}名"), rank[0], rank[1]);
			}
			// All slots are hidden first, so slots left over from a row with more prizes stay
			// hidden.
			foreach(var po in pool)
            {
				GameObjectUtil.SetActive(po, false);
            }
			// i keeps counting across both dictionaries, so item prizes take the slots after the
			// currency prizes.
			int i = 0;
			if (PRIZE_CurrencyStruct != null)
            {
				foreach(var prize in PRIZE_CurrencyStruct)
				{
					LoadPrizeItem(i, prize.Key,ManagedSingleton<BagData>.Ins.GetItemValueStr(prize.Key,prize.Value));
					i++;
				}
            }
			if (PRIZE_ItemStruct != null)
			{
				foreach (var prize in PRIZE_ItemStruct)
				{
					LoadPrizeItem(i, prize.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(prize.Key, prize.Value));
                    i++;
				}
			}
		}
		void LoadPrizeItem(int index,int itemId, string num)
		{
            // SetData passes indices that rise by one from 0, so the index is at most one past the
            // end and a single clone under prizeGroup fills the gap.
            if (pool.Count < index + 1)
            {
				pool.Add(GameObject.Instantiate(component.prizeItem.gameObject, component.prizeGroup.transform));
            }
			GameObjectUtil.SetActive(pool[index], true);
			var item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
			win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(item.quality), pool[index].transform.GetComponent<Image>());
			win.LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, pool[index].transform.Find("PrizeIcon").GetComponent<Image>());
			pool[index].transform.Find("PrizeTxt").GetComponent<Text>().text = num;
			// The click handler is reassigned on every call and captures this prize's item id.
			pool[index].GetComponent<S3Button>().OnClickEvent = () => { OnOpenItemPop(itemId); };
		}
		private void OnOpenItemPop(int prizeId)
		{
			TipsUtils.OpenCommonItemPop(prizeId);
		}
	}
}
