/*
 * Client-side data for awakened equipment: it builds the red-dot hint nodes for equipment slots
 * and forging, works out the dismantle rewards shown to the player from config tables, and sends
 * bulk forge and bulk wear requests based on what the bag holds. Initialize either runs InitHD at
 * once, when the node with HD id 19 already exists, or defers it until Awaken_HDINIT fires, since
 * InitHD hangs its nodes under that node. InitHD fills costId through InitCost, so the forge-slot
 * nodes re-check whenever any intensify cost item changes in the bag. The reward, success-rate and
 * max-level helpers all search IntensifyLevelAttrRateDB rows matched on jieLevel and level.
 */
using System;
using System.Collections.Generic;
using AOT;

using System.Linq;
using HotUpdate.Event;
using Cysharp.Threading.Tasks;
using HotUpdate;

namespace HotUpdate.Play
{
    /// <summary>
    /// Plain holder for one forge attribute row: a name, a type code, and the current and next
    /// values kept as strings.
    /// </summary>
    public class ForgeAttrInfo
    {
        public string name;
        public int type;
        public string value;
        public string nextValue;
    }


    public class AwakenEquipData : DataSingleton<AwakenEquipData>
    {
        /// <summary>
        /// Distinct item ids that appear as a cost in any IntensifyLevelAttrRateDB row. InitCost
        /// fills it on first need, and InitHD uses it to subscribe every forge-slot node to
        /// bag-change events for those items.
        /// </summary>
        private List<int> costId = new List<int>();
        
        public override void Initialize()
        {
            base.Initialize();
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, GetData);

