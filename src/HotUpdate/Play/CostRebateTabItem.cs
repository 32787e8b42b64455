/*
 * Tracks which equipment-suit slots are lit, derives suit groupings from the
 * EquipSuitAchievementDB table, and drives a tree of HD nodes from that state, alongside a
 * scroll-list cell for jump entries. ActivationEquipSuitData keeps lit-slot state in SuitData, one
 * TagreSuitInfo per group, filled through AddData and TargeActiveVictory. Suits and SuitGroups are
 * built lazily from the table by InitData. InitHD hangs sixteen slot nodes under two tab nodes,
 * each evaluated by CheckHD. Those nodes re-evaluate whenever TargeActiveVictory fires
 * Target_Suit_Active_Ok or an equipment or bag event arrives.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class CostRebateTabItem : LoopScrollCellItemDelegate
    {
        Transform transform;
        private Text desTxt;
        private int Id;
        private Image preerntIcon;
        private Image selectIcon;
        private Image hdImage;
        private S3Button upBtn;
        private ParamInfo paramInfo;
        private JumpInfo jumpInfo;
        private int systemId;
        private BaseView win;
        public CostRebateTabItem(BaseView win)
        {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            selectIcon = transform.Find("SelectIcon").GetComponent<Image>();
            preerntIcon = transform.Find("ActiviIcon").GetComponent<Image>();
            desTxt = transform.Find("DesTxt").GetComponent<Text>();
            upBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            hdImage = transform.Find("HD").GetComponent<Image>();
            upBtn.OnClickEvent = OnSelectUpClick;
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // The HD key comes from systemId and Id as last set by SetData, so release in
            // OnUnRegister only matches registration if those values have not changed in between.
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(systemId, Id), hdImage.transform.gameObject);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(systemId, Id), hdImage.transform.gameObject);
        }
        private void OnSelectUpClick()
        {
            // Entries with systemId 152 ignore clicks; SetData shows the select icon for exactly
            // these entries.
            if (systemId == 152)
                return;
            SystemId.Open(systemId, Id);
        }
        public override void SetData(object data)
        {
            // Caches the jump target so a later click and the HD register/release calls use this
            // entry's systemId and timeId.
            jumpInfo = data as JumpInfo;
            systemId = jumpInfo.systemId;
            Id = jumpInfo.timeId;
            desTxt.text = Singleton<Lang>.Ins.DBGet(jumpInfo.name);
            // When no window was passed in, the icon load is skipped and the image keeps its
            // previous sprite.
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + jumpInfo.tabIcon, preerntIcon);
            GameObjectUtil.SetActive(selectIcon, systemId == 152);
        }
    }
    public class ActivationEquipSuitData : DataSingleton<ActivationEquipSuitData>
    {
        public override void Initialize()
        {
            base.Initialize();
            // InitHD attaches its root under the node for id 19, so when that node is missing the
            // build waits for the Awaken_HDINIT event.
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(19)) == null)
            {
                Singleton<EventModule>.Ins.WatchEvent(EventId.Awaken_HDINIT, InitHD, 1);
            }
            else
            {
                InitHD();
            }
        }
        List<int> TabList = new List<int>();
        List<int> LevelList = new List<int>();
        /// <summary>
        /// Lit-slot state per suit group: status[i] == 1 means slot i of that group is active.
        /// </summary>
        public Dictionary<int, TagreSuitInfo> SuitData = new Dictionary<int, TagreSuitInfo>();
        /// <summary>
        /// Maps a suitType from the table to its distinct group ids, in the order rows are
        /// enumerated.
        /// </summary>
        public Dictionary<int, List<int>> Suits = new Dictionary<int, List<int>>();
        /// <summary>
        /// Maps a group id to the item ids parsed from its childs string, indexed by slot.
        /// </summary>
        public Dictionary<int, List<int>> SuitGroups = new Dictionary<int, List<int>>();
        public void AddData(TagreSuitInfo tagreSuitInfo)
        {
            // Dictionary.Add throws if the group is already present, so reloading needs Clear
            // first.
            SuitData.Add(tagreSuitInfo.group, tagreSuitInfo);
        }
        public override void Clean()
        {
            base.Clean();
            // Only SuitData is emptied; Suits and SuitGroups keep their table-derived contents.
            Clear();
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        public void TargeActiveVictory(int group, int idx)
        {
            if (SuitData.Count == 0)
            {
                // InitData rebuilds only Suits and SuitGroups; SuitData is not filled by it.
                InitData();
            }
            if (SuitData.ContainsKey(group))
            {
                // idx must be in 0..7, the length of status, or indexing throws.
                SuitData[group].status[idx] = 1;
            }
            else
            {
                var tagreSuitInfo = new TagreSuitInfo();
                tagreSuitInfo.group = group;
                tagreSuitInfo.status[idx] = 1;
                SuitData.Add(group, tagreSuitInfo);
            }
            // The slot nodes built in InitHD listen for this event and recompute through CheckHD.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_Suit_Active_Ok);
        }
        public List<int> GetData(int type)
        {
            if (Suits == null || Suits.Count == 0)
            {
                InitData();
            }
            // Type 1017 returns the suitType 0 groups and 1018 the suitType 1 groups; the cached
            // list itself is returned, so changes by the caller alter the cache.
            if (type == 1017)
            {
                if (!Suits.ContainsKey(0))
                    return null;
                return Suits[0];
            }
            else if (type == 1018)
            {
                if (!Suits.ContainsKey(1))
                    return null;
                return Suits[1];
            }
            return null;
        }
        public bool IsLight(int equipsid, int idx)
        {
            if (!SuitData.ContainsKey(equipsid))
            {
                return false;
            }
            if (SuitData[equipsid].status[idx] == 1)
            {
                return true;
            }
            return false;
        }
        public EquipGroupInfo GetEquips(int equipsId)
        {
            return ManagedSingleton<EquipGroupData>.Ins.GetEquipGroupInfo(equipsId, 0);
        }
        public void Clear()
        {
            SuitData.Clear();
        }
        void InitData()
        {
            Suits.Clear();
            SuitGroups.Clear();
            // Example: a row with suitType 0, group 5 and childs "101=102=103" gives Suits[0] =
            // [5] and SuitGroups[5] = [101, 102, 103]. Only the first row seen for a group sets
            // its SuitGroups entry.
            foreach (var item in DB.GetAll<EquipSuitAchievementDB>())
            {
                if (Suits.ContainsKey(item.Value.suitType))
                {
                    if (!Suits[item.Value.suitType].Contains(item.Value.group))
                    {
                        Suits[item.Value.suitType].Add(item.Value.group);
                    }
                }
                else
                {
                    Suits.Add(item.Value.suitType, new List<int>());
                    Suits[item.Value.suitType].Add(item.Value.group);
                }
                if (!SuitGroups.ContainsKey(item.Value.group))
                {
                    List<int> tem = new List<int>();
                    var strings = item.Value.childs.Split('=');
                    for (int i = 0; i < strings.Length; i++)
                    {
                        tem.Add(strings[i].ToInt());
                    }
                    SuitGroups.Add(item.Value.group, tem);
                }
            }
        }
        public bool IsContain(int itemId)
        {
            return true;
        }
        public EquipSuitAchievementDB GetEquipsInfo(int tab)
        {
            // Returns the first row with this group in DB.GetAll's enumeration order, or null.
            foreach (var item in DB.GetAll<EquipSuitAchievementDB>())
            {
                if (item.Value.group == tab)
                    return item.Value;
            }
            return null;
        }
        public List<int> GetGroups(int tab)
        {
            var db = GetEquipsInfo(tab);
            var ls = new List<int>();
            // Expects tab to exist in the table; slot order follows the '='-separated childs
            // string.
            var childs = db.childs.Split('=');
            foreach (var item in childs)
            {
                ls.Add(item.ToInt());
            }
            return ls;
        }
        public int GetSuitActiveCount(int level)
        {
            if (SuitData.ContainsKey(level))
            {
                var data = SuitData[level];
                var count = 0;
                // Counts lit entries over the whole status array, while GetLightNum checks only
                // the first eight.
                foreach (var item in data.status)
                {
                    if (item == 1)
                        count++;
                }
                return count;
            }
            return 0;
        }
        public int GetLightNum(int group)
        {
            if (SuitData.ContainsKey(group))
            {
                var count = 0;
                for (int i = 0; i < 8; i++)
                {
                    if (SuitData[group].status[i] == 1)
                        count++;
                }
                return count;
            }
            return 0;
        }
        public EquipSuitAchievementDB GetSuitDBbySuitAndNum(int suit, int num)
        {
            var db = DB.GetAll<EquipSuitAchievementDB>();
            var num1 = 0;
            EquipSuitAchievementDB datas = null;
            foreach (var item in db)
            {
                // Picks the row of this group with the largest equipCount not above num. Rows with
                // counts 2, 4, 6 and num 5 give the row with 4. On equal counts the first row met
                // is kept, and null means no row qualifies.
                if (item.Value.group == suit && item.Value.equipCount <= num && datas == null)
                {
                    datas = item.Value;
                    num1 = item.Value.equipCount;
                }
                else if (item.Value.group == suit && item.Value.equipCount <= num && item.Value.equipCount > num1)
                {
                    datas = item.Value;
                    num1 = item.Value.equipCount;
                }
            }
            return datas;
        }
        public int getIdx(List<int> list, int id, int type)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // A group is a candidate only while its slot type is still unlit, whether it has
                // no entry, too short a status array or a status other than 1.
                if (!SuitData.ContainsKey(list[i]) || SuitData[list[i]].status.Length <= type || SuitData[list[i]].status[type] != 1)
                {
                    var group = GetGroups(list[i]);
                    var item = new ItemEntity(id, 0);
                    var itemLight = new ItemEntity(group[type], 0);
                    // The item matches when its quality and jieLevel both reach those of the
                    // group's item for this slot, or when the group lists the item id directly.
                    if (item.quality >= itemLight.quality && (item.itemBaseDB as AwakenEquipDB).jieLevel >= (itemLight.itemBaseDB as AwakenEquipDB).jieLevel)
                    {
                        return i;
                    }
                    else if (group.Contains(id))
                    {
                        return i;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// 获取当前觉醒等级所对应的Idx下标
        /// </summary>
        public int getAwakenIdx(List<int> ls)
        {
            for (int i = 0; i < ls.Count; i++)
            {
                // Compares the jieLevel of each group's first child item with AwakenData's Stage
                // and returns the first matching position, or 0.
                if (DB.Get<AwakenEquipDB>(GetGroups(ls[i])[0]).jieLevel == ManagedSingleton<AwakenData>.Ins.Stage)
                {
                    return i;
                }
            }
            return 0;
        }
        public int GetNextLigntNum(int suit, int num)
        {
            var db = DB.GetAll<EquipSuitAchievementDB>();
            var num1 = 10;
            foreach (var item in db)
            {
                // Finds the smallest equipCount above num for the group, starting from 10. Counts
                // 2, 4, 6 with num 4 give 6; num 6 gives 10.
                if (item.Value.group == suit && item.Value.equipCount > num && item.Value.equipCount < num1)
                {
                    num1 = item.Value.equipCount;
                }
            }
            return num1;
        }
        public void InitHD()
        {
            // Every node is added only when absent, so repeated calls leave the tree unchanged.
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(123)) == null)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(19), HDManager.GetHDID(123), null);
            }
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(123, 1001)) == null)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(123), HDManager.GetHDID(123, 1001), null);
                for (int i = 0; i < 8; i++)
                {
                    if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(123, 1001, i)) == null)
                    {
                        // Copying i gives each delegate its own slot index; capturing the loop
                        // variable directly would make all of them read the final value.
                        var index = i;
                        var hd = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(123, 1001), HDManager.GetHDID(123, 1001, i), delegate { return CheckHD(1001, index); });
                        hd.RegisterEvent(EventId.View_AwakenEquipWear);
                        hd.RegisterEvent(EventId.View_AwakenEquipWearOff);
                        hd.RegisterEvent(EventId.View_AwakenEquipChange);
                        hd.RegisterEvent(EventId.View_BagInited);
                        hd.RegisterEvent(EventId.Target_Suit_Active_Ok);
                        // Computes the initial state right away rather than waiting for the first
                        // registered event.
                        hd.FreshState();
                    }
                }
            }
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(123, 1002)) == null)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(123), HDManager.GetHDID(123, 1002), null);
                for (int i = 0; i < 8; i++)
                {
                    if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(123, 1002, i)) == null)
                    {
                        var index = i;
                        var hd = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(123, 1002), HDManager.GetHDID(123, 1002, i), delegate { return CheckHD(1002, index); });
                        hd.RegisterEvent(EventId.View_AwakenEquipWear);
                        hd.RegisterEvent(EventId.View_AwakenEquipWearOff);
                        hd.RegisterEvent(EventId.View_AwakenEquipChange);
                        hd.RegisterEvent(EventId.View_BagInited);
                        hd.RegisterEvent(EventId.Target_Suit_Active_Ok);
                        hd.FreshState();
                    }
                }
            }
        }
        public bool CheckHD(int tab, int idx)
        {
            // True when the item worn at slot idx qualifies for at least one group of this tab
            // whose slot idx is not yet lit.
            var equipItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx);
            if (equipItem == null)
            {
                return false;
            }
            if (!IsContain(equipItem.itemId))
            {
                return false;
            }
            var group = GetGroupsIdByEquip(equipItem, tab);
            if (group.Count == 0)
            {
                return false;
            }
            foreach (var item in group)
            {
                if (!SuitData.ContainsKey(item))
                {
                    return true;
                }
                else if (SuitData[item].status.Length < idx + 1 || SuitData[item].status[idx] == 0)
                {
                    return true;
                }
            }
            return false;
        }
        public int GetGroupIdByEquip(int itemId, int tab)
        {
            // Uses i as the Suits key, so suitTypes must run 0..Count-1 without gaps; Suits is not
            // built lazily here.
            for (int i = 0; i < Suits.Count; i++)
            {
                for (int j = 0; j < Suits[i].Count; j++)
                {
                    var group = GetEquipsInfo(Suits[i][j]);
                    // Tab 1001 maps to suitType 0 and 1002 to suitType 1.
                    if (group != null && group.suitType == tab - 1001)
                    {
                        var item = DB.Get<AwakenEquipDB>(itemId);
                        if (item != null && group.quality == item.quality)
                        {
                            var strings = group.childs.Split('=');
                            foreach (var item1 in strings)
                            {
                                if (item1.ToInt() == itemId)
                                {
                                    return group.group;
                                }
                            }
                        }
                    }
                }
            }
            return -1;
        }
        public List<int> GetGroupsIdByEquip(ItemEntity itemId, int tab)
        {
            if (SuitGroups == null || SuitGroups.Count == 0)
            {
                InitData();
            }
            var data = DB.GetAll<EquipSuitAchievementDB>();
            var groups = new List<int>();
            foreach (var item in data)
            {
                // Each group is added at most once, and it must be of this tab's suit type and
                // have parsed children.
                if (!groups.Contains(item.Value.group) && item.Value.suitType == tab - 1001 && SuitGroups.ContainsKey(item.Value.group))
                {
                    // The item's AwakenEquipDB type selects the child slot, so it must be a valid
                    // index into the group's child list.
                    var child = DB.Get<AwakenEquipDB>(SuitGroups[item.Value.group][(itemId.itemBaseDB as AwakenEquipDB).type]);
                    if (child != null)
                    {
                        if (child.id == itemId.itemId)
                        {
                            groups.Add(item.Value.group);
                        }
                        else if (itemId.quality >= child.quality && (itemId.itemBaseDB as AwakenEquipDB).jieLevel >= child.jieLevel)
                        {
                            groups.Add(item.Value.group);
                        }
                    }
                }
            }
            return groups;
        }
        public int GetGroupById(int id)
        {
            if (SuitGroups.Count == 0)
            {
                // Returns -1 when SuitGroups has not been built, since this method does not call
                // InitData.
                return -1;
            }
            else
            {
                foreach (var item in SuitGroups)
                {
                    // The first group in dictionary enumeration whose children include id wins.
                    if (item.Value.Contains(id))
                    {
                        return item.Key;
                    }
                }
                return -1;
            }
        }
    }
    public class TagreSuitInfo
    {
        public int group;
        /// <summary>
        /// One entry per slot, eight in all; 1 marks a lit slot.
        /// </summary>
        public int[] status = new int[8];
    }
}
