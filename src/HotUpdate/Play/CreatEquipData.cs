/*
 * Builds cached lookups for an equipment crafting screen from the ManufactureLabelDB and
 * ManufactureDB tables, and hangs HD nodes on them that report whether a craft is affordable.
 * Initialize runs InitData, which splits labels into product tabs and stone labels. It then groups
 * every recipe by thirdTypeId into one of three id tables and three material tables, picked by
 * whether its secondTypeId equals TabSort[1], TabSort[2] or neither. The query methods read those
 * tables and parse recipe item strings, while InitHD builds the node tree whose check delegates
 * compare bag and silver counts through CheckOutHD, CheckintHD and CheckStoneHD. Labels with sort
 * 1 and 2 must exist, because TabSort[1] and TabSort[2] are indexed unchecked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using HotUpdate;

namespace HotUpdate.Play
{
    public class CreatEquipData : DataSingleton<CreatEquipData>
    {
        /// <summary>
        /// Ids of category 1 labels, sorted ascending at the end of the label pass in InitData.
        /// </summary>
        List<int> TabList = new List<int>();
        /// <summary>
        /// Maps a category 1 label's sort value to its id; only keys 1 and 2 are read here, and a
        /// later label with the same sort overwrites an earlier one.
        /// </summary>
        public Dictionary<int, int> TabSort = new Dictionary<int, int>();

        /// <summary>
        /// Filled only for the TabSort[1] and TabSort[2] label ids, each holding the distinct
        /// thirdTypeIds of that tab's recipes in ascending order.
        /// </summary>
        Dictionary<int, List<int>> LevelList = new Dictionary<int, List<int>>();

        /// <summary>
        /// Category 3 label ids; CheckStoneHD uses each one as a thirdTypeId key into
        /// StoneThirdTyoeList.
        /// </summary>
        List<int> StoneList = new List<int>();

        /// <summary>
        /// thirdTypeId to recipe ids for recipes whose secondTypeId is TabSort[1]; ids keep table
        /// order and are not deduplicated.
        /// </summary>
        Dictionary<int, List<int>> OneThirdTyoeList = new Dictionary<int, List<int>>();

        /// <summary>
        /// Same as above for recipes whose secondTypeId is TabSort[2].
        /// </summary>
        Dictionary<int, List<int>> TowThirdTyoeList = new Dictionary<int, List<int>>();

        /// <summary>
        /// Catches every recipe whose secondTypeId matches neither TabSort[1] nor TabSort[2].
        /// </summary>
        Dictionary<int, List<int>> StoneThirdTyoeList = new Dictionary<int, List<int>>();

        /// <summary>
        /// thirdTypeId to the distinct material ids named in the specialCost strings of that
        /// group's recipes; the two fields below do the same for the other groups.
        /// </summary>
        Dictionary<int, List<int>> OneThirdTyoeCostList = new Dictionary<int, List<int>>();

        Dictionary<int, List<int>> TowThirdTyoeCostList = new Dictionary<int, List<int>>();

        Dictionary<int, List<int>> StoneThirdTyoeCostList = new Dictionary<int, List<int>>();

        public override void Initialize()
        {
            base.Initialize();
            InitData();
            // GetData runs on each DailyReset_Hero event, but its body is empty, so a reset leaves
            // these tables untouched.
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, GetData);
        }

        public List<int> GetTabList()
        {
            return TabList;
        }
        public List<int> GetLevelList(int tab)
        {
            // Only the two tabs filled by InitData have an entry; any other tab, including stone
            // labels, yields null.
            if (LevelList.TryGetValue(tab, out var list))
            {
                return list;
            }
            return null;
        }
        public List<int> GetStoneList()
        {
            return StoneList;
        }

        public ItemEntity GetEquipsInfo(int tab, int level)
        {
            // Scans the whole recipe table and returns the first matching recipe whose crafted
            // equipment has type 5, or null if none does.
            foreach (var item in DB.GetAll<ManufactureDB>())
            {
                if (item.Value.secondTypeId == tab && item.Value.thirdTypeId == level)
                {
                    // Takes the first '_' entry of the item string and the text after its '='; for
                    // "1=3005_2=7" this gives 3005, the AwakenEquipDB id.
                    var data2 = DB.Get<AwakenEquipDB>(item.Value.item.Split('_')[0].Split("=")[1].ToInt());
                    if (data2.type == 5)
                    {
                        return new ItemEntity(data2.id, 0, false);
                    }
                }
            }
            return null;
        }

        public ItemEntity GetMerticalItem(int DBid)
        {
            // The same first-entry parse as in GetEquipsInfo, wrapped with count 0.
            return new ItemEntity(DB.Get<ManufactureDB>(DBid).item.Split('_')[0].Split("=")[1].ToInt(), 0, false);
        }
        public int GetMaxCostNum(int DBid)
        {
            ManufactureDB data = DB.Get<ManufactureDB>(DBid);
            List<int> list = new List<int>();
            // The result is the minimum over silver and every special material of how many whole
            // crafts it covers; for example 1000 silver at 200 a craft gives 5.
            int maxNum1 = (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) / (long)data.COST_silver).ToInt();
            list.Add(maxNum1);
            foreach (string str in data.specialCost.Split('_'))
            {
                if (string.IsNullOrEmpty(str)) continue;
                var strs = str.Split("=");
                // Owned count divided by the count after '=', as an integer; for 7 owned and
                // "1001=3" this gives 2, so with 5 from silver the answer is 2.
                int maxNum2 = ManagedSingleton<BagData>.Ins.GetBagItemCount(strs[0].ToInt()) / strs[1].ToInt();
                list.Add(maxNum2);
            }
            // Sorting ascending puts the smallest, limiting count first; the silver entry is
            // always present, so the zero fallback is not reached.
            list.Sort();
            if (list.Count > 0)
            {
                return list[0];
            }
            return 0;
        }
        /// <summary>
        /// 装备 1标签  2等级  类型
        /// </summary>
        public int GetCreatId(int tab, int level, int type)
        {
            // Returns the id of the first recipe in table order that matches the tab, level and
            // equipment type, or 0 when none does.
            foreach (var item in DB.GetAll<ManufactureDB>())
            {
                if (item.Value.secondTypeId == tab && item.Value.thirdTypeId == level
                    && DB.Get<AwakenEquipDB>(item.Value.item.Split('_')[0].Split("=")[1].ToInt()).type == type)
                {
                    return item.Value.id;
                }
            }
            return 0;
        }
        /// <summary>
        /// 获取点击标签 和 等级的 一级装备list
        /// </summary>
        public List<ItemEntity> GetAllEquipIdByLevel(int tab, int level, out List<int> DBIds)
        {
            Dictionary<int, List<int>> dicList = null;
            // Throws KeyNotFoundException if no label with sort 1 or 2 was loaded.
            if (tab == TabSort[1])
            {
                dicList = OneThirdTyoeList;
            }
            else if (tab == TabSort[2])
            {
                dicList = TowThirdTyoeList;
            }
            else
            {
                dicList = StoneThirdTyoeList;
            }
            // The out list starts empty but is replaced by the stored list below; when the level
            // is missing, TryGetValue sets DBIds to null.
            DBIds = new List<int>();
            if (dicList == null)
            {
                return null;
            }
            // DBIds becomes the cached list itself, not a copy, so a caller that edits it changes
            // the table.
            if (!dicList.TryGetValue(level, out DBIds))
            {
                return null;
            }
            List<ItemEntity> res = new List<ItemEntity>();
            // The tab and level are checked again per recipe, which matters for the stone table,
            // where recipes of several secondTypeIds can share a thirdTypeId.
            foreach (var item in DBIds)
            {
                ManufactureDB data = DB.Get<ManufactureDB>(item);
                if (data.secondTypeId == tab && data.thirdTypeId == level)
                {
                    string itemData = data.item.Split('_')[0].Split("=")[1];
                    res.Add(new ItemEntity(itemData.ToInt(), 0, false));
                }
            }
            return res;
        }

        public override void Clean()
        {
            base.Clean();
            Clear();
        }
        public override void Dispose()
        {
            base.Dispose();

        }
        public void GetData()
        {
        }
        public void Clear()
        {
            // TabSort is not cleared here, and nothing here rebuilds the tables after Clear.
            TabList.Clear();
            LevelList.Clear();
            StoneList.Clear();
            OneThirdTyoeList.Clear();
            TowThirdTyoeList.Clear();
            StoneThirdTyoeList.Clear();
            OneThirdTyoeCostList.Clear();
            TowThirdTyoeCostList.Clear();
            StoneThirdTyoeCostList.Clear();
        }
        public void InitList(Dictionary<int, List<int>> ls, int thirdTypeId, int id)
        {
            // Appends the recipe id to the list for its thirdTypeId, creating the list on first
            // use; the second lookup only runs for a new key.
            if (ls.ContainsKey(thirdTypeId))
            {
                ls[thirdTypeId].Add(id);
                return;
            }
            if (!ls.TryGetValue(thirdTypeId, out var list))
            {
                list = new List<int>();
                ls.Add(thirdTypeId, list);
            }
            list.Add(id);
        }
        public void InitCostList(Dictionary<int, List<int>> ls, int thirdTypeId, string strss)
        {
            // Splits specialCost on '_' and keeps the id before each '=', adding only ids not yet
            // listed; "1001=5_1002=3" adds 1001 and 1002.
            if (ls.ContainsKey(thirdTypeId))
            {
                foreach (var itemstre in strss.Split('_'))
                {
                    int id = itemstre.Split('=')[0].ToInt();
                    if (!ls[thirdTypeId].Contains(id))
                    {
                        ls[thirdTypeId].Add(id);
                    }
                }
                return;
            }
            ls.Add(thirdTypeId, new List<int>());
            foreach (var itemstre in strss.Split('_'))
            {
                int id = itemstre.Split('=')[0].ToInt();
                if (!ls[thirdTypeId].Contains(id))
                {
                    ls[thirdTypeId].Add(id);
                }
            }
        }
        void InitData()
        {
            // Labels must be read before recipes, because the recipe pass compares secondTypeId
            // against TabSort[1] and TabSort[2].
            TabList.Clear();
            LevelList.Clear();
            TabSort.Clear();
            foreach (var item in DB.GetAll<ManufactureLabelDB>())
            {
                //成品1，材料2，硅酸盐3
                if (item.Value.category == 1)
                {
                    TabList.Add(item.Value.id);
                    TabSort[item.Value.sort] = item.Value.id;
                }
                else if (item.Value.category == 3)
                {
                    StoneList.Add(item.Value.id);
                }
            }
            TabList.Sort();
            // Both level lists are created before the recipe pass, so these two tabs always have a
            // LevelList entry, even an empty one.
            var List_1 = LevelList[TabSort[1]] = new List<int>();
            var List_2 = LevelList[TabSort[2]] = new List<int>();

            foreach (var item in DB.GetAll<ManufactureDB>())
            {
                if (item.Value.secondTypeId == TabSort[1])
                {
                    InitList(OneThirdTyoeList, item.Value.thirdTypeId, item.Value.id);
                    InitCostList(OneThirdTyoeCostList, item.Value.thirdTypeId, item.Value.specialCost);
                    if (!List_1.Contains(item.Value.thirdTypeId))
                    {
                        List_1.Add(item.Value.thirdTypeId);
                    }
                }
                else if (item.Value.secondTypeId == TabSort[2])
                {
                    InitList(TowThirdTyoeList, item.Value.thirdTypeId, item.Value.id);
                    InitCostList(TowThirdTyoeCostList, item.Value.thirdTypeId, item.Value.specialCost);
                    if (!List_2.Contains(item.Value.thirdTypeId))
                    {
                        List_2.Add(item.Value.thirdTypeId);
                    }
                }
                else
                {
                    InitList(StoneThirdTyoeList, item.Value.thirdTypeId, item.Value.id);

                    // Stone recipe costs go into StoneThirdTyoeCostList, so StoneThirdTyoeList
                    // holds recipe ids only.
                    InitCostList(StoneThirdTyoeCostList, item.Value.thirdTypeId, item.Value.specialCost);
                }
            }
            List_1.Sort();
            List_2.Sort();
            // InitHD needs parent node 19; if it does not exist yet, building waits for the
            // Awaken_HDINIT event instead of running now.
            if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(19L)) == null)
            {
                AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Awaken_HDINIT, InitHD, 1);
                return;
            }
            InitHD();
        }

        public List<int> GetCreatCost(int tab, int key)
        {
            // A tab that matches TabSort[1] or TabSort[2] but lacks the key still falls through to
            // the stone table; an empty new list is returned when nothing matches.
            if (tab == TabSort[1])
            {
                if (OneThirdTyoeCostList.ContainsKey(key))
                {
                    return OneThirdTyoeCostList[key];
                }
            }
            else if (tab == TabSort[2])
            {
                if (TowThirdTyoeCostList.ContainsKey(key))
                {
                    return TowThirdTyoeCostList[key];
                }
            }
            if (StoneThirdTyoeCostList.ContainsKey(key))
            {
                return StoneThirdTyoeCostList[key];
            }
            return new List<int>();
        }
        public void InitHD()
        {
            // Each node is added only if missing, so calling InitHD again does not duplicate nodes
            // already present.
            if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(122L)) == null)
                AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(19L), HDManager.GetHDID(122L));
            if (TabList.Count == 0)
                return;
            foreach (var tab in TabList)
            {
                if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(122L, tab)) == null)
                    AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(122L), HDManager.GetHDID(122L, tab));
                if (LevelList.ContainsKey(tab))
                {
                    foreach (var level in LevelList[tab])
                    {
                        if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(122L, tab, level)) == null)
                        {
                            // Copies keep the delegate's values fixed for this tab and level.
                            int tab1 = tab;
                            int level1 = level;
                            HDNode node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(122L, tab), HDManager.GetHDID(122L, tab, level),
                                 () => { return CheckOutHD(tab1, level1); });
                            // The node re-evaluates on a craft, on currency 2 changes, on refresh
                            // and on bag changes of each material id in that level's cost list.
                            node.RegisterEvent(EventId.View_CreatEquipOk);

                            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, 2));//非自动；受货币影响
                            node.RegisterEvent(EventId.View_AwakenEquipRefresh);
                            foreach (var item in GetCreatCost(tab, level))
                            {
                                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, item));
                            }
                            node.FreshState();
                        }
                        // A second branch keyed by tab + 20 mirrors the first, but its check is
                        // CheckintHD, which skips the needLevel test.
                        if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(122L, tab + 20)) == null)
                            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(122L), HDManager.GetHDID(122L, tab + 20));
                        if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(122L, tab + 20, level)) == null)
                        {
                            int tab2 = tab;
                            int level2 = level;
                            HDNode node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(122L, tab + 20), HDManager.GetHDID(122L, tab + 20, level),
                                     () => { return CheckintHD(tab2, level2); });
                            node.RegisterEvent(EventId.View_CreatEquipOk);

                            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, 2));//非自动；受货币影响
                            node.RegisterEvent(EventId.View_AwakenEquipRefresh);
                            foreach (var item in GetCreatCost(tab, level))
                            {
                                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, item));
                            }
                            node.FreshState();
                        }
                    }
                }
            }

            if (AOT.Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(1019L)) == null)
            {
                // The stone node hangs under id (122, 99999) rather than under a stone label node.
                HDNode node = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(122L, 99999L), HDManager.GetHDID(1019L),
                 () => { return CheckStoneHD(); });
                node.RegisterEvent(EventId.View_CreatEquipOk);
                foreach (var item in StoneThirdTyoeCostList)
                {
                    // The first material of each stone level is watched for bag changes.
                    node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, item.Value[0]));
                }
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, 2));//非自动；受货币影响
                node.FreshState();
            }

        }
        public bool CheckStoneHD()
        {
            // Each stone label is tried in order, and the result is true as soon as one can be
            // afforded.
            if (StoneList.Count == 0)
            {
                return false;
            }
            foreach (var tab in StoneList)
            {
                if (StoneThirdTyoeList.ContainsKey(tab))
                {
                    // Only the first recipe listed for the stone level is checked.
                    ManufactureDB data = DB.Get<ManufactureDB>(StoneThirdTyoeList[tab][0]);
                    if (data == null)
                    {
                        continue;
                    }
                    //材料
                    var text = data.Costs.First();
                    int pa = ManagedSingleton<BagData>.Ins.GetBagItemCount(text.Key);
                    //银币
                    if (pa >= text.Value)
                    {
                        if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) < data.COST_silver)
                        {
                            continue;
                        }
                        return true;
                    }
                }

            }
            return false;
        }

        public bool CheckOutHD(int tab, int level)
        {
            Dictionary<int, List<int>> dicList = null;
            // Tab selection matches GetAllEquipIdByLevel, so a stone or unknown tab reads
            // StoneThirdTyoeList.
            if (tab == TabSort[1])
            {
                dicList = OneThirdTyoeList;
            }
            else if (tab == TabSort[2])
            {
                dicList = TowThirdTyoeList;
            }
            else
            {
                dicList = StoneThirdTyoeList;
            }
            if (dicList == null)
            {
                return false;
            }
            if (!dicList.TryGetValue(level, out var list))
            {
                return false;
            }
            foreach (var lsit in list)
            {


                ManufactureDB data = DB.Get<ManufactureDB>(lsit);
                if (data.secondTypeId == tab && data.thirdTypeId == level)
                {
                    //银币
                    if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) < data.COST_silver)
                    {
                        continue;
                    }
                    var equitpData = DB.Get<AwakenEquipDB>(data.ItemId);
                    // A recipe is skipped when its equipment needLevel is below the current
                    // AwakenData Stage.
                    if (equitpData.needLevel < ManagedSingleton<AwakenData>.Ins.Stage)
                    {
                        continue;
                    }

                    bool flag = true;
                    // A recipe counts only if every cost entry is covered by the bag; the first
                    // shortfall rejects it.
                    foreach (var materical in data.Costs)
                    {
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(materical.Key) < materical.Value)
                        {
                            flag = false;
                            break;
                        }
                    }
                    // Returns true on the first recipe that passes silver, stage and all material
                    // checks.
                    if (flag)
                    {
                        return flag;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same check as CheckOutHD without the needLevel against Stage test.
        /// </summary>
        public bool CheckintHD(int tab, int level)
        {
            Dictionary<int, List<int>> dicList = null;
            if (tab == TabSort[1])
            {
                dicList = OneThirdTyoeList;
            }
            else if (tab == TabSort[2])
            {
                dicList = TowThirdTyoeList;
            }
            else
            {
                dicList = StoneThirdTyoeList;
            }
            // An unknown level, or one absent from the chosen table, gives false.
            if (!dicList.TryGetValue(level, out var list))
            {
                return false;
            }
            foreach (var lsit in list)
            {


                ManufactureDB data = DB.Get<ManufactureDB>(lsit);
                if (data.secondTypeId == tab && data.thirdTypeId == level)
                {
                    //银币
                    if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) < data.COST_silver)
                    {
                        continue;
                    }

                    bool flag = true;
                    foreach (var materical in data.Costs)
                    {
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(materical.Key) < materical.Value)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        return flag;
                    }
                }
            }
            return false;
        }

    }
}
