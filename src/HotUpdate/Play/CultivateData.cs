/*
 * Tracks cultivation types: one CultivateInfo per type, built from the level-1 CultivateDB rows,
 * grouped by describe.yPos and linked to the types listed in each row's condition string.
 * Initialize must run after CultivateDB is loaded. It adds the parent HD node, then creates each
 * info and its child HD node, then links prerequisites; that last step looks infos up by type, so
 * every info must already be in CultivateInfoDict. SetCultivateLevel swaps an info's current and
 * next DB rows. CurCultivateType and EndTime describe the single cultivation in progress and drive
 * CheckHD, CultivateTimeOut and GetDirectCostNum.
 */
using System;

using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    public class CultivateData : DataSingleton<CultivateData>
    {
        /// <summary>
        /// 道具id
        /// </summary>
        public int COST_ID = 3031;

        /// <summary>
        /// Type being cultivated; 0 means none, which CheckHD treats as the idle case where every
        /// type is judged on prerequisites, level and items.
        /// </summary>
        public int CurCultivateType { get; set; }

        /// <summary>
        /// Compared with ServerTime.Ins.Time; GetDirectCostNum divides the difference by 1000 and
        /// then by 60, so both are read as milliseconds.
        /// </summary>
        public long EndTime { get; set; }

        /// <summary>
        /// Keyed by cultivation type, with one entry per type holding its live level, DB rows and
        /// prerequisite links.
        /// </summary>
        public Dictionary<int, CultivateInfo> CultivateInfoDict { get; set; } = new Dictionary<int, CultivateInfo>();

        /// <summary>
        /// Keyed by describe.yPos; each list keeps the order CultivateInfoDict yields, and infos
        /// with a null describe are left out.
        /// </summary>
        public Dictionary<int, List<CultivateInfo>> CultivateMap { get; set; } = new Dictionary<int, List<CultivateInfo>>();

        public override void Clean()
        {
            CultivateInfoDict.Clear();
            CultivateMap.Clear();
            base.Clean();
        }

        public override void Initialize()
        {
            base.Initialize();
            // InitHD adds the node under GetHDID(91) that RegisterHD hangs each type's node from,
            // so it runs before the infos are created; InitCultivateMap runs last because it looks
            // up prerequisite infos by type.
            InitHD();
            InitCultivateInfos();
            InitCultivateMap();
        }

        private void InitCultivateInfos()
        {
            foreach (CultivateDB db in DB.GetAll<CultivateDB>().Values)
            {
                // Only level-1 rows create an entry, so each type gets one info; Dictionary.Add
                // throws if two level-1 rows share a type.
                if (1 != db.level)
                    continue;

                CultivateInfo info = new CultivateInfo(db.type);
                RegisterHD(info);
                CultivateInfoDict.Add(db.type, info);
            }
        }

        private CultivateDB GetCultivateDBByType(int type, int level)
        {
            return DB.Get<CultivateDB>(DBId.GetId(type, level));
        }

        private void InitCultivateMap()
        {
            foreach (CultivateInfo info in CultivateInfoDict.Values)
            {
                if (info.describe == null)
                {
                    continue;
                }
                // Creates the yPos bucket on first use, so infos sharing a yPos land in one list.
                if (!CultivateMap.TryGetValue(info.describe.yPos, out List<CultivateInfo> list))
                {
                    list = new List<CultivateInfo>();
                    CultivateMap.Add(info.describe.yPos, list);
                }
                list.Add(info);

                if (!string.IsNullOrEmpty(info.db.condition))
                {
                    // Splits on '_' and then on '='; for example "101=3_102=5" gives [101,3] and
                    // [102,5], read as prerequisite type and required level.
                    List<int[]> conditions = info.db.condition.Split("_").ToList().ConvertAll(x => x.ToIntArr('='));
                    for (int i = 0; i < conditions.Count; i++)
                    {
                        // preCultivates and condition grow in step, so index i of one pairs with
                        // index i of the other, which CanCultivate relies on; the prerequisite
                        // also records this type in its postCultivates.
                        var preCultivateInfo = GetCultivateInfoByType(conditions[i][0]);
                        info.preCultivates.Add(preCultivateInfo.type);
                        info.condition.Add(conditions[i][1]);
                        preCultivateInfo.postCultivates.Add(info.type);
                    }
                }
            }
        }

        public void CultivateTimeOut()
        {
            // Turns on the HD node of the type now cultivating; when no node is found the null
            // check makes this a no-op.
            var hd = HDManager.Ins.GetHDNode(HDManager.GetHDID(91L, ManagedSingleton<CultivateData>.Ins.CurCultivateType), false);
            hd?.SetState(true);
        }

        public CultivateInfo GetCultivateInfoByType(int type)
        {
            if (CultivateInfoDict.TryGetValue(type, out CultivateInfo info))
            {
                return info;
            }
            return null;
        }

        public int GetAllLevel()
        {
            int levels = 0;
            if (CultivateInfoDict.Count == 0)
            {
                return 0;
            }
            foreach (CultivateInfo info in CultivateInfoDict.Values)
            {
                levels += info.level;
            }
            return levels;
        }

        public int GetDirectCostNum(CultivateInfo info)
        {
            if (info.type != CurCultivateType)
            {
                return 0;
            }
            // A finished cultivation costs nothing; when EndTime equals the server time the check
            // passes and the minutes below come out as 0.
            if (EndTime < ServerTime.Ins.Time)
            {
                return 0;
            }
            // Milliseconds are truncated to whole seconds, then rounded up to minutes: 125500 ms
            // gives 125 s, 125/60 = 2.08, so 3 minutes are charged.
            int min = (int)Math.Ceiling((float)(int)((EndTime - ServerTime.Ins.Time) / 1000) / 60);
            // The per-minute price is the value of the first entry of COST_DIRECT_CurrencyStruct1.
            return info.db.COST_DIRECT_CurrencyStruct1.First().Value * min;
        }

        public void SetCultivateLevel(int type, int level)
        {
            if (CultivateInfoDict.TryGetValue(type, out CultivateInfo info))
            {
                info.level = level;
                info.db = GetCultivateDBByType(info.type, level);
                info.nextDb = GetCultivateDBByType(info.type, level + 1);
                // At the top level nextDb is null and costId and costNum keep the values set for
                // the previous level.
                if (info.nextDb != null)
                {
                    // COST_item is parsed as item id and count; a value parsed to [7,5] gives
                    // costId 7 and costNum 5.
                    var costInfo = info.nextDb.COST_item.ToIntArr('=');
                    info.costId = costInfo[0];
                    info.costNum = costInfo[1];
                }
            }
        }

        public bool CanCultivate(CultivateInfo info)
        {
            if (string.IsNullOrEmpty(info.db.condition))
            {
                return true;
            }
            // A prerequisite type with no info is skipped rather than blocking; any one listed
            // type below its required level returns false.
            for (int j = 0; j < info.preCultivates.Count; j++)
            {
                CultivateInfo preInfo = GetCultivateInfoByType(info.preCultivates[j]);
                if (preInfo != null && preInfo.level < info.condition[j])
                {
                    return false;
                }
            }
            return true;
        }

        public Dictionary<int, BigInt> GetAttribute()
        {
            Dictionary<int, BigInt> attribute = new Dictionary<int, BigInt>();
            foreach (CultivateInfo info in CultivateInfoDict.Values)
            {
                // Level 0 contributes nothing; otherwise the current row's passive effect supplies
                // the attributes.
                if (info.level > 0)
                {
                    CultivateDB cultivateDB = info.db;
                    PassiveEffectDB passiveEffectDB = DB.Get<PassiveEffectDB>(cultivateDB.passiveEffectId);
                    foreach (var item in passiveEffectDB.ATTR_AttributeStruct)
                    {
                        // Values for the same attribute key add up: two infos giving key 5 values
                        // 10 and 20 yield 30.
                        if (!attribute.ContainsKey(item.Key))
                        {
                            attribute.Add(item.Key, item.Value);
                        }
                        else
                        {
                            attribute[item.Key] += item.Value;
                        }
                    }
                }
            }
            return attribute;
        }

        private void InitHD()
        {
            HDManager.Ins.AddNode(HDManager.GetHDID(9L), HDManager.GetHDID(91L), null);
        }

        private void RegisterHD(CultivateInfo info)
        {
            // Each type's node is a child of GetHDID(91) whose state comes from CheckHD,
            // re-evaluated on item changes for costId and on the four cultivation events.
            var hd = HDManager.Ins.AddNode(HDManager.GetHDID(91L), HDManager.GetHDID(91L, info.type), () => CheckHD(info));
            hd.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, info.costId));
            hd.RegisterEvent(EventId.CultivateCompleteOk);
            hd.RegisterEvent(EventId.CultivateTimeEnd);
            hd.RegisterEvent(EventId.CultivateDirectCompleteOk);
            hd.RegisterEvent(EventId.CultivateGetAllOk);
        }

        public bool CheckHD(CultivateInfo info)
        {
            if (!SystemOpener.Ins.IsOpened(SystemId.CULTIVATE, false))
            {
                return false;
            }
            // While a cultivation runs, only that type's node can be on, and only once server time
            // has reached EndTime; the later checks are skipped.
            if (0 != CurCultivateType)
            {
                return (CurCultivateType == info.type && ServerTime.Ins.Time >= EndTime);
            }
            if (!CanCultivate(info))
            {
                return false;
            }
            if (info.describe == null)
            {
                return false;
            }
            // describe.bestLevel caps the level; reaching it turns the node off.
            if (info.level >= info.describe.bestLevel)
            {
                return false;
            }
            // The bag must hold at least costNum of costId, as set by SetCultivateLevel.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(info.costId) < info.costNum)
            {
                return false;
            }
            return true;
        }
    }
}
