/*
 * Groups the weapon-spirit strengthening and star tables by group id for lookup by level or star,
 * answers questions about the weapon-spirit items in the bag, and drives the weapon-spirit red
 * dots. The bag questions cover which items are free, which are worn by an actor, which can serve
 * as star material, and which are limited to a race or actor. Initialize must build the tables
 * before the red-dot nodes, because the nodes listen for bag changes to CostItemId, which InitData
 * sets. Each race node re-evaluates through CheckHD, which lists that race's items with
 * GetInfoByRace and reports true as soon as one can be strengthened, starred up or worn. An item
 * counts as worn when its proto's ActorId is above 0.
 */
namespace HotUpdate.Play
{
    using AOT;
    using HotUpdate.Event;
    using System.Collections.Generic;
    using System.Linq;

    public class WeaponSpiritData : DataSingleton<WeaponSpiritData>
    {
        /// <summary>
        /// Strengthening rows keyed by group; each list holds that group's rows in table order and
        /// is searched linearly by level.
        /// </summary>
        private Dictionary<int, List<WeaponSpiritGroupDB>> levelDbDic = new Dictionary<int, List<WeaponSpiritGroupDB>>();
        /// <summary>
        /// Star rows keyed by group, searched linearly by star.
        /// </summary>
        private Dictionary<int, List<WeaponSpiritStarDB>> starDbDic = new Dictionary<int, List<WeaponSpiritStarDB>>();
        /// <summary>
        /// Item id of the first cost entry in the strengthening row keyed 2, read in InitData; the
        /// red-dot nodes watch bag changes to this item.
        /// </summary>
        public int CostItemId { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            InitData();
            InitHD();
        }

		/// <summary>
		/// Empties both tables; the lookups below rebuild them from the config on their next call.
		/// </summary>
		public override void Clean()
		{
			base.Clean();
			levelDbDic.Clear();
			starDbDic.Clear();
		}

        public WeaponSpiritGroupDB GetLevelDBByGroupAndLevel(int levelGroup, int level)
        {
            // An empty table, as after Clean, is rebuilt before the search.
            if (levelDbDic.Count == 0)
            {
                InitData();
            }

            if (levelDbDic.ContainsKey(levelGroup))
            {
                foreach (var db in levelDbDic[levelGroup])
                {
                    if (db.level == level)
                    {
                        return db;
                    }
                }
            }
            // Null when the group is unknown or has no row for that level, for example the level
            // after the last one.
            return null;
        }

        public WeaponSpiritStarDB GetStarDBByGroupAndLevel(int starGroup, int starLevel)
        {
            if (starDbDic.Count == 0)
            {
                InitData();
            }

            if (starDbDic.ContainsKey(starGroup))
            {
                foreach (var db in starDbDic[starGroup])
                {
                    if (db.star == starLevel)
                    {
                        return db;
                    }
                }
            }
            return null;
        }

