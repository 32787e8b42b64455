/*
 * Describes the dungeon behind a JiuLi or MoneyMouse encounter so that shared dungeon code can use
 * it through IDungeonInfo. The constructor picks the map table by encounter type. Three methods
 * scale values by the player's main dungeon MaxLayer, using range tables that are parsed once from
 * table strings and cached in the public lists. The responser stores the server's clear prize in
 * PrizeProto, and GetPrize takes it out once.
 */
using AOT;
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class EncounterDungeonInfo : IDungeonInfo
    {
        public int Type { get; set; }
        public int Index { get; set; }
        public int SystemID { get; set; }
        public Proto.PrizeProto PrizeProto { get; set; }
        public int AdventureId { get; set; }
        public MapBaseDB Db { get; set; }
        public EncounterType AdventureType { get; set; }
        //对应的探险关卡ID
        public int Layer { get; set; }
        public List<int[]> PrizeParam;  // 金钱鼠副本，prizeParam字段 1次奖励的参数
        public List<int[]> HurtPrizeParam;  // 金钱鼠副本，hurtPrizeParam字段 百分比伤害奖励的参数
        public List<int[]> MonsterMaxHpParam; // 副本怪物血量公式

        public EncounterDungeonInfo(int adventureId, EncounterType type, int dungeonId)
        {
            AdventureId = adventureId;
            AdventureType = type;
            switch (type)
            {
                case EncounterType.JiuLi:
                    Db = DB.Get<JiuLiMountainDB>(dungeonId);
                    break;
                case EncounterType.MoneyMouse:
                    Db = DB.Get<MoneyMouseMountainDB>(dungeonId);
                    break;
            }
            Type = Db.BaseDungeonType;
        }
        public void Reset()
        {

        }
        public void UpdateData(bool succ)
        {

        }


        public List<CommonItemData> GetPrize()
        {
            var ret = CommonUtil.GetPrizeItemData(PrizeProto);
            // The proto is cleared after a non-null result, so the same reward is handed out only
            // once.
            if(ret !=null)
                PrizeProto = null;
            return ret;
        }
        /// <summary>
        /// 取得金钱鼠副本的奖励数值。特殊用法，数值很大需要用到BigInt
        /// </summary>
        /// <returns></returns>
        public long GetPrizeNum()
        {
            int maxHeight = ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.MaxLayer;
            if (maxHeight <= 0) return 0;

            // Each '_'-separated row is read as lo=hi=base=step, and a layer inside [lo, hi] gives
            // base + (layer - lo) * step, computed in long. Example: rows 1=100=50=2_101=200=300=5
            // with layer 120 give 300 + 19 * 5 = 395. A MaxLayer of zero or less returns 0 before
            // any parsing.
            if (PrizeParam == null)
            {
                string[] strKV = (this.Db as MoneyMouseMountainDB).prizeParam.Split('_');
                PrizeParam = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(strKV, x => x.ToIntArr('=')));
            }

            foreach (var kv in PrizeParam)
            {
                if (maxHeight >= kv[0] && maxHeight <= kv[1])
                {
                    return kv[2] + (long)(maxHeight - kv[0]) * kv[3];
                }
            }
            
            LogUtil.LogError($"金钱鼠副本通关奖励获取错误，没有主线关卡{maxHeight}的对应奖励次数范围");
            return 0;
        }

        /// <summary>
        /// 取得金钱鼠副本的每小时结算奖励百分比奖励数值。特殊用法，数值很大需要用到BigInt
        /// </summary>
        /// <returns></returns>
        public long GetHurtPrizeNum()
        {
            int maxHeight = ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.MaxLayer;
            if (maxHeight <= 0) return 0;
            // Uses the same row format and formula as GetPrizeNum, read from hurtPrizeParam.
            if (HurtPrizeParam == null)
            {
                string[] strKV = (this.Db as MoneyMouseMountainDB).hurtPrizeParam.Split('_');
                HurtPrizeParam = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(strKV, x => x.ToIntArr('=')));
            }

            foreach (var kv in HurtPrizeParam)
            {
                if (maxHeight >= kv[0] && maxHeight <= kv[1])
                {
                    return kv[2] + (long)(maxHeight - kv[0]) * kv[3];
                }
            }

            LogUtil.LogError($"金钱鼠副本百分比伤害奖励获取错误，没有主线关卡{maxHeight}的对应奖励次数范围");
            return 0;
        }

        public BigInt GetMonsterHp(BigInt initHp)
        {
            int maxHeight = ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.MaxLayer;
            if (maxHeight <= 0) return new BigInt(0);
            if (MonsterMaxHpParam == null)
            {
                string[] strKV = Db.BaseMonsterAttrParam_max_hp.Split('_');
                MonsterMaxHpParam = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(strKV, x => x.ToIntArr('=')));
            }
            foreach (var kv in MonsterMaxHpParam)
            {
                if (maxHeight >= kv[0] && maxHeight <= kv[1])
                {
                    // Here the row gives a base-10 exponent, with base scaled down by 10^6 and
                    // (layer - lo) * step also scaled down by 10^6. Example: row 1=100=2000000=500
                    // with layer 11 gives 2 + 0.01 * 0.5 = 2.005, so the result is initHp *
                    // 10^2.005.
                    float i = kv[2] / 1000000f + (maxHeight - kv[0]) / 1000f * kv[3] / 1000f;
                    return initHp * Math.Pow(10, i);
                }
            }
            LogUtil.LogError($"奇遇副本血条获取错误，没有主线关卡{maxHeight}的对应系数范围");
            return new BigInt(0);
        }
    }
}
