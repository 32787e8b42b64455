/*
 * Keeps the client's copy of rune progress. Layer is the current quality layer, and every RuneDB
 * row becomes a RuneInfo indexed by id and grouped by its layer. Server replies handled in
 * RuneResponser set Layer and the rune levels here; the level and layer setters notify CallData,
 * and the red-dot nodes built in Initialize read the same state through CheckHD. InitHD runs
 * before InitRuneData so that the Rune node exists before each rune's child node is added under
 * it.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RuneData : DataSingleton<RuneData>
    {
        public int Layer { get; set; }

        /// <summary>
        /// Smallest and largest layer found in RuneDB. Each starts from the value it already holds,
        /// 0 by default, so MinQuality can only move below it and MaxQuality only above it.
        /// </summary>
        public int MinQuality { get; set; }
        public int MaxQuality { get; set; }
        
        /// <summary>
        /// runeIdDict maps a rune id to its RuneInfo. runeQualityDict maps a layer to that layer's
        /// RuneInfos in RuneDB enumeration order. Both hold the same RuneInfo objects.
        /// </summary>
        readonly Dictionary<int, RuneInfo> runeIdDict = new Dictionary<int, RuneInfo>();
        readonly Dictionary<int, List<RuneInfo>> runeQualityDict = new Dictionary<int, List<RuneInfo>>();

        /// <summary>
        /// Only the two dictionaries are cleared. Layer, MinQuality and MaxQuality keep their
        /// values.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            runeIdDict.Clear();
            runeQualityDict.Clear();
        }

        public override void Initialize()
        {
            base.Initialize();
            InitHD();
            InitRuneData();
        }

        private void InitRuneData()
        {
            foreach (var item in DB.GetAll<RuneDB>())
            {
                RuneInfo runeInfo = new RuneInfo(item.Key, item.Value);
                runeIdDict.Add(item.Key, runeInfo);
                RegisterHD(runeInfo);
                // The min and max bounds are updated only when a layer is first seen, since later
                // rows of that layer carry the same value.
                if (!runeQualityDict.TryGetValue(item.Value.layer, out var list))
                {
                    list = new List<RuneInfo>();
                    runeQualityDict.Add(item.Value.layer, list);
                    if (item.Value.layer < MinQuality)
                    {
                        MinQuality = item.Value.layer;
                    }
                    if (item.Value.layer > MaxQuality)
                    {
                        MaxQuality = item.Value.layer;
                    }
                }
                list.Add(runeInfo);
            }
        }

        /// <summary>
        /// CallData receives Layer + 1 after a quality upgrade; for example, reaching layer 3 sends
        /// 4.
        /// </summary>
        public void RuneQualityUpgrade(int quality)
        {
            Layer = quality;
            //引导通知 点击左边的类目
            ManagedSingleton<CallData>.Ins.UpdateCallClientData(CallType.CallRune, Layer + 1);
        }

        /// <summary>
        /// Unknown ids are ignored. After the level is set, if the current layer is not the last
        /// and its summed levels reach its summed max levels, CallData gets Layer + 2. For example,
        /// layer 2 with three runes of maxLevel 10 sends 4 once their levels total 30. Layer must
        /// be set before this is called, as OnRuneGetOk does.
        /// </summary>
        public void SetRuneLevel(int id, int level)
        {
            if (runeIdDict.TryGetValue(id, out var info))
            {
                info.level = level;
                if (Layer != MaxQuality)
                {
                    if (GetTotalLevel(Layer) >= GetNeedLevel(Layer))
                    {
                        ManagedSingleton<CallData>.Ins.UpdateCallClientData(CallType.CallRune, Layer + 2);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the totals from a bulk upgrade; the RuneInfo cache getters return them once and
        /// then reset them to zero.
        /// </summary>
        public void SetRuneAllUpgradeCache(int id, int count, int succCount)
        {
            if (runeIdDict.TryGetValue(id, out var info))
            {
                info.UpgradeCountCache = count;
                info.SuccCountCache = succCount;
            }
        }

        /// <summary>
        /// True when some rune of the current layer is at max level and its cost item is still in
        /// the bag.
        /// </summary>
        public bool IsCanGetMeatial()
        {
            var list = runeQualityDict[Layer];
            if (list == null || list.Count == 0)
            {
                return false;
            }
            foreach (var item in list)
            {
                if (item.level >= item.db.maxLevel && ManagedSingleton<BagData>.Ins.GetBagItemCount(item.costId) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public List<RuneInfo> GetRuneByQuality(int quality)
        {
            if (runeQualityDict.TryGetValue(quality, out var list))
            {
                return list;
            }
            return null;
        }

        public Dictionary<int, List<RuneInfo>> GetRuneAll()
        {
            return runeQualityDict;
        }

        /// <summary>
        /// Relies on Check, so only runes below max level with enough cost items in the bag count.
        /// A layer with no entry gives false.
        /// </summary>
        public bool HasCanUpGradeRune()
        {
            if (runeQualityDict.TryGetValue(Layer, out var list))
            {
                foreach (var it in list)
                {
                    if (Check(it))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsAllRuneMaxLevel()
        {
            if (runeQualityDict.TryGetValue(Layer, out var list))
            {
                foreach (var it in list)
                {
                    if (it.level < it.db.maxLevel)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the upgradeCount field directly, not UpgradeCountCache, so listing the runes
        /// touched by a bulk upgrade does not reset their counts.
        /// </summary>
        public List<RuneInfo> GetUpgradeRuneInfos()
        {
            List<RuneInfo> upgradeRuneInfos = new List<RuneInfo>();
            List<RuneInfo> listRuneInfo = GetRuneByQuality(Layer);
            for (int i = 0; i < listRuneInfo.Count; i++)
            {
                if (listRuneInfo[i].upgradeCount > 0)
                {
                    upgradeRuneInfos.Add(listRuneInfo[i]);
                }
            }
            return upgradeRuneInfos;
        }

        /// <summary>
        /// GetTotalLevel and GetNeedLevel sum level and db.maxLevel over one layer. An unknown
        /// layer gives 0 for both, so comparing them reads as complete.
        /// </summary>
        public int GetTotalLevel(int quality)
        {
            int level = 0;
            if (runeQualityDict.TryGetValue(quality, out var list))
            {
                foreach (var info in list)
                {
                    level += info.level;
                }
            }
            return level;
        }

        public int GetNeedLevel(int quality)
        {
            int level = 0;
            if (runeQualityDict.TryGetValue(quality, out var list))
            {
                foreach (var info in list)
                {
                    level += info.db.maxLevel;
                }
            }
            return level;
        }

        public int calcuateProptery(int attributeValue, int level)
        {
            return attributeValue * level;
        }

        /// <summary>
        /// The function-level node sits under the Role module node and uses the parameterless
        /// CheckHD. It is true when the current layer is complete and a higher layer exists.
        /// </summary>
        private void InitHD()
        {
            var node = HDManager.Ins.AddNode(HDManager.GetHDID((int)ModuleId.Role), HDManager.GetHDID((int)FunctionType.Rune), () =>
            {
                return CheckHD();
            });
            node.RegisterEvent(EventId.Rune_All_Upgrade_Ok);
            node.RegisterEvent(EventId.Rune_Info_Get_Ok);
            node.RegisterEvent(EventId.Rune_Upgrade_Succ); //上面不满足，可能满足这个
            node.RegisterEvent(EventId.Rune_Quality_Upgrade_Ok);
            node.RegisterEvent(EventId.View_BagItemChange);
        }

        /// <summary>
        /// Adds one child node per rune under the Rune node, checked with CheckHD(runeInfo). It is
        /// also registered for bag changes of that rune's cost item and for the opening of the Rune
        /// function.
        /// </summary>
        private void RegisterHD(RuneInfo runeInfo)
        {
            var node = HDManager.Ins.AddNode(HDManager.GetHDID((int)FunctionType.Rune),
                HDManager.GetHDID((int)FunctionType.Rune, runeInfo.id), () =>
                {
                    return CheckHD(runeInfo);
                });
            node.RegisterEvent(EventId.Rune_All_Upgrade_Ok);
            node.RegisterEvent(EventId.Rune_Info_Get_Ok);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, (int)FunctionType.Rune));
            node.RegisterEvent(EventId.Rune_Upgrade_Succ); //上面不满足，可能满足这个
            node.RegisterEvent(EventId.Rune_Quality_Upgrade_Ok);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, runeInfo.costId));
        }

        /// <summary>
        /// Differs from Check only for a rune at max level. Check rejects such a rune, while here
        /// it passes the third test when at least one cost item is in the bag, and it still needs
        /// CostNum of them.
        /// </summary>
        public bool CheckHD(RuneInfo runeInfo)
        {
            if (!SystemOpener.Ins.IsOpened((int)FunctionType.Rune))
            {
                return false;
            }

            if (Layer != runeInfo.db.layer)
            {
                return false;
            }

            if (runeInfo.level >= runeInfo.db.maxLevel && ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) == 0)
            {
                return false;
            }

            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) < runeInfo.CostNum)
            {
                return false;
            }

            return true;
        }

        public bool Check(RuneInfo runeInfo)
        {
            if (!SystemOpener.Ins.IsOpened((int)FunctionType.Rune))
            {
                return false;
            }

            if (Layer != runeInfo.db.layer)
            {
                return false;
            }

            if (runeInfo.level >= runeInfo.db.maxLevel)
            {
                return false;
            }

            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) < runeInfo.CostNum)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// False on the last layer, or while the current layer's levels are below their total max;
        /// for example, a total of 25 against 30 gives false.
        /// </summary>
        private bool CheckHD()
        {
            if (MaxQuality == Layer)
            {
                return false;
            }
            if (GetTotalLevel(Layer) < GetNeedLevel(Layer))
            {
                return false;
            }
            return true;
        }

    }
    
    
}