        public Dictionary<int, BigInt> GetAttrByLevel(int levelGroup, int level)
        {
            var db = GetLevelDBByGroupAndLevel(levelGroup, level);
            if (db != null)
            {
                // Returns the row's attribute dictionary, or null when no row matches.
                return db.ATTR_AttributeStruct;
            }
            return null;
        }
        /// <summary>
        /// 获取可分解的信物
        /// </summary>
        /// <returns></returns>
        public List<ItemEntity> GetAllCanResolveInfo()
        {
            // Items that are not worn and whose config has no actor limit, meaning an actorLimit
            // of 0 or less.
            return ManagedSingleton<BagData>.Ins.GetAllWeaponSpirit().Values.Where(x =>
            {
                //1.无角色待选 2.非角色专属
                return x.weaponSpiritProto.ActorId <= 0 && !((x.itemBaseDB as WeaponSpiritDB).actorLimit > 0);
            }).ToList();
        }
        /// <summary>
        /// 根据种族筛选信物
        /// </summary>
        /// <param name="race"></param>
        /// <returns></returns>
        public List<ItemEntity> GetInfoByRace(int race, bool isShowWear)
        {
            var itemDic = ManagedSingleton<BagData>.Ins.GetAllWeaponSpirit();
            // Race 0 returns every weapon-spirit item, worn or not, whatever isShowWear says.
            if (race == 0)
            {
                return itemDic.Values.ToList();
            }
            var retList = new List<ItemEntity>();
            foreach (var item in itemDic.Values)
            {
                // raceLimit is parsed as a '='-separated list of race ids.
                var raceArr = (item.itemBaseDB as WeaponSpiritDB).raceLimit.ToIntArr('=');
                //1.未穿戴的 2.显示已穿戴的
                bool ret = (item.weaponSpiritProto.ActorId <= 0 || isShowWear) ? true : false;
                // Worn items pass only when isShowWear is true. A passing item is added either
                // because its race list contains the race or, failing that, because its actor
                // limit names an actor of that race.
                if (ret)
                {
                    //种族限制
                    if (raceArr?.Length > 0 && raceArr.Contains(race))
                    {
                        retList.Add(item);
                        // continue keeps an item that matches both rules from being added twice.
                        continue;
                    }
                    //角色限制
                    var _actor = DB.Get<ActorDB>((item.itemBaseDB as WeaponSpiritDB).actorLimit);
                    if (_actor != null)
                    {
                        if (_actor.race == race)
                        {
                            retList.Add(item);
                        }
                    }
                }

            }
            return retList;
        }

