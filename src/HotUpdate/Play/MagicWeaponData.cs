/*
 * Builds lookup tables of magic weapon config rows keyed by weapon id and wraps each weapon in an
 * info object that holds its live state. It also derives fetter groups and compose or transform
 * recipes, and keeps a sorted display list. Alongside, it registers HD nodes with HDManager, whose
 * callbacks read that same info state. InitData must run after the info entries exist for any
 * fetter, HD or sort step that looks them up. UpdateMagicWeaponInfo is the entry point for changed
 * server state: it refreshes one weapon, then its fetter status and the sorted list.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// One shared instance; every table below is filled by InitData and emptied by Clean.
    /// </summary>
    public class MagicWeaponData : DataSingleton<MagicWeaponData>
    {
        /// <summary>
        /// Each weapon id maps to all of its star rows in DB enumeration order. The list's count
        /// becomes that weapon's maximum star level, and rows are found by scanning for a matching
        /// level.
        /// </summary>
        private Dictionary<int, List<MagicWeaponStarDB>> starDic = new Dictionary<int, List<MagicWeaponStarDB>>();
        /// <summary>
        /// Same shape as the star table; each weapon's row count becomes its maximum resonance
        /// level.
        /// </summary>
        private Dictionary<int, List<MagicWeaponResonanceDB>> resonanceDic = new Dictionary<int, List<MagicWeaponResonanceDB>>();
        /// <summary>
        /// Optional per weapon. A weapon with no sublimation rows has no entry here, and its
        /// maximum sublimation level is left unset.
        /// </summary>
        private Dictionary<int, List<MagicWeaponSublimationDB>> sublimationDic = new Dictionary<int, List<MagicWeaponSublimationDB>>();
        /// <summary>
        /// Holds one info object per MagicWeaponDB row, keyed by the row id. Fetter groups and HD
        /// callbacks keep references to these same objects.
        /// </summary>
        private Dictionary<int, MagicWeaponInfo> infoDic = new Dictionary<int, MagicWeaponInfo>();
        /// <summary>
        /// Keyed by fetter group id; each value collects every fetter row of that group as its
        /// levels.
        /// </summary>
        private Dictionary<int, MagicWeaponFetterInfo> fetterInfoDic = new Dictionary<int, MagicWeaponFetterInfo>();
        /// <summary>
        /// Keyed by the id of the produced item (TargetId). Entries come from resonance rows'
        /// costItemId and from transform rows' itemId, and the first source to create an entry
        /// wins.
        /// </summary>
        private Dictionary<int, MagicWeaponComposeAndTransformItemInfo> composeInfoDic = new Dictionary<int, MagicWeaponComposeAndTransformItemInfo>();
        /// <summary>
        /// Distinct suitId values in the order they are first met while building the info table.
        /// </summary>
        public List<int> GroupList { get; set; } = new List<int>();
        /// <summary>
        /// -1 means nothing is selected. When set, SortMagicWeapon may pin this weapon to the front
        /// of activeList.
        /// </summary>
        public int CurMagicWeaponId { get; set; } = -1;
        public int CurComposeTargetId { get; set; } = -1;
        /// <summary>
        /// SortMagicWeapon replaces this with a new list, so a reference kept from before a sort no
        /// longer tracks the sorted order.
        /// </summary>
        public List<MagicWeaponInfo> activeList = new List<MagicWeaponInfo>();

        #region Public API

        /// <summary>
        /// Runs the HD setup first and then loads all tables.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitHD();
            InitData();
        }

        /// <summary>
        /// Empties the tables but leaves CurMagicWeaponId and CurComposeTargetId as they are.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            sublimationDic.Clear();
            starDic.Clear();
            resonanceDic.Clear();
            infoDic.Clear();
            fetterInfoDic.Clear();
            composeInfoDic.Clear();
            GroupList.Clear();
            activeList.Clear();
        }
        
        /// <summary>
        /// Writes the server's state into the cached info and lets UpdateDB refresh whatever
        /// depends on those levels. The fetter check and the re-sort run only when the weapon's
        /// FetterGroup has a fetter entry; otherwise activeList keeps its old order.
        /// </summary>
        public void UpdateMagicWeaponInfo(int magicWeaponId, bool active, int star, int resonance,
            int sublimation)
        {
            var info = GetInfoById(magicWeaponId);
            if (info == null)
            {
                // An unknown id is logged and ignored, so nothing changes.
                LogUtil.LogError("出现了一个不存在的法宝ID：" + magicWeaponId);
                return;
            }
            info.IsActive = active;
            info.StarLevel = star;
            info.ResonanceLevel = resonance;
            info.SublimationLevel = sublimation;
            info.UpdateDB();
            
            var fetterInfo = GetFetterInfoByGroup(info.FetterGroup);
            if (fetterInfo != null)
            {
                fetterInfo.CheckActiveStatus();
                SortMagicWeapon();
            }

        }
        
        
        /// <summary>
        /// Linear search of the sorted list; returns -1 when the weapon is not listed.
        /// </summary>
        public int GetMagicWeaponIndexById(int id)
        {
            for (int i = 0; i < activeList.Count; i++)
            {
                if (activeList[i].Id == id)
                    return i;
            }

            return -1;
        }
        
        
        public MagicWeaponComposeAndTransformItemInfo GetComposeInfo(int targetId)
        {
            if (composeInfoDic.ContainsKey(targetId))
            {
                return composeInfoDic[targetId];
            }

            return null;
        }
        
        
        /// <summary>
        /// Returns the first row whose level matches. Returns null if the weapon has no star rows
        /// or that level is missing.
        /// </summary>
        public MagicWeaponStarDB GetStarDBByIDAndLevel(int magicWeaponId, int level)
        {
            if (starDic.ContainsKey(magicWeaponId))
            {
                foreach (var item in starDic[magicWeaponId])
                {
                    if (item.level == level)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        public MagicWeaponResonanceDB GetResonanceDBByIDAndLevel(int magicWeaponID, int level)
        {
            if (resonanceDic.ContainsKey(magicWeaponID))
            {
                foreach (var item in resonanceDic[magicWeaponID])
                {
                    if (item.level == level)
                    {
                        return item;
                    }
                }
            }

            return null;
        }
       
        public MagicWeaponSublimationDB GetSublimationDBByIDAndLevel(int magicWeaponId, int level)
        {
            if (sublimationDic.ContainsKey(magicWeaponId))
            {
                foreach (var item in sublimationDic[magicWeaponId])
                {
                    if (item.level == level)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        
        
        public MagicWeaponInfo GetInfoById(int id)
        {
            if (infoDic.ContainsKey(id))
                return infoDic[id];
            return null;
        }
        /// <summary>
        /// Returns the first weapon, in dictionary enumeration order, whose costItemId equals
        /// fragmentId, or null if none does.
        /// </summary>
        public MagicWeaponInfo GetInfoByFragmentId(int fragmentId)
        {
            foreach (var item in infoDic.Values)
            {
                if(item.Db.costItemId == fragmentId)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Builds a new list on every call; an unknown group gives an empty list.
        /// </summary>
        public List<MagicWeaponInfo> GetInfoByGroup(int group)
        {
            var list = new List<MagicWeaponInfo>();
            foreach (var info in infoDic.Values)
            {
                if (info.Db.suitId == group)
                    list.Add(info);
            }
            return list;
        }
        public MagicWeaponFetterInfo GetFetterInfoByGroup(int group)
        {
            if (fetterInfoDic.ContainsKey(group))
                return fetterInfoDic[group];
            return null;
        }
        public List<MagicWeaponFetterInfo> GetAllFetterInfo()
        {
            // Returns a copy, so adding to or removing from it leaves the table untouched.
            return fetterInfoDic.Values.ToList();
        }

        /// <summary>
        /// Applies the same filter as SortMagicWeapon but returns the weapons unsorted.
        /// </summary>
        public List<MagicWeaponInfo> GetAllActiveOrCanComposeInfo()
        {
            List<MagicWeaponInfo> list = new List<MagicWeaponInfo>();
            foreach (var item in infoDic.Values)
            {
                if (item.IsActive)
                {
                    list.Add(item);
                }
                else if (item.IsCanComposeItem)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Sort keys, in order: composable first, then IsHD, then higher quality, then lower Id.
        /// For example, A (id 3, quality 2, composable), B (id 1, quality 5, active, HD) and C (id
        /// 2, quality 5, active, no HD) sort as A, B, C.
        /// </summary>
        public void SortMagicWeapon()
        {
            activeList.Clear();
            bool HaveHdItem = false;

            foreach (var item in infoDic.Values)
            {
                // Reduces to IsActive or IsCanComposeItem.
                if (item.IsActive || (!item.IsActive && item.IsCanComposeItem))
                {
                    activeList.Add(item);
                    if (item.IsHD)
                    {
                        HaveHdItem = true;
                    }
                }
            }

            activeList = activeList.OrderByDescending(x => x.IsCanComposeItem).ThenByDescending(x => x.IsHD).ThenByDescending(x => x.Db.quality).ThenBy(x => x.Id).ToList();
            
            // The selected weapon is pinned to the front only when at least one listed weapon has
            // IsHD set.
            if (!HaveHdItem)
            {
                return;
            }
            
            var selectedItem = GetInfoById(CurMagicWeaponId);
            // This mirrors the filter above, so a weapon that passes it is in activeList and the
            // index below is never -1.
            if(selectedItem == null || (!selectedItem.IsActive && !selectedItem.IsCanComposeItem))
            {
                return;
            }
            
            var index = GetMagicWeaponIndexById(CurMagicWeaponId);
            activeList.RemoveAt(index);
            activeList.Insert(0, selectedItem);
        }

        #endregion

        #region DataFunction

        /// <summary>
        /// Order matters here. The star and resonance tables must exist before the info loop reads
        /// their counts. Fetter members and HD registration need the info entries. The transform
        /// step appends to compose entries that the resonance loop may already have created.
        /// </summary>
        private void InitData()
        {
            starDic.Clear();
            var dicStarDB = DB.GetAll<MagicWeaponStarDB>();
            foreach (var item in dicStarDB.Values)
            {
                if (!starDic.ContainsKey(item.magicWeaponId))
                {
                    starDic.Add(item.magicWeaponId, new List<MagicWeaponStarDB>());
                }

                starDic[item.magicWeaponId].Add(item);
            }
            
            resonanceDic.Clear();
            var dicResonanceDb = DB.GetAll<MagicWeaponResonanceDB>();
            foreach (var item in dicResonanceDb.Values)
            {
                if (!resonanceDic.ContainsKey(item.magicWeaponId))
                {
                    resonanceDic.Add(item.magicWeaponId, new List<MagicWeaponResonanceDB>());
                }

                resonanceDic[item.magicWeaponId].Add(item);

                // Only the first resonance row that uses a given costItemId creates the compose
                // entry and records its level, weapon id and compose source. Later rows with the
                // same costItemId are skipped.
                if (!composeInfoDic.ContainsKey(item.costItemId))
                {
                    var newInfo = new MagicWeaponComposeAndTransformItemInfo();
                    newInfo.TargetId = item.costItemId;
                    newInfo.Level = item.level;
                    newInfo.MagicWeaponId = item.magicWeaponId;
                    composeInfoDic.Add(item.costItemId, newInfo);

                    // A composeItemId above 0 adds a source. CostNumList is filled in step with
                    // SourceIdList, so both lists stay aligned by index.
                    if (item.composeItemId > 0)
                    {
                        composeInfoDic[item.costItemId].SourceIdList.Add(item.composeItemId);
                        composeInfoDic[item.costItemId].CostNumList.Add(item.composeItemCount);
                    }
                            
                }
            }

            sublimationDic.Clear();
            var dicSublimationDB = DB.GetAll<MagicWeaponSublimationDB>();
            foreach (var item in dicSublimationDB.Values)
            {
                if (!sublimationDic.ContainsKey(item.magicWeaponId))
                {
                    sublimationDic.Add(item.magicWeaponId, new List<MagicWeaponSublimationDB>());
                }

                sublimationDic[item.magicWeaponId].Add(item);
            }

            infoDic.Clear();
            var dicBase = DB.GetAll<MagicWeaponDB>();
            foreach (var item in dicBase.Values)
            {
                var info = new MagicWeaponInfo(item.id);
                info.Db = item;
                // Every weapon must have star and resonance rows; the dictionary indexer throws
                // KeyNotFoundException otherwise.
                info.MAX_StarLevel = starDic[item.id].Count;
                info.MAX_ResonanceLevel = resonanceDic[item.id].Count;
                if (sublimationDic.ContainsKey(item.id))
                {
                    info.MAX_SublimationLevel = sublimationDic[item.id].Count;
                }

                // The info is added before RegisterHD runs, because RegisterHD looks it up through
                // GetInfoById.
                infoDic.Add(item.id, info);
                info.UpdateDB();
                RegisterHD(item.id);

                if (!GroupList.Contains(item.suitId))
                    GroupList.Add(item.suitId);
            }

            //法宝羁绊数据初始化
            fetterInfoDic.Clear();
            var dicFetter = DB.GetAll<MagicWeaponFetterDB>();

            // The first row of a group builds the entry and its member list from the '='-separated
            // items string. Later rows of that group only add to LevelDB, so their items and Name
            // are not read.
            foreach (var item in dicFetter.Values) 
            {
                if (fetterInfoDic.ContainsKey(item.group))
                {
                    fetterInfoDic[item.group].LevelDB.Add(item);
                }
                else
                {
                    var fetterInfo = new MagicWeaponFetterInfo();
                    fetterInfo.Group = item.group;
                    fetterInfo.LevelDB = new List<MagicWeaponFetterDB>();
                    fetterInfo.LevelDB.Add(item);
                    fetterInfo.FetterName = Singleton<Lang>.Ins.DBGet(item.Name);
                    var intList = item.items.ToIntArr('=').ToList();
                    fetterInfo.MagicWeaponInfoList = new List<MagicWeaponInfo>(intList.Count);
                    foreach (var id in intList)
                    {
                        // Each listed id must already be in infoDic; a missing one gives null, and
                        // the next line throws.
                        var magicWeaponInfo = GetInfoById(id);
                        // UpdateMagicWeaponInfo later uses this group id to find the fetter to
                        // re-check.
                        magicWeaponInfo.FetterGroup = item.group;
                        fetterInfo.MagicWeaponInfoList.Add(magicWeaponInfo);
                    }

                    fetterInfoDic.Add(fetterInfo.Group, fetterInfo);
                }
            }

            foreach (var item in fetterInfoDic.Values)
            {
                // Status is set up before the HD node is registered, so the node's first refresh
                // sees it.
                item.InitStatus();
                RegisterFetterHD(item.Group);
            }

            //法宝合成数据初始化
            var dicTransform = DB.GetAll<MagicWeaponFragmentTranformDB>();
            var dicFragment = DB.GetAll<MagicWeaponFragmentItemDB>();
            foreach (var item in dicTransform.Values)
            {
                if (!composeInfoDic.ContainsKey(item.itemId))
                {
                    var newInfo = new MagicWeaponComposeAndTransformItemInfo();
                    newInfo.TargetId = item.itemId;
                    composeInfoDic.Add(item.itemId, newInfo);
                }
                // Adds every fragment item whose quality equals the transform row's quality as a
                // source.
                composeInfoDic[item.itemId].SourceIdList.AddRange(dicFragment.Where((x) => x.Value.quality == item.quality).Select(y=>y.Value.id));
            
                // Pads CostNumList with this row's count until it matches SourceIdList. For
                // example, with 1 source from resonance and 3 added fragments, i runs 1..3 and
                // adds count three times, making 4 and 4.
                for (int i = composeInfoDic[item.itemId].CostNumList.Count; i < composeInfoDic[item.itemId].SourceIdList.Count; i++)
                {
                    composeInfoDic[item.itemId].CostNumList.Add(item.count);
                }
                 
                // One cost list per transform row id; a repeated row id keeps its first list.
                if (!composeInfoDic[item.itemId].CostDic.ContainsKey(item.id))
                {
                    composeInfoDic[item.itemId].CostDic.Add(item.id, new List<int>());
                    composeInfoDic[item.itemId].CostDic[item.id].AddRange(dicFragment.Where((x) => x.Value.quality == item.quality).Select(y=>y.Value.id));
                }
                
            }
             
            
            //根据是否激活排序
            SortMagicWeapon();
        }


        
        
        #endregion

        #region HD

        /// <summary>
        /// Builds the system's HD tree: the system node, an Info node driven by CheckBagHD, and
        /// Presentation and Fetter nodes added without callbacks. The Info node refreshes on weapon
        /// events and on bag changes of each weapon's cost items.
        /// </summary>
        private void InitHD()
        {
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long) 10), HDManager.GetHDID((long) SystemId.MAGIC_WEAPON));
            var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long) SystemId.MAGIC_WEAPON), HDManager.GetHDID((long) E_HDMagicWeaponGroup.Info),
                () => { return CheckBagHD(); });
            
            hdNode.RegisterEvent(EventId.MagicWeapon_InfoGetOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_ActiveOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_FragmentTransfromOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_ResonanceUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_StarUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_SublimationUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_FetterGetRewardOk);
            foreach (var item in infoDic.Values)
            {
                foreach (var id in item.CostIdList)
                {
                    // One bag-change event is registered per cost item id of each weapon currently
                    // in infoDic.
                    hdNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, id));
                }
            }

            // Evaluates the node once after all events are registered.
            hdNode.FreshState();
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long) SystemId.MAGIC_WEAPON),
                HDManager.GetHDID((long) E_HDMagicWeaponGroup.Presentation));
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long) SystemId.MAGIC_WEAPON),
                HDManager.GetHDID((long) E_HDMagicWeaponGroup.Fetter));
        }

        /// <summary>
        /// Adds a child node under InfoSingle whose id combines the group with the weapon id. The
        /// callback captures the info object, so it reads that weapon's live IsHD.
        /// </summary>
        private void RegisterHD(int id)
        {
            var info = GetInfoById(id);
            info.HDId = HDManager.GetHDID((long) E_HDMagicWeaponGroup.InfoSingle, id);
            var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long) E_HDMagicWeaponGroup.InfoSingle),
                info.HDId, () => { return CheckInfoHD(info); });
            
            hdNode.RegisterEvent(EventId.MagicWeapon_InfoGetOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_ActiveOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_FragmentTransfromOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_ResonanceUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_StarUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_SublimationUpgradeOk);
            //背包事件
            foreach (var item in info.CostIdList)
            {
                hdNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, item));
            }
            hdNode.FreshState();
        }

        /// <summary>
        /// Works like RegisterHD for one fetter group, and also listens for the fetter reward
        /// event.
        /// </summary>
        private void RegisterFetterHD(int group)
        {
            var fetterInfo = GetFetterInfoByGroup(group);
            fetterInfo.HDID = HDManager.GetHDID((long) E_HDMagicWeaponGroup.FetterSingle, fetterInfo.Group);
            var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long) E_HDMagicWeaponGroup.FetterSingle),
                fetterInfo.HDID, () => { return CheckFetterHD(fetterInfo); });
            
            hdNode.RegisterEvent(EventId.MagicWeapon_InfoGetOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_ActiveOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_FragmentTransfromOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_ResonanceUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_StarUpgradeOk);
            hdNode.RegisterEvent(EventId.MagicWeapon_SublimationUpgradeOk);
            
            hdNode.RegisterEvent(EventId.MagicWeapon_FetterGetRewardOk);
            hdNode.FreshState();
        }


        /// <summary>
        /// 单个法宝item使用，更新红点
        /// </summary>
        bool CheckInfoHD(MagicWeaponInfo info)
        {
            // When the system is not open, the node stays off whatever the weapon state is.
            if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.MAGIC_WEAPON, false))
                return false;
            return info.IsHD;
        }
        /// <summary>
        /// 背包子界面红点使用
        /// </summary>
        bool CheckBagHD()
        {
            // True as soon as any weapon reports IsHD.
            if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.MAGIC_WEAPON, false))
                return false;
            foreach (var info in infoDic.Values)
            {
                if (info.IsHD)
                    return true;
            }
            return false;
        }

        public bool ChechCost(object data, bool isCheckCost)
        {
            // data must be a List<int> of changed item ids; any other type gives null, and the
            // Contains call below throws.
            List<int>  updateItemIDList = data as List<int>;

            foreach (var info in infoDic.Values)
            {
                // Reads only the first two cost ids, so each weapon's CostIdList needs at least
                // two entries. A single match makes the result true.
                if(updateItemIDList.Contains(info.CostIdList[0]) || updateItemIDList.Contains(info.CostIdList[1]))
                {
                    return true;
                }
            }
            
            return false;
        }
        
        bool CheckFetterHD(MagicWeaponFetterInfo info)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.MAGIC_WEAPON, false))
                return false;
            // True when some fetter level is active but its prize is not yet claimed. PrizeStatus
            // must be at least as long as ActiveStatus.
            for (int i = 0; i < info.ActiveStatus.Count; i++)
            {
                if (info.ActiveStatus[i] && info.PrizeStatus[i] == false)
                {
                    return true;
                }
            }
            return false;
        }
    }

    #endregion
}