            //此处如果 表没加载完成，这儿注册的系统可能没创建
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(19)) == null)
            {
                // Without node 19 the nodes added by InitHD would have no parent, so InitHD waits
                // for the Awaken_HDINIT event.
                Singleton<EventModule>.Ins.WatchEvent(EventId.Awaken_HDINIT, InitHD,1);
            }
            else
            {
                InitHD();
            }
           
        }


        /// <summary>
        /// Rebuilds costId from scratch. Each COST_item entry is read as id=count and only the part
        /// before '=' is kept, so an entry "1001=5" adds 1001 once, however many rows list it.
        /// </summary>
        public void InitCost()
        {
            costId.Clear();
            var awakenMap = DB.GetAll<IntensifyLevelAttrRateDB>();
            foreach (var one in awakenMap)
            {
                foreach (var i in one.Value.COST_item)
                {
                    int id = i.Split('=')[0].ToInt();
                    if (!costId.Contains(id))
                    {
                        costId.Add(id);
                    }
                }
            }
        }


        /// <summary>
        /// 获取装备表 TAB，这样配置比较方便
        /// </summary>
        /// <returns></returns>
        public List<int> GetEquipTab()
        {
            // Returns the slot indices 0 through 7, the same eight positions that FastEquip and
            // InitHD loop over.
            List<int> tmpList = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                tmpList.Add(i);
            }
            return tmpList;
        }

        public override void Clean()
        {
            base.Clean();
            // Clear has an empty body, so Clean leaves costId and the registered nodes as they
            // are.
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
        }
        
        public bool IsMaxLevel(ItemEntity equipData)
        {
            // An item whose config is not an AwakenEquipDB counts as maxed and gets no table
            // lookup.
            var config = equipData.itemBaseDB as AwakenEquipDB;
            if (config == null)
            {
               return true;
            }
            var map = DB.GetAll<IntensifyLevelAttrRateDB>();
            // The item is not maxed only when a row exists for its jieLevel at QhLevel + 1. For
            // example, QhLevel 4 looks for a level-5 row of the same tier.
            foreach (var one in map.Values)
            {
                if (one.jieLevel == config.jieLevel &&
                    one.level == equipData.equipClientProto.QhLevel + 1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 服务器没做，客户端这样啦
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        public List<ItemEntity> GetEquipResloveReward(List<ItemEntity> props)
        {
            // Adds up everything dismantling the given items would return, keeping one ItemEntity
            // per item id. When an id shows up again, from another source or another item, its
            // count is added to the first entity created for that id.
            var randomDB = DB.GetAll<IntensifyLevelAttrRateDB>();
            Dictionary<int,ItemEntity> prizeLs=new Dictionary<int, ItemEntity>();

            // Empty input returns an empty list without reading any table.
            if (props.Count == 0)
            {
                return prizeLs.Values.ToList();
            }

            foreach (var item in props)
            {
                // The resolve row is chosen by the quality and jieLevel of the equipment config.
                // An item with no matching row adds nothing at all, not even its intensify refund,
                // because every reward branch sits inside this check.
                EquipResolveDB equipResolveDB = GetEquipResloveDB(((item.itemBaseDB as AwakenEquipDB).quality), ((item.itemBaseDB as AwakenEquipDB).jieLevel));
                if (equipResolveDB != null)
                {
                    //分解第一种奖励：货币
                    if (equipResolveDB.PRIZE_CurrencyStruct1 != null)
                    {
                        foreach (var a in equipResolveDB.PRIZE_CurrencyStruct1)
                        {
                            ItemEntity temp=new ItemEntity(a.Key,a.Value);
                            if (prizeLs.ContainsKey(temp.itemId))
                            {
                                prizeLs[temp.itemId].count += temp.count;
                            }
                            else
                            {
                                prizeLs.Add(temp.itemId,temp);
                            }
                        }
                    }
                    //分解第二种奖励：道具
                    if (equipResolveDB.PRIZE_ItemStruct != null)
                    {
                        foreach (var a in equipResolveDB.PRIZE_ItemStruct)
                        {
                            ItemEntity temp=new ItemEntity(a.Key,a.Value);
                            if (prizeLs.ContainsKey(temp.itemId))
                            {
                                prizeLs[temp.itemId].count += temp.count;
                            }
                            else
                            {
                                prizeLs.Add(temp.itemId,temp);
                            }
                        }
                    }

                    //分解第三种奖励：大富翁装备道具
                    if (item.equipClientProto.CompounderID!=null)
                    {
                        //解析锻造该装备的角色Hero，判断锻造时的id
                        HeroId heroId=new HeroId();
                        // The forger's id is decoded from CompounderID and compared with the
                        // player's own hero id, so FJ_PRIZE_item is paid only for equipment the
                        // player forged.
                        heroId.DecodeForHeroIDProto(item.equipClientProto.CompounderID);
                        if (heroId.IsSame(GlobalModule.SelfData.HeroId))
                        {
                            //拿出我装备的道具信息
                            AwakenEquipDB aweakenEquip = (item.itemBaseDB as AwakenEquipDB);
                            //取出装备对应的奖励配置
                            if (aweakenEquip.FJ_PRIZE_item!=null&&aweakenEquip.FJ_PRIZE_item.Length>0)
                            {
                                foreach (var t in aweakenEquip.FJ_PRIZE_item)
                                {
                                    if (!string.IsNullOrEmpty(t))
                                    {
                                        // Each non-empty entry is read as two '_'-separated parts,
                                        // each in key=value form. The value of the first part is
                                        // the item id and the value of the second is the count, so
                                        // "a=2001_b=3" gives item 2001 with count 3.
                                        string[] prize1 = t.Split('_');
                                        int id = prize1[0].Split('=')[1].ToInt();
                                        int count = prize1[1].Split('=')[1].ToInt();
                                        ItemEntity temp=new ItemEntity(id, count);
                                        if (prizeLs.ContainsKey(temp.itemId))
                                        {
                                            prizeLs[temp.itemId].count += temp.count;
                                        }
                                        else
                                        {
                                            prizeLs.Add(temp.itemId,temp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (item.equipClientProto.QhLevel != 0)
                    {
                        // Refunds the cost of every level reached. QhLevel 3 adds the COST_item
                        // entries of the level-3, level-2 and level-1 rows for the item's
                        // jieLevel, each read as id=count. A QhLevel of 0 skips the refund.
                        for (int i = item.equipClientProto.QhLevel; i > 0; i--)
                        {
                            foreach (var ojb in randomDB)
                            {
                                if (ojb.Value.jieLevel == (item.itemBaseDB as AwakenEquipDB).jieLevel&&
                                    ojb.Value.level==i)
                                {
                                    foreach (var cost in ojb.Value.COST_item)
                                    {
                                        //第四种奖励：强化材料返还
                                        string[] nums = cost.Split('=');
                                        ItemEntity temp=new ItemEntity(nums[0].ToInt(),nums[1].ToInt());
                                        if (prizeLs.ContainsKey(temp.itemId))
                                        {
                                            prizeLs[temp.itemId].count += temp.count;
                                        }
                                        else
                                        {
                                            prizeLs.Add(temp.itemId,temp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return prizeLs.Values.ToList();
        }

        public EquipResolveDB GetEquipResloveDB(int Qua,int Jie)
        {
            // Linear scan that returns the first EquipResolveDB whose quality and jieLevel both
            // match, or null when none does.
            var db=DB.GetAll<EquipResolveDB>();
            foreach (var item in db.Values)
            {
                if (item.quality == Qua && item.jieLevel == Jie)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks every bag equipment whose next intensify level can be paid for, reserving its
        /// costs so later items only count what is left. Items are taken in GetEquipList order, so
        /// earlier ones win when materials run short. The chosen idx values go out in one
        /// EquipIntensify request, or a tip is shown when none qualify.
        /// </summary>
        public void FastForge()
        {
            var bagData = ManagedSingleton<BagData>.Ins;
            var EquipList = bagData.GetEquipList();
            if (EquipList.Count == 0)
            {
                return;
            }
            // Amount of each cost id already reserved by equipment accepted earlier in this pass.
            Dictionary<int, int> checkDict = new Dictionary<int, int>();
            List<int> forgeList = new List<int>();
            foreach (var equip in EquipList)
            {
                var equipCfg = DB.Get<AwakenEquipDB>(equip.itemId);
                List<int> itemidlist = new List<int>();
                // GetItemCost fills itemidlist with the cost ids and returns their counts at the
                // same positions. An item that gets an empty id list is skipped.
                List<int> costList = AttrUtils.GetItemCost(equipCfg, equip.equipClientProto.QhLevel + 1, ref itemidlist);
                if (itemidlist.Count>0)
                {
                    bool bCanForge = true;
                    for (int j = 0; j < itemidlist.Count; j++)
                    {
                        // Currencies are checked against GetValues and other items against
                        // GetBagItemCount.
                        if (bagData.IsCurrency(itemidlist[j]))
                        {
                            if (checkDict.ContainsKey(itemidlist[j]))
                            {
                                // For example, with a cost of 50, 30 already reserved and 70
                                // owned, 80 > 70, so this equipment is rejected.
                                if (costList[j] + checkDict[itemidlist[j]] > bagData.GetValues(itemidlist[j]))
                                {
                                    bCanForge = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (costList[j] > bagData.GetValues(itemidlist[j]))
                                {
                                    bCanForge = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (checkDict.ContainsKey(itemidlist[j]))
                            {
                                if (costList[j] + checkDict[itemidlist[j]] > bagData.GetBagItemCount(itemidlist[j]))
                                {
                                    bCanForge = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (costList[j] > bagData.GetBagItemCount(itemidlist[j]))
                                {
                                    bCanForge = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (bCanForge)
                    {
                        // Costs are reserved only after every one of them has passed, so a
                        // rejected item reserves nothing.
                        for (int j = 0; j < itemidlist.Count; j++)
                        {
                            if (checkDict.ContainsKey(itemidlist[j]))
                            {
                                checkDict[itemidlist[j]] += costList[j];
                            }
                            else
                            {
                                checkDict.Add(itemidlist[j], costList[j]);
                            }
                        }
                        forgeList.Add(equip.idx);
                    }
                }
            }
            if (forgeList.Count==0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("材料不足，无法强化"));
                return;
            }
            BaseRequester<ItemRequester>.Ins.EquipIntensify(true, forgeList, false);
        }

        /// <summary>
        /// For each of the eight slots, compares the worn item with the first entry of that slot's
        /// candidate list. It sends a wear request when the slot is empty, or when the candidate
        /// differs in item id or in intensify level.
        /// </summary>
        public void FastEquip()
        {
            int nNum = 0;
            for (int i = 0; i < 8; ++i)
            {
                var oItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(i);
                var itemList = ManagedSingleton<BagData>.Ins.GetPosEquipItemByIdx(i);
                if (itemList.Count == 0)
                {
                    continue;
                }

                if (oItem == null ||
                    itemList.Count > 0 &&
                    (itemList[0].itemId != oItem.itemId ||
                     itemList[0].equipClientProto.QhLevel != oItem.equipClientProto.QhLevel))
                {
                    BaseRequester<ItemRequester>.Ins.WearEquip(itemList[0].idx);
                    nNum++;
                }
            }//end for i
            // nNum counts the wear requests sent; the tip appears only when no slot changed.
            if (nNum == 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("暂无满足条件的装备"));
            }
        }

        /// <summary>
        /// 根据阶级判断是否装备可穿戴
        /// </summary>
        /// <param name="item">装备数据</param>
        /// <returns></returns>
        public bool IsCanEquip(ItemEntity item)
        {
            // Wearable when the item is equipment and its needLevel does not exceed the current
            // AwakenData Stage; a needLevel equal to Stage passes.
            if (item.itemType==ItemType.Equip&&(item.itemBaseDB as AwakenEquipDB).needLevel <= ManagedSingleton<AwakenData>.Ins.Stage)
            {
                return true;
            }
            return false;
        }

        public string GetForgeRate(int AwakneLevel,int QHlevel)
        {
            var allConfig = DB.GetAll<IntensifyLevelAttrRateDB>();
            foreach (var a in allConfig)
            {
                if (a.Value.jieLevel == AwakneLevel&&a.Value.level==QHlevel)
                {
                    // chance is parsed as an integer, divided by 100 and rounded to two decimals,
                    // so "8550" shows 85.5. With no matching row the rate shows 0.
                    float temp = a.Value.chance.ToInt()/100f;
                    return string.Format(Singleton<Lang>.Ins.Get("成功率：{0}%"), Math.Round(temp,2));
                }
            }
            return string.Format(Singleton<Lang>.Ins.Get("成功率：{0}%"), 0);
        }
        
        /// <summary>
        /// 判断洗练红点是否可用
        /// </summary>
        /// <param name="Jie">阶级</param>
        /// <param name="num">拥有多少个装备</param>
        /// <param name="Qua">品质</param>
        /// <returns></returns>
        public bool IsConditionOk(int Jie,int num,int Qua)
        {
            // Returns false when system 121 is not opened or the bag holds no equipment.
            if (!ManagedSingleton<SystemOpener>.Ins.IsOpened(121))
            {
                return false;
            }
            var EquipList = ManagedSingleton<BagData>.Ins.GetEquipList();
            if (EquipList == null || EquipList.Count == 0)
            {
                return false;
            }
            int temp = 0;
            // Counts items whose jieLevel and quality are at or above Jie and Qua. The condition
            // holds once that count reaches num, so num 3 needs at least three such items.
            foreach (var one in EquipList)
            {
                if ((one.itemBaseDB as AwakenEquipDB).jieLevel >= Jie&&one.quality>=Qua)
                {
                    temp++;
                }
            }
            if (temp >= num)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Builds the hint tree under node 19. Node 121 gets two branches: one through 1015 to
        /// eight slot nodes checked by CheckHD, and one through 124 to the group node (124, 9) with
        /// eight slot nodes checked by CheckForgeHD. Node 124 also gets node 1020, checked by
        /// checkForge. Every node except 1015 is added only when GetHDNode does not already find
        /// it.
        /// </summary>
        public void InitHD()
        {
            if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(121)) == null)
            {
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(19), HDManager.GetHDID(121));
            }

            {
                //一级
                Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(121), HDManager.GetHDID(1015));
                for (int i = 0; i < 8; i++)
                {
                    if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(1015, i)) == null)
                    {
                        // The loop variable is copied so that each lambda keeps its own slot
                        // index. A for-loop variable is shared across iterations, so without the
                        // copy every node would see 8.
                        int idx = i;
                        Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(1015), HDManager.GetHDID(1015, i),
                            (() => { return CheckHD(idx); }));
                    }
                }

                //斜杠的下一级----锻造
                if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(124)) == null)
                {
                    Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(121), HDManager.GetHDID(124));
                }

                if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(124, 9)) == null)
                {
                    Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(124), HDManager.GetHDID(124, 9));
                }

                for (int i = 0; i < 8; i++)
                {
                    if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(124, i)) == null)
                    {
                        int idx = i;
                        var parentName = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(124, 9),
                            HDManager.GetHDID(124, i),
                            (() => { return CheckForgeHD(idx); }));
                        // Forge-slot nodes are registered to be re-checked on wear, forge success,
                        // wear-off and bag init, and on bag changes of any cost item.
                        parentName.RegisterEvent(EventId.View_AwakenEquipWear);
                        parentName.RegisterEvent(EventId.View_AwakenEquipForgeOk);
                        parentName.RegisterEvent(EventId.View_AwakenEquipWearOff);
                        parentName.RegisterEvent(EventId.View_BagInited);
                        // costId is filled once, on first need, and shared by all eight forge-slot
                        // nodes.
                        if (costId == null || costId.Count == 0)
                        {
                            InitCost();
                        }

                        foreach (var evt in costId)
                        {
                            parentName.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey,
                                evt));
                        }


                        parentName.FreshState();
                    }
                }

                //装备强化一键强化的红点
                if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(1020)) == null)
                {
                    // Node 1020 is registered for the same wear and forge events plus
                    // View_AwakenEquipQHTotleOk; it has no bag-item subscriptions.
                    var parentName = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(124),
                        HDManager.GetHDID(1020),
                        (checkForge));
                    parentName.RegisterEvent(EventId.View_AwakenEquipWear);
                    parentName.RegisterEvent(EventId.View_AwakenEquipWearOff);
                    parentName.RegisterEvent(EventId.View_AwakenEquipForgeOk);
                    parentName.RegisterEvent(EventId.View_AwakenEquipQHTotleOk);

                    parentName.FreshState();
                }
            }
        }

        bool checkForge()
        {
            // Adds up QhLevel across the bag equipment list, skipping null items and items without
            // a proto.
            int qhTotalLevel = 0;
            var equipLis = ManagedSingleton<BagData>.Ins.GetEquipList();
            for (int i = 0, count = equipLis.Count; i < count; i++)
            {
                if (equipLis[i] != null && equipLis[i].equipClientProto != null)
                {
                    qhTotalLevel += equipLis[i].equipClientProto.QhLevel;
                }
            }
            // True when the IntensifyLevelsDB row after the current QHTotalLevelId exists and its
            // level has been reached. For example, with current id 4, row 5 at level 40 and a
            // total of 42, the result is true. With no next row it is false.
            var nextLvConfig =
                DB.Get<IntensifyLevelsDB>(ManagedSingleton<BagData>.Ins.QHTotalLevelId + 1);
            return nextLvConfig != null && qhTotalLevel >= nextLvConfig.level;
        }


        bool CheckHD(int type)
        {
            // The slot hint is on when some bag equipment for this slot type is wearable at the
            // current stage and has a larger GetAwakenEquipAttr value than the worn item; equal
            // values do not count.
            var curEquip = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(type);
            var curValue =ManagedSingleton<BagData>.Ins.GetAwakenEquipAttr(curEquip);
            var bag = ManagedSingleton<BagData>.Ins;
            var stage = ManagedSingleton<AwakenData>.Ins.Stage;
            for (int i = 0; i < bag.EquipList.Count; i++)
            {
                var item = bag.EquipList[i];
                if (item.itemType==ItemType.Equip)
                {
                    var db = item.itemBaseDB as AwakenEquipDB;
                    if (db.type==type&&db.needLevel <= stage &&  bag.GetAwakenEquipAttr(item) > curValue)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        bool CheckForgeHD(int type)
        {
            // An empty slot never shows the forge hint; otherwise BagData.IsCanForgeByPos decides
            // for that slot.
            var oItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(type);
            if (oItem == null)
            {
                return false;
            }
            return ManagedSingleton<BagData>.Ins.IsCanForgeByPos(type);
        }
    }
}
