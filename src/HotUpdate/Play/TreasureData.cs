/*
 * Holds client-side state for every treasure: an info object per table entry with its level, a
 * list per group, and six slots for each of twelve teams. Initialize builds the nodes first and
 * then the infos, because each treasure's node is attached under a group node made in InitHD.
 * Update methods apply server results to the shared infos, so the lookup dictionary, the group
 * lists and the team slots all show the same objects. GetAllAtributes adds up attribute values
 * across all treasures by level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    public class TreasureData : DataSingleton<TreasureData>
    {
        private readonly Dictionary<int, TreasureInfo> treasureInfos = new Dictionary<int, TreasureInfo>();
        //组别对应的宝物
        private readonly Dictionary<int, List<TreasureInfo>> treasureGroups = new Dictionary<int, List<TreasureInfo>>();
        //队伍id对应的宝物(索引为组别)
        private readonly Dictionary<int, TreasureInfo[]> teamTreasureInfos = new Dictionary<int, TreasureInfo[]>();

        public override void Initialize()
        {
            InitHD();
            InitTreasureInfo();
        }

        public override void Clean()
        {
            treasureInfos.Clear();
            treasureGroups.Clear();
            foreach (var infos in teamTreasureInfos.Values)
            {
                Array.Clear(infos, 0, infos.Length);
            }

            teamTreasureInfos.Clear();
            base.Clean();
        }

        /// <summary>
        /// AnalysisTeamID expands teamId into several team ids, and the same info is placed in slot
        /// cell of each one. A team id outside 0–11 throws, because only those keys exist.
        /// </summary>
        public void UpdateTreasureData(int id, int level, int teamId, int cell)
        {
            var info = treasureInfos[id];
            info.level = level;
            var ids = ActorData.AnalysisTeamID(teamId);
            foreach (var tid in ids)
            {
                teamTreasureInfos[tid][cell] = info;
            }
        }

        public void UpdateTreasureLevel(int id, int level)
        {
            var info = treasureInfos[id];
            info.level = level;
        }

        public void UpdateTreasurePutOn(int id, int teamId)
        {
            var info = treasureInfos[id];
            // The slot index is the treasure's group, so a team holds at most one treasure per
            // group, and putting one on replaces whatever that group's slot held.
            teamTreasureInfos[teamId][info.db.group] = info;
        }

        public void UpdateTreasureTakeOff(int teamId, int cell)
        {
            teamTreasureInfos[teamId][cell] = null;
        }

        public TreasureInfo[] GetTreasureInfoByTeamId(int teamId)
        {
            if (teamTreasureInfos.TryGetValue(teamId, out var infos))
            {
                return infos;
            }

            return null;
        }

        public List<TreasureInfo> GetTreasuresByGroup(int group)
        {
            if (treasureGroups.TryGetValue(group, out var infos))
            {
                return infos;
            }

            return null;
        }

        public long GetProperty(int level, int init, int factor)
        {
            // Linear growth from level 1: level 5, init 100, factor 20 gives 100 + 4 × 20 = 180.
            return init + (level - 1) * factor;
        }

        public Dictionary<int, BigInt> GetAllAtributes()
        {
            Dictionary<int, BigInt> dicV = new Dictionary<int, BigInt>();
            foreach (var info in treasureInfos.Values)
            {
                // Growth factors are matched to initial values by position. The index is clamped
                // so extra initial values reuse the last factor. A missing growth list gives a
                // factor of zero.
                if (info.db.GROWTH_INIT_AttributeStruct1 == null)
                {
                    continue;
                }

                var factors = info.db.GROWTH_AttributeStruct1?.Values.ToList();
                int index = 0;
                foreach (var item in info.db.GROWTH_INIT_AttributeStruct1)
                {
                    if (!dicV.ContainsKey(item.Key))
                    {
                        dicV.Add(item.Key, new BigInt(0));
                    }

                    // Level 0 or below adds nothing, but the key is still present in the result
                    // with value 0.
                    if (info.level <= 0)
                    {
                        dicV[item.Key] += 0;
                    }
                    else
                    {
                        // With inits {A: 10, B: 20, C: 30}, factors {2, 3} and level 3, this gives
                        // A 14, B 26 and C 36.
                        dicV[item.Key] += GetProperty(info.level, item.Value, factors != null ? factors[index] : 0);
                    }

                    index = UnityEngine.Mathf.Clamp(index + 1, 0, (factors?.Count ?? 1) - 1);
                }
            }

            return dicV;
        }

        private void InitTreasureInfo()
        {
            var treasureDBs = DB.GetAll<TreasureDB>();
            foreach (var kv in treasureDBs)
            {
                TreasureInfo info = new TreasureInfo(kv.Key, kv.Value);
                treasureInfos.Add(kv.Key, info);
                RegisterHD(info);
                if (!treasureGroups.ContainsKey(info.db.group))
                {
                    treasureGroups.Add(info.db.group, new List<TreasureInfo>());
                }

                treasureGroups[info.db.group].Add(info);
            }

            // Creates teams 0–11 with six slots each, which matches the group nodes 0–5 made in
            // InitHD.
            for (int i = 0; i < 12; i++)
            {
                teamTreasureInfos.Add(i, new TreasureInfo[6]);
            }
        }

        private void InitHD()
        {
            HDManager.Ins.AddNode(HDManager.GetHDID(9L), HDManager.GetHDID(33L),
                null);
            // One child node per group index 0–5; RegisterHD attaches each treasure under the node
            // of its group.
            for (int i = 0; i < 6; i++)
            {
                HDManager.Ins.AddNode(HDManager.GetHDID(33L),
                    HDManager.GetHDID(33L, (long)i),
                    null);
            }
        }

        private void RegisterHD(TreasureInfo treasureInfo)
        {
            // CheckHD is the node's condition, and it is evaluated again when a treasure list,
            // upgrade or change in that treasure's cost currency event fires.
            var node = HDManager.Ins.AddNode(
                HDManager.GetHDID(33L, (long)treasureInfo.db.group),
                HDManager.GetHDID(33L, (long)treasureInfo.db.group,
                    (long)treasureInfo.db.id),
                () => { return CheckHD(treasureInfo); });
            node.RegisterEvent(EventId.Treasure_Get_All);
            node.RegisterEvent(EventId.Treasure_Upgrade_Ok);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey,
                treasureInfo.costId));
        }

        public bool CheckHD(TreasureInfo treasureInfo)
        {
            // True only when the treasure is below its max level and the bag holds at least
            // CostCount of its cost currency.
            if (treasureInfo.level >= treasureInfo.db.maxLevel)
            {
                return false;
            }

            if (ManagedSingleton<BagData>.Ins.GetValues(treasureInfo.costId).ToLong() < treasureInfo.CostCount)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 宝物信息
    /// </summary>
    public class TreasureInfo
    {
        public int id;
        public int level;
        public int costId;
        //升级消耗基础值
        public int baseCostCount;
        //激活材料
        public int activeCostCount;
        public long CostCount
        {
            get
            {
                // Level 0 or below means not yet activated, so the activation cost applies.
                // Otherwise, with base 50, upgradeCostParam 10 and level 4, the cost is 50 + 3 ×
                // 10 = 80.
                if (level <= 0)
                {
                    return activeCostCount;
                }

                return baseCostCount + (level - 1) * db.upgradeCostParam;
            }
        }

        public TreasureDB db;

        public TreasureInfo(int id, TreasureDB db)
        {
            this.id = id;
            this.db = db;
            // The cost currency is the first entry of the activation cost, and the upgrade cost
            // must contain that same currency key, or the lookup throws.
            costId = db.ACTIVE_COST_CurrencyStruct1.First().Key;
            activeCostCount = db.ACTIVE_COST_CurrencyStruct1.First().Value;
            baseCostCount = db.COST_CurrencyStruct1[costId];
        }
    }
}