        public bool IsPutOn(int id, int actorId)
        {
            var itemDic = ManagedSingleton<BagData>.Ins.GetAllWeaponSpirit();
            foreach (var item in itemDic.Values)
            {
                // True only when an item with this item id is worn by exactly this actor.
                if (item.itemId == id && item.weaponSpiritProto.ActorId == actorId)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取信物的锻造材料
        /// </summary>
        /// <param name="data">当前操作对象</param>
        /// <returns></returns>
        public List<ItemEntity> GetStarUpMaterial(ItemEntity data)
        {
            // Returns unworn copies of the same item id; the item passed in is included when it is
            // itself unworn, which CheckStarUpgrade allows for.
            var itemDic = ManagedSingleton<BagData>.Ins.GetWeaponSpiritListById(data.itemId);
            return itemDic.Where(x => x.weaponSpiritProto.ActorId <= 0).ToList();
        }

        public ItemEntity GetInfoByActorId(int actorId)
        {
            var itemDic = ManagedSingleton<BagData>.Ins.GetAllWeaponSpirit();
            foreach (var item in itemDic.Values)
            {
                // Returns the first item found worn by the actor, or null when the actor wears
                // none.
                if (item.weaponSpiritProto.ActorId == actorId)
                {
                    return item;
                }
            }

            return null;
        }
        /// <summary>
        /// 检查是否有角色专属信物,并返回信物ID
        /// </summary>
        /// <param name="actorId"></param>
        /// <returns></returns>
        public List<int> CheckHasExclusiveSoulByActorId(int actorId)
        {
            var idList = new List<int>();
            // Scans the config table, not the bag, so ids are returned whether or not the player
            // holds the item; the Contains check keeps each id only once.
            var weaponDic = DB.GetAll<WeaponSpiritDB>();
            foreach (var item in weaponDic.Values)
            {
                if (item.actorLimit == actorId && !idList.Contains(item.id))
                {
                    idList.Add(item.id);
                }
            }
            return idList;
        }

        /// <summary>
        /// 检查背包是否有可穿戴的属性信物,并返回对应的itemId
        /// </summary>
        /// <param name="actorId"></param>
        /// <returns></returns>
        public List<int> CheckHasExclusiveSoulByActorIdCanEquip(int actorId)
        {
            var itemDic = ManagedSingleton<BagData>.Ins.GetAllWeaponSpirit();
            var idList = new List<int>();
            foreach (var item in itemDic)
            {
                // Reads bag items rather than config: unworn items limited to this actor. One id
                // is added per matching bag entry, so copies of the same item repeat.
                if (item.Value.weaponSpiritProto.ActorId <= 0 && (item.Value.itemBaseDB as WeaponSpiritDB).actorLimit == actorId)
                {
                    idList.Add(item.Value.itemId);
                }
            }
            return idList;
        }

        public ItemEntity GetTheWeakest()
        {
            ItemEntity entity = null;
            // Only worn items are considered; the result is null when none is worn.
            var itemList = ManagedSingleton<BagData>.Ins.GetAllWeaponSpirit().Values.ToList().Where(x => x.weaponSpiritProto.ActorId > 0).ToList();
            foreach (var item in itemList)
            {
                if (entity == null)
                {
                    entity = item;
                }
                // A candidate replaces the current pick only when both its level and its star are
                // strictly lower; against level 5 star 3, a level 4 star 3 item does not replace
                // it.
                if (item.weaponSpiritProto.Level < entity.weaponSpiritProto.Level
                    && item.weaponSpiritProto.Star < entity.weaponSpiritProto.Star)
                {
                    entity = item;
                }
            }
            return entity;
        }

        private void InitData()
        {
            this.levelDbDic.Clear();
            var db = DB.GetAll<WeaponSpiritGroupDB>();
            foreach (var item in db.Values)
            {
                if (!this.levelDbDic.ContainsKey(item.group))
                {
                    this.levelDbDic.Add(item.group, new List<WeaponSpiritGroupDB>());
                }
                this.levelDbDic[item.group].Add(item);
            }
            // Reads the first cost item of the strengthening row keyed 2; a missing row or an
            // empty cost list throws here.
            this.CostItemId = db[2].COST_ItemStruct.First().Key;

            this.starDbDic.Clear();
            var starDB = DB.GetAll<WeaponSpiritStarDB>();
            foreach (var item in starDB.Values)
            {
                if (!this.starDbDic.ContainsKey(item.group))
                {
                    this.starDbDic.Add(item.group, new List<WeaponSpiritStarDB>());
                }
                this.starDbDic[item.group].Add(item);
            }
        }

        /// <summary>
        /// Builds the red-dot tree: the bag-level node depends on the detail node, and the detail
        /// node gets one child per race index.
        /// </summary>
        private void InitHD()
        {
            const int combineHd = (int)HDConst.HD_BagWeaponSpirit;
            const int chiidHd = (int)HDConst.HD_BagWeaponSpiritDetail;
            //信物大红点依赖信物详情红点
            HDManager.Ins.AddNode(HDManager.GetHDID(combineHd), HDManager.GetHDID(chiidHd));

            int raceCount =DB.GetAll<RaceDB>().Count;
            // Indices run from 0 up to the race count, one more node than there are races, because
            // GetInfoByRace treats 0 as every item; with 5 races that gives nodes 0 to 5.
            for (int i = 0; i < raceCount+1; i++)
            {
                // A per-iteration copy, so each node's check closure keeps its own index.
                int index = i;
                var node = HDManager.Ins.AddNode(HDManager.GetHDID(chiidHd), HDManager.GetHDID(chiidHd, index), () =>
                {
                    return CheckHD(index);
                });
                // Each node re-checks on bag changes to CostItemId, weapon-spirit bag and item
                // changes, putting on, star-up, strengthening, taking off, and actor list updates.
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, CostItemId));
                node.RegisterEvent(EventId.View_WeaponSpiritBagInited);
                node.RegisterEvent(EventId.View_WeaponSpiritBagItemChange);
                node.RegisterEvent(EventId.WeaponSpirit_PutOnOk);
                node.RegisterEvent(EventId.WeaponSpirit_StarUpOk);
                node.RegisterEvent(EventId.WeaponSpirit_StrengtheOk);
                node.RegisterEvent(EventId.WeaponSpirit_TakeOffOk);
                node.RegisterEvent(EventId.Actor_GetAll_OK);
                node.RegisterEvent(EventId.Actor_Active_Broadcast);
                // Computes the node's starting state right away rather than waiting for the first
                // event.
                node.FreshState();
            }
        }
        //某类型种族红点
        private bool CheckHD(int race)
        {
            // Nothing is flagged until the system is open.
            var isOpen = Singleton<SystemOpener>.Ins.IsOpened((int)HDConst.HD_BagWeaponSpiritDetail);
            if (!isOpen) { return false; }

            // Worn items are included, so a worn item that can still be strengthened or starred up
            // also lights the dot; the checks stop at the first true result.
            var thisList = GetInfoByRace(race,true);
            foreach (var data in thisList)
            {
                //1.强化
                if (CheckStrengthen(data)) { return true; }
                //2.升星
                if (CheckStarUpgrade(data)) { return true; }
                //3.穿戴
                if (CheckWearable(data)) { return true; }
            }
            return false;
        }

