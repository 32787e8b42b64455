/*
 * Keeps the static objects of the current map: NPCs, portals, collections, jump points, touch
 * points, campfires, posts and chests. They are held per type code in a guid dictionary and in a
 * parallel list. Initialize fills them from DB tables and land chapter data for one map id, and
 * Clear releases them. Both are guarded by inited, so calls must alternate. Update, driven by the
 * leader position, creates or releases each visual by distance and picks the nearest shortcut,
 * facing and chat NPCs. CheckTriggerUnit raises trigger events. Units of unregistered types added
 * from outside live in mExterUnits, and extra triggers live in exterTriggers.
 */
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 静态组件逻辑
    /// </summary>
    public class StaticUnitLogicer
    {
        /// <summary>
        /// Update releases the visual of any unit farther than this that does not ignore the
        /// visibility check. AddUnit will not create a visual beyond it.
        /// </summary>
        public const float VISIBILITY = 30; //可见范围
        /// <summary>
        /// Update accepts shortcut candidates closer than this plus 0.001, so a unit at exactly 2.5
        /// still counts.
        /// </summary>
        private const float SHORTCUT_DIST = 2.5f; //能触发快捷交互的距离

        /// <summary>
        /// Returns the live list itself, so callers read and change the same instance Update
        /// iterates.
        /// </summary>
        public List<StaticUnitData> ExterUnits { get { return mExterUnits; } }

        /// <summary>
        /// Type code, then guid, then data. Only types passed to AddUnitType have a slot, and
        /// indexing an unregistered type with units[type] throws KeyNotFoundException.
        /// </summary>
        readonly Dictionary<int, Dictionary<long, StaticUnitData>> units = new Dictionary<int, Dictionary<long, StaticUnitData>>();
        /// <summary>
        /// Filled alongside units by the Init and Create methods and emptied by Clear.
        /// </summary>
        readonly Dictionary<int, List<StaticUnitData>> unitLists = new Dictionary<int, List<StaticUnitData>>();
        /// <summary>
        /// NPCs with a showInTask condition that do not ignore the visibility check.
        /// DoValidateDisplay re-checks each of them.
        /// </summary>
        readonly List<NpcData> displayInTaskNpc = new List<NpcData>(); //未达到显示要求的NPC列表(据此来判断是否显示)
        readonly List<CollectionData> displayInTaskCollection = new List<CollectionData>(); //未达到显示要求的采集物列表(据此来判断是否显示)
        /// <summary>
        /// Holds units whose type has no slot in units. Update gives them the same visibility and
        /// shortcut handling, but no NPC facing or chat.
        /// </summary>
        readonly List<StaticUnitData> mExterUnits = new List<StaticUnitData>();//额外的unit///外部可修改
        readonly List<StaticUnitData> exterTriggers = new List<StaticUnitData>();//额外的unit/触发器
        /// <summary>
        /// Trigger types CheckTriggerUnit scans in this order, before exterTriggers.
        /// </summary>
        readonly int[] triggers = new int[]
        {
            LogicConsts.STATIC_PORTAL,
            LogicConsts.STATIC_JUMP,
            LogicConsts.STATIC_TOUCH
        };

        /// <summary>
        /// Last unit announced through Scene_NearestShortcut. A new event goes out only when this
        /// changes.
        /// </summary>
        private StaticUnitData nearester = null;
        /// <summary>
        /// NPC currently turned toward the leader, or null.
        /// </summary>
        private NpcData faceToLeaderNpc = null;
        private bool inited = false;

        /// <summary>
        /// Init sets these to the highest table id on the map, and the Create methods increment
        /// them. If table ids 3 and 7 exist, the next created collection gets guid 8.
        /// </summary>
        private int collectionId = 0;
        private int npcId = 0;
        private int mapId = 0;

        readonly SceneController scene;
        readonly EventModule events;

        /// <summary>
        /// All eight static types get their dictionary and list here, before any Init method
        /// indexes them.
        /// </summary>
        public StaticUnitLogicer()
        {
            scene = Singleton<SceneController>.Ins;
            events = Singleton<EventModule>.Ins;
            AddUnitType(LogicConsts.STATIC_NPC);
            AddUnitType(LogicConsts.STATIC_PORTAL);
            AddUnitType(LogicConsts.STATIC_COLLECTION);
            AddUnitType(LogicConsts.STATIC_JUMP);
            AddUnitType(LogicConsts.STATIC_TOUCH);
            AddUnitType(LogicConsts.STATIC_CAMPFIRE);
            AddUnitType(LogicConsts.STATIC_POST);
            AddUnitType(LogicConsts.STATIC_CHEST);
        }
        public bool IsStaticUnit(int type)
        {
            return units.ContainsKey(type);
        }
        public void AddUnitType(int type)
        {
            // Registering a type twice is ignored, so existing units of that type are kept.
            if (!units.ContainsKey(type))
            {
                units.Add(type, new Dictionary<long, StaticUnitData>());
                unitLists.Add(type, new List<StaticUnitData>());
            }
        }

        public void Initialize(int mapid)
        {
            // A second call without Clear in between does nothing, even for another map id.
            if (inited) return;
            inited = true;
            faceToLeaderNpc = null;
            mapId = mapid;

            InitNpc();
            InitPortal();
            InitCollection();
            InitJumpPoint();

            InitCampfire();
            InitPost();

            // Sends a null shortcut event only if a shortcut is still recorded, because
            // ChangeNearestShortcut skips unchanged values.
            ChangeNearestShortcut(null);
        }
        public void Clear()
        {
            // Nothing happens if Initialize has not run since the last Clear.
            if (!inited) return;
            inited = false;

            int i;
            CollectionData cdata;
            foreach (var pair in units)
            {
                foreach (var npc in pair.Value)
                {
                    if (pair.Key == LogicConsts.STATIC_COLLECTION)
                    {
                        cdata = npc.Value as CollectionData;
                        // Uses the same test as when the collection was added, so the
                        // CollectHelper type counts come out even.
                        if (CountsAsCollectType(cdata))
                            Singleton<CollectHelper>.Ins.RemoveCollectType(cdata.Db.type);
                    }
                    // The focus is cleared before Release so the scene is not left pointing at
                    // released data.
                    if (npc.Value.Focused) scene.FocusedUnit = null;
                    npc.Value.Release();
                }
                pair.Value.Clear();
            }
            foreach (var pair in unitLists)
            {
                pair.Value.Clear();
            }
            for (i = 0; i < mExterUnits.Count; ++i)
            {
                if (mExterUnits[i].Focused) scene.FocusedUnit = null;
                mExterUnits[i].Release();
            }
            mExterUnits.Clear();
            exterTriggers.Clear();
            faceToLeaderNpc = null;
            ChangeNearestShortcut(null);

            displayInTaskNpc.Clear();
            displayInTaskCollection.Clear();
            // Cancels any validation that ValidateUnitDisplayInTask queued for the next tick.
            Timer.Clear(DoValidateDisplay);
        }

        /// <summary>
        /// checkNpcChat enables the chat search, and moveOver enables choosing an NPC to face the
        /// leader. Nothing runs before Initialize.
        /// </summary>
        public void Update(Vector2 position, bool checkNpcChat, bool moveOver)
        {
            if (!inited) return;

            var dist = 0.0f;
            // Starting values act as radius caps: shortcut under 2.501, facing under 4, chat under
            // 10. Each smaller distance found lowers the cap.
            var shortest = SHORTCUT_DIST + 0.001f;
            var nearest = 4f;
            var nearest1 = 10f;
            StaticUnitData data;
            StaticUnitData shortData = null, shortData1 = null, shortData2 = null;
            bool npc;
            foreach (var pair in units)
            {
                npc = pair.Key == LogicConsts.STATIC_NPC;
                foreach (var temp in pair.Value)
                {
                    data = temp.Value;
                    dist = Vector2.Distance(data.Position, position);
                    // Units that ignore the visibility check keep their visual at any distance.
                    if (!data.IgnoreVisibleCheck)
                    {
                        if (dist > VISIBILITY)//不可见
                        {
                            if (data.Unit != null)
                            {
                                data.ReleaseUnit();
                                // Releasing the facing NPC's visual drops it from faceToLeaderNpc
                                // without calling FaceToLeader(false).
                                if (npc && data == faceToLeaderNpc)
                                {
                                    faceToLeaderNpc = null;
                                }
                            }
                        }
                        else if (data.Unit == null && data.DisplayEnabled)
                        {
                            data.CreateUnit();
                        }
                    }

                    if (npc && data.Unit != null)
                    {
                        if (!(data as NpcData).Db.ignoreFaceToLeader)
                        {
                            if (moveOver)
                            {
                                // Patrolling NPCs are never picked to face the leader.
                                if (nearest > dist && !(data as NpcData).IsPatrol)
                                {
                                    nearest = dist;
                                    shortData2 = data;
                                }
                            }
                            else if (faceToLeaderNpc == data && dist > 4)
                            {
                                // While the leader is still moving, the facing NPC is turned back
                                // once it is farther than 4.
                                TweenToLeaderForward(null);
                            }
                        }
                        // Picks the nearest NPC with a chat id. With chat NPCs at 3 and 8, the one
                        // at 3 chats.
                        if (checkNpcChat && nearest1 > dist && (data as NpcData).Db.chat > 0)
                        {
                            nearest1 = dist;
                            shortData = data;
                        }
                    }

                    // Any type can be the shortcut if it has a visual and NearestShortcut set.
                    if (data.Unit != null && shortest > dist && data.NearestShortcut)
                    {
                        shortest = dist;
                        shortData1 = data;
                    }
                }
            }

            if (mExterUnits.Count > 0)//额外的
            {
                for (int i = 0; i < mExterUnits.Count; ++i)
                {
                    data = mExterUnits[i];
                    dist = Vector2.Distance(data.Position, position);
                    if (!data.IgnoreVisibleCheck)
                    {
                        if (dist > VISIBILITY)//不可见
                        {
                            if (data.Unit != null)
                            {
                                data.ReleaseUnit();
                            }
                        }
                        else if (data.Unit == null && data.DisplayEnabled)
                        {
                            data.CreateUnit();
                        }
                    }

                    if (data.Unit != null && shortest > dist && data.NearestShortcut)
                    {
                        shortest = dist;
                        shortData1 = data;
                    }
                }
            }

            // Runs every Update, but an event is sent only when the nearest shortcut unit changes.
            // A null result means none lies within 2.5.
            ChangeNearestShortcut(shortData1);

            // Passing null when no NPC is within 4 turns the previous facing NPC back.
            if (moveOver)
                TweenToLeaderForward(shortData2 as NpcData);
            if (shortData != null)
                Singleton<UnitChatLogicer>.Ins.Chat(shortData);
        }
        public void CheckTriggerUnit()
        {
            // Time.time is stamped on the triggered unit as dealwithTime.
            var time = Time.time;

            // The focused unit's body position is the test point.
            var position = scene.FocusedUnit.Unit.Body.Position2D;
            for (int i = 0; i < triggers.Length; i++)
            {
                var temps = units[triggers[i]];
                if (temps.Count > 0)
                {
                    foreach (var temp in temps)
                    {
                        // The first unit in range fires and ends the call, so at most one
                        // Scene_TriggerUnit event goes out per call.
                        if (CheckTrigger(temp.Value, position, time)) return;
                    }
                }
            }
            if (exterTriggers.Count > 0)
            {
                for (int i = 0; i < exterTriggers.Count; i++)
                {
                    if (CheckTrigger(exterTriggers[i], position, time)) return;
                }
            }
        }
        public void ClearNearestShortcut()
        {
            // Forgets the shortcut without an event. The next non-null ChangeNearestShortcut then
            // always fires, while a null one does not.
            nearester = null;
        }
        public void ValidateUnitDisplayInTask()
        {
            if (displayInTaskNpc.Count > 0 || displayInTaskCollection.Count > 0)
            {
                // The check is deferred through Timer.CallLater, and is skipped when no unit
                // carries a task display condition.
                Timer.CallLater(DoValidateDisplay);
            }
        }

        bool CheckTrigger(StaticUnitData data, Vector2 position, float time)
        {
            // Units without a visual or not Actived never trigger.
            if (data.Unit == null || !data.Actived) return false;
            // The range is one unit less than TriggerRang. With TriggerRang 3, it fires at a
            // distance of 2 or less.
            if ((data.Position - position).magnitude <= data.TriggerRang - 1)
            {
                data.dealwithTime = time;
                events.TriggerEvent(Events.Scene_TriggerUnit, null, data);
                return true;
            }
            return false;
        }
        void ChangeNearestShortcut(StaticUnitData data)
        {
            if (nearester != data)
            {
                nearester = data;
                events.TriggerEvent(Events.Scene_NearestShortcut, null, data);
            }
        }
        void TweenToLeaderForward(NpcData npc)
        {
            // When the NPC changes, the old one is turned back first. The new one gets
            // FaceToLeader(true) on every call, even when unchanged.
            if (npc != faceToLeaderNpc)
            {
                if (faceToLeaderNpc != null)
                {
                    faceToLeaderNpc.FaceToLeader(false);
                }
                faceToLeaderNpc = npc;
            }
            if (npc != null)
                npc.FaceToLeader(true);
        }
        void DoValidateDisplay()
        {
            for (int i = displayInTaskNpc.Count - 1; i >= 0; --i)
            {
                var taskNpc = displayInTaskNpc[i];
                taskNpc.ValidateDisplay();
                // An NPC hidden by its task condition stops being the announced shortcut.
                // Collections are not checked this way.
                if (!taskNpc.DisplayEnabled && taskNpc == nearester)
                    ChangeNearestShortcut(null);
            }
            for (int i = displayInTaskCollection.Count - 1; i >= 0; --i)
            {
                displayInTaskCollection[i].ValidateDisplay();
            }
        }

        #region 组件相关

        /// <param name="x">gm指令</param>
        /// <param name="y">gm指令</param>
        public CollectionData CreateCollection(int dbId, string name, int x, int y, int asset)
        {
            // Returns null before Initialize or when dbId has no row.
            if (!inited) return null;
            var db = DB.Get<CollectionDB>(dbId);
            if (db == null) return null;

            collectionId++;
            var data = UnitDataFactory.Take<CollectionData>();
            // A positive asset in the table overrides the asset argument.
            if (db.asset > 0) asset = db.asset;//优先使用面板添加的主见
            data.SetDB(db, collectionId, name, x, y, asset);
            if (CountsAsCollectType(data))
                Singleton<CollectHelper>.Ins.AddCollectType(db.type);
            // Created collections join the task display checks under the same rule as
            // InitCollection.
            if (!data.IgnoreVisibleCheck && !string.IsNullOrEmpty(db.showInTask))
            {
                displayInTaskCollection.Add(data);
            }
            units[LogicConsts.STATIC_COLLECTION].Add(collectionId, data);
            unitLists[LogicConsts.STATIC_COLLECTION].Add(data);
            return data;
        }
        /// <summary>
        /// 创建临时NPC
        /// </summary>
        public NpcData CreateTempNPC(int dbId, int x, int y, int rotation)
        {
            // The guid comes from the NPC counter, so it follows the highest table id on the map.
            if (!inited) return null;
            var db = DB.Get<NpcDB>(dbId);
            if (db == null) return null;

            npcId++;
            var data = UnitDataFactory.Take<NpcData>();
            data.SetDB(db, npcId, x, y, rotation);
            units[LogicConsts.STATIC_NPC].Add(npcId, data);
            unitLists[LogicConsts.STATIC_NPC].Add(data);
            return data;
        }
        public ChestData CreateChect(int groupId, int x, int y)
        {
            // The chest is keyed by groupId, so adding the same groupId twice throws from
            // Dictionary.Add.
            if (!inited) return null;
            var data = UnitDataFactory.Take<ChestData>();
            data.Init(groupId);
            data.SetData(groupId, x, y);
            units[LogicConsts.STATIC_CHEST].Add(groupId, data);
            unitLists[LogicConsts.STATIC_CHEST].Add(data);
            return data;
        }
        public StaticUnitData GetUnit(long guid, int type)
        {
            // Returns null both for an unregistered type and for an unknown guid.
            if (units.TryGetValue(type, out Dictionary<long, StaticUnitData> tempDic) && tempDic.TryGetValue(guid, out StaticUnitData v))
            {
                return v;
            }
            return null;
        }
        /// <summary>
        /// 获取某类型组件，字典由<guid,data>组成
        /// </summary>
        public Dictionary<long, StaticUnitData> GetUnits(int type)
        {
            if (units.TryGetValue(type, out var tempDic))
            {
                return tempDic;
            }
            return null;
        }
        /// <summary>
        /// 获取某类型组件，<data,data>
        /// </summary>
        public List<StaticUnitData> GetUnitsByList(int type)
        {
            if (unitLists.TryGetValue(type, out var tempDic))
            {
                return tempDic;
            }
            return null;
        }
        /// <summary>
        /// (gm指令)自定义删除组件
        /// </summary>
        public void RemoveUnit(long guid, int type)
        {
            // Every scene and logic reference to the unit is dropped before Release, then it
            // leaves both the dictionary and the list.
            var data = GetUnit(guid, type);
            if (data != null)
            {
                if (data.Type == LogicConsts.STATIC_NPC)
                    displayInTaskNpc.Remove(data as NpcData);
                else if (data.Type == LogicConsts.STATIC_COLLECTION)
                {
                    var cdata = data as CollectionData;
                    displayInTaskCollection.Remove(cdata);
                    // Undoes the CollectHelper type that InitCollection or CreateCollection
                    // registered, under the same test as Clear.
                    if (CountsAsCollectType(cdata))
                        Singleton<CollectHelper>.Ins.RemoveCollectType(cdata.Db.type);
                }

                if (data.Focused) scene.FocusedUnit = null;
                if (data.Selected) scene.SelectedUnit = null;
                if (data == nearester) ChangeNearestShortcut(null);
                if (data == faceToLeaderNpc) faceToLeaderNpc = null;
                data.Release();
                units[type].Remove(guid);
                unitLists[type].Remove(data);
            }
        }
        /// <summary>
        /// 额外增加组件(外部控制删除)
        /// </summary>
        public bool AddUnit(StaticUnitData unit)
        {
            // A registered type goes into units, and a duplicate guid is logged and rejected. Any
            // other type goes into mExterUnits unless already there.
            var ret = false;
            if (units.TryGetValue(unit.Type, out var tempDic))
            {
                var guid = unit.Guid;
                if (tempDic.ContainsKey(guid))
                {
                    LogUtil.LogError($"StaticUnitLogicer,己存在了相同guid的unit:{guid}");
                    return false;
                }
                tempDic.Add(guid, unit);
                ret = true;
            }
            if (!ret)
            {
                if (!mExterUnits.Contains(unit))
                {
                    ret = true;
                    mExterUnits.Add(unit);
                }
            }
            if (ret && unit.DisplayEnabled && unit.Unit == null)
            {
                // A visual is made at once only if the unit ignores visibility or is within 30 of
                // the scene's focused position, measured in 3D.
                if (unit.IgnoreVisibleCheck || Vector3.Distance(unit.Position3d, scene.FocusedPosition) <= VISIBILITY)
                    unit.CreateUnit();
            }
            return ret;
        }
        /// <summary>
        /// 移除额外增加的组件
        /// </summary>
        public void RemoveUnit(StaticUnitData unit)
        {
            // Removes from the type dictionary or from mExterUnits, then clears focus and
            // shortcut, then releases the unit.
            if (units.TryGetValue(unit.Type, out var tempDic))
            {
                tempDic.Remove(unit.Guid);
            }
            else if (mExterUnits.Remove(unit))
            {
                exterTriggers.Remove(unit);
            }
            if (unit.Focused) scene.FocusedUnit = null;
            if (unit == nearester) ChangeNearestShortcut(null);
            unit.Release();
        }
        public void AddTrigger(StaticUnitData unit)
        {
            // Duplicates are ignored, so a unit is checked once per CheckTriggerUnit call.
            if (!exterTriggers.Contains(unit))
                exterTriggers.Add(unit);
        }
        public void RemoveTrigger(StaticUnitData unit)
        {
            exterTriggers.Remove(unit);
        }

        /// <summary>
        /// Takes only rows whose sceneID equals the map id. NPCs that ignore visibility get a
        /// visual now, and the rest wait for Update.
        /// </summary>
        private void InitNpc()
        {
            npcId = 0;
            var npcs = DB.GetAll<NpcDB>();
            if (npcs == null)
                return;
            var tempDic = units[LogicConsts.STATIC_NPC];
            var tempList = unitLists[LogicConsts.STATIC_NPC];
            foreach (var pair in npcs)
            {
                var db = pair.Value;
                int sceneId = db.sceneID;
                if (mapId == sceneId)
                {
                    var data = UnitDataFactory.Take<NpcData>();
                    data.SetDB(db);
                    if (data.IgnoreVisibleCheck)
                    {
                        data.CreateUnit();
                    }
                    tempDic.Add(db.id, data);
                    tempList.Add(data);
                    if (!data.IgnoreVisibleCheck && !string.IsNullOrEmpty(db.showInTask))
                    {
                        displayInTaskNpc.Add(data);
                    }
                    npcId = Mathf.Max(npcId, db.id);
                }
            }
        }
        private void InitPortal()
        {
            var portals = DB.GetAll<PortalDB>();
            if (portals == null)
                return;
            var tempDic = units[LogicConsts.STATIC_PORTAL];
            var tempList = unitLists[LogicConsts.STATIC_PORTAL];
            foreach (var pair in portals)
            {
                var db = pair.Value;
                int sceneId = db.fromSceneID;
                if (mapId == sceneId)
                {
                    var data = UnitDataFactory.Take<PortalData>();
                    data.SetDB(db);
                    tempDic.Add(db.id, data);
                    tempList.Add(data);
                }
            }
        }
        private void InitCollection()
        {
            collectionId = 0;
            var collections = DB.GetAll<CollectionDB>();
            if (collections == null)
                return;
            var tempDic = units[LogicConsts.STATIC_COLLECTION];
            var tempList = unitLists[LogicConsts.STATIC_COLLECTION];
            foreach (var pair in collections)
            {
                var db = pair.Value;
                int sceneId = db.sceneID;
                if (mapId != sceneId)
                    continue;
                // Collections placed at 0,0 are skipped.
                if (db.x == 0 && db.y == 0)
                    continue;
                var data = UnitDataFactory.Take<CollectionData>();
                data.SetDB(db);
                tempDic.Add(db.id, data);
                tempList.Add(data);
                if (!data.IgnoreVisibleCheck && !string.IsNullOrEmpty(db.showInTask))
                {
                    displayInTaskCollection.Add(data);
                }
                // Counted toward CollectHelper; Clear removes it under the same test.
                if (CountsAsCollectType(data))
                    Singleton<CollectHelper>.Ins.AddCollectType(db.type);
                collectionId = Mathf.Max(collectionId, db.id);
            }
        }

        /// <summary>
        /// Only collections with a valid wuXing and a type above 0, and no task condition, count
        /// toward CollectHelper.
        /// </summary>
        private static bool CountsAsCollectType(CollectionData data)
        {
            // Adding and removing use this one test, so CollectHelper counts stay paired.
            return WuXing.IsCorrect(data.Db.wuXing) && data.Db.type > 0
                && data.ShowInTaskIdGroups == null && data.ShowInTaskIds == null;
        }
        private void InitJumpPoint()
        {
            var jumps = DB.GetAll<JumpDB>();
            if (jumps == null)
                return;
            var tempDic = units[LogicConsts.STATIC_JUMP];
            var tempList = unitLists[LogicConsts.STATIC_JUMP];
            foreach (var pair in jumps)
            {
                var db = pair.Value;
                int sceneId = db.sceneID;
                if (mapId == sceneId)
                {
                    var data = UnitDataFactory.Take<JumpPointData>();
                    data.SetDB(db);
                    tempDic.Add(db.id, data);
                    tempList.Add(data);
                }
            }
        }
        private void InitCampfire()
        {
            // Campfires come from the land chapter for this map. Ids already present are skipped,
            // and each new campfire gets its visual at once.
            var landdata = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(mapId);
            if (landdata != null)
            {
                var tempDic = units[LogicConsts.STATIC_CAMPFIRE];
                var tempList = unitLists[LogicConsts.STATIC_CAMPFIRE];
                SavageLandCampfireDB db;
                foreach (var campfire in landdata.campfire)
                {
                    db = campfire.db;
                    if (!tempDic.ContainsKey(db.id))
                    {
                        var data = UnitDataFactory.Take<CampfireData>();
                        data.SetData(campfire);
                        data.CreateUnit();
                        tempDic.Add(db.id, data);
                        tempList.Add(data);
                    }
                }
            }
        }
        private void InitPost()
        {
            // Posts take their name from the table, and their visuals are left to Update.
            var landdata = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(mapId);
            if (landdata != null)
            {
                var tempDic = units[LogicConsts.STATIC_POST];
                var tempList = unitLists[LogicConsts.STATIC_POST];
                SavageLandPostDB db;
                foreach (var post in landdata.posts)
                {
                    db = post.db;
                    if (!tempDic.ContainsKey(db.id))
                    {
                        var data = UnitDataFactory.Take<PostData>();
                        data.SetData(post);
                        data.Name = db.name;
                        tempDic.Add(db.id, data);
                        tempList.Add(data);
                    }
                }
            }
        }
        #endregion
    }
}
