/*
 * Holds one encounter's server state (end time and started flag) and the prize list shown for it.
 * The constructor builds an EncounterDungeonInfo only for JiuLi and MoneyMouse, the types that run
 * a dungeon; other types leave it null. SetPrize clears PrizeList and refills it from the source
 * that matches Type: the JiuLi prize pools, the MoneyMouse reward formula, the advert's prize row,
 * or a call's pool groups.
 */
using Google.Protobuf.Collections;
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    public class EncounterInfo
    {
        public EncounterType Type { get; set; }
        public int AdventureId { get; set; }
        public long EndTime { get; set; }
        public AdventureDB Db { get; set; }
        public List<CommonItemData> PrizeList { get; set; } = new List<CommonItemData>();
        public bool IsStart { get; set; }
        public EncounterDungeonInfo DungeonInfo { get; set; }

        public EncounterInfo(EncounterType type, int id, int sceneId)
        {
            Type = type;
            AdventureId = id;
            EndTime = 0;
            switch (type)
            {
                case EncounterType.JiuLi:
                    DungeonInfo = new EncounterDungeonInfo(id, type, sceneId);
                    break;
                case EncounterType.MoneyMouse:
                    DungeonInfo = new EncounterDungeonInfo(id, type, sceneId);
                    break;
            }
        }

        public void SetPrize()
        {
            PrizeList.Clear();
            switch (Type)
            {
                case EncounterType.JiuLi:
                    SetJiuLiPrize();
                    break;
                case EncounterType.MoneyMouse:
                    SetMoneyMousePrize();
                    break;
                case EncounterType.AdvertChest:
                    SetAdvertChestPrize();
                    break;
                case EncounterType.FreeChest:
                    SetFreeChestPrize();
                    break;
            }
        }

        private void SetJiuLiPrize()
        {
            JiuLiPrizeDB jiuLiPrize = DB.Get<JiuLiPrizeDB>(AdventureId);
            List<string> pools = new List<string>();
            pools.Add(jiuLiPrize.pool_0);
            pools.Add(jiuLiPrize.pool_1);
            pools.Add(jiuLiPrize.pool_2);
            pools.Add(jiuLiPrize.pool_3);
            pools.Add(jiuLiPrize.pool_4);
            pools.Add(jiuLiPrize.pool_5);
            foreach (string item in pools)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Each pool string is split on '-' into entries and each entry on '='. Only
                    // the second value is kept, as an item id, always with count 1. Example:
                    // "3=1001-5=1002" adds items 1001 and 1002. Null or empty pools are skipped.
                    List<int[]> prizeList = item.Split('-').Select(x => x.ToIntArr('=')).ToList();
                    foreach(int[] prize in prizeList)
                    {
                        PrizeList.Add(new CommonItemData(prize[1], 1, false));
                    }
                }
            }
        }

        private void SetFreeChestPrize()
        {
            // Every pool of every group in the call config tied to Db.callId becomes an item with
            // that pool's id and count, in group order.
            var groupList = ManagedSingleton<CallData>.Ins.GetCallClientProtoById(Db.callId).Group;
            foreach (Proto.CallGroupProto group in groupList)
            {
                foreach (Proto.CallPoolProto pool in group.Pool)
                {
                    PrizeList.Add(new CommonItemData(pool.Id, pool.Count, false));
                }
            }
        }

        private void SetAdvertChestPrize()
        {
            AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(Db.adId);
            PrizeDB db =DB.Get<PrizeDB>(advertInfo.db.businessId);
            // Item rewards are added first, then the CurrencyStruct1 entries; either struct may be
            // null and is then skipped.
            if (db.ItemStruct != null)
            {
                foreach (KeyValuePair<int, int> kv in db.ItemStruct)
                {
                    PrizeList.Add(new CommonItemData(kv.Key, kv.Value, false));
                }
            }
            if (db.CurrencyStruct1 != null)
            {
                foreach(KeyValuePair<int, int> kv in db.CurrencyStruct1)
                {
                    PrizeList.Add(new CommonItemData(kv.Key, kv.Value, false));
                }
            }
        }

        private void SetMoneyMousePrize()
        {
            CommonItemData item = new CommonItemData();
            // The id is the key of the first entry in the dungeon row's currency struct. The
            // amount combines both formulas as hurt * 100 + clear, so hurt 395 and clear 108 give
            // 39500 + 108 = 39608.
            item.Id = DungeonInfo.Db.BasePRIZE_CurrencyStruct1.First().Key;
            item.BigNum = new BigInt(DungeonInfo.GetHurtPrizeNum()) * 100 + new BigInt(DungeonInfo.GetPrizeNum());  //最大伤害奖励
            PrizeList.Add(item);
        }

        /// <summary>
        /// 获取指定品质奖励（免费礼包）
        /// </summary>
        /// <param name="quality"></param>
        /// <returns></returns>
        public int GetPrizeIndexByQuality(int quality)
        {
            // Only free-chest encounters answer. The search returns the index of the first entry
            // whose item Id equals the given value, or -1.
            if (Type != EncounterType.FreeChest) return -1;
            for (int i = 0; i < PrizeList.Count; i++)
            {
                if (PrizeList[i].Id == quality)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