        public bool CheckStrengthen(ItemEntity itemData)
        {
            // Looks up the row for the next level; at the last level there is none, and the method
            // returns false.
            var db = GetLevelDBByGroupAndLevel((itemData.itemBaseDB as WeaponSpiritDB).levelGroup,
               itemData.weaponSpiritProto.Level + 1);
            if (db != null)
            {
                // 判断强化的条件
                var enough = true;
                // The bag must cover every cost entry; costs of 10 and 2 against holdings of 12
                // and 1 fail on the second entry.
                foreach (var costC in db.COST_ItemStruct)
                {
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costC.Key) < costC.Value)
                    {
                        enough = false;
                        break;
                    }
                }
                if (enough)
                {
                    return true;
                }
            }
            return false;
        }
        public bool CheckStarUpgrade(ItemEntity itemData)
        {
            var db = GetStarDBByGroupAndLevel((itemData.itemBaseDB as WeaponSpiritDB).starGroup,
                                       itemData.weaponSpiritProto.Star + 1);
            if (db != null)
            {
                // Materials are counted lowest level first, then lowest star, and counting stops
                // once costCount is reached.
                long count = 0;
                //此处排序由低阶至高阶
                foreach (var value in GetStarUpMaterial(itemData).OrderBy(x => x.weaponSpiritProto.Level).ThenBy(x => x.weaponSpiritProto.Star).ToList())
                {
                    var val = (int)value.count;
                    // The item being upgraded cannot pay for itself, so one is taken off its own
                    // stack. With costCount 2, the item's own entry of count 1 adds 0, and two
                    // other copies of count 1 bring the total to 2, which returns true.
                    if (value.idx == itemData.idx)
                    {
                        val -= 1;
                    }

                    count += val;
                    if (count >= db.costCount)
                    {
                        break;
                    }
                }

                if (count >= db.costCount)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckWearable(ItemEntity itemData)
        {
            // Worn items are never flagged as wearable.
            if (itemData.weaponSpiritProto.ActorId > 0)
            {
                return false;
            }

            WeaponSpiritDB config = (itemData.itemBaseDB as WeaponSpiritDB);
            //检查役是否可装备该信物
            var raceArr = config.raceLimit.ToIntArr('=');
            // First rule: true when any actor of a listed race that has a proto currently wears no
            // weapon spirit.
            for (int i = 0; i < raceArr?.Length; i++)
            {
                var actors = ManagedSingleton<ActorData>.Ins.GetActorsByRace(raceArr[i]);
                if (actors != null && actors.Count > 0)
                {
                    foreach (var actor in actors)
                    {
                        if (actor != null && actor.proto != null)
                        {
                            var isExist = GetInfoByActorId(actor.db.id);
                            if (isExist == null)
                            {
                                return true;
                            }
                        }

                    }
                }
            }
            //检查是否有通用或专属信物可以替换
            var actorData = ManagedSingleton<ActorData>.Ins.GetActorByActorId(config.actorLimit);
            // Second rule, for the actor named by actorLimit: false when that actor is missing or
            // has no proto. Otherwise true when it wears nothing, or wears a different item of
            // lower quality.
            if (actorData == null || actorData.proto == null)
            {
                return false;
            }
            var oldData = GetInfoByActorId(actorData.db.id);
            if (oldData == null || (oldData.itemId !=itemData.itemId && oldData.quality < itemData.quality)) {
                return true;
            }
            return false;
        }
        
    }
}
