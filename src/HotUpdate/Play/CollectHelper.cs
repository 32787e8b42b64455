/*
 * Decides when a collect prompt should appear for the local player and sends the player's own
 * collect requests to the server. Static map collections are fetched from the unit manager at
 * construction. Extra units such as monsters and boxes arrive through AddCollection, and enabled
 * collect types through AddCollectType. While any type or extra unit is registered, Check runs on
 * each self-position update: it closes the open prompt once its target leaves range, and otherwise
 * opens a PickView or PickIconView for the first eligible unit in range. The current field holds
 * the unit whose prompt is open, and CloseView is the only place that resets it.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class CollectHelper : AOT.Singleton<CollectHelper>
    {
        public const float SPACING = 1.5f;

        /// <summary>
        /// Static units of type COLLECTION, fetched once in the constructor and then scanned by
        /// Check and GetCollection.
        /// </summary>
        private readonly Dictionary<long, StaticUnitData> collections;
        /// <summary>
        /// Unit whose pick view is open, or null. OpenView sets it and CloseView clears it; while
        /// it is non-null, Check opens no other prompt.
        /// </summary>
        private UnitData current;
        /// <summary>
        /// Extra collectable units registered by AddCollection, which rejects duplicates.
        /// CanCollect lets any non-monster extra through without a type test.
        /// </summary>
        private readonly List<UnitData> extrals = new List<UnitData>();
        /// <summary>
        /// Enabled collect types. AddCollectType does not dedupe, so a type added twice needs two
        /// RemoveCollectType calls before IsCollect returns false.
        /// </summary>
        private readonly List<int> collectTypes = new List<int>();
        private readonly SelfData self;
        private readonly EventModule events;
        /// <summary>
        /// True while Check is subscribed to Self_UpdatePosition, so the watch is added and removed
        /// once each.
        /// </summary>
        private bool checking;

        public CollectHelper()
        {
            self = GlobalModule.SelfData;
            events = Singleton<EventModule>.Ins;
            events.WatchEvent(Events.Collect, OnCollect); //玩家主动采集
            collections = Singleton<UnitManager>.Ins.StaticUnitLogicer.GetUnits(UnitType.COLLECTION);
        }

        /// <summary>
        /// Types are emptied before Close, so Close's empty-type test passes and the position watch
        /// is dropped.
        /// </summary>
        public void Clear()
        {
            collectTypes.Clear();
            Close();
        }

        public void Close()
        {
            extrals.Clear();
            // extrals was emptied on the line above, so an empty type list means nothing is left
            // to watch. While types remain, the watch stays.
            if (checking && collectTypes.Count == 0)
            {
                checking = false;
                events.RemoveEvent(Events.Self_UpdatePosition, Check);
            }
            CloseView();
        }

        /// <summary>
        /// 打开采集窗口
        /// </summary>
        public void OpenView(int guid, UnitData target, bool autoCollect, float delay, string tip, string pickTip, string icon)
        {
            // A dead or moving player gets no prompt, and the request is dropped rather than
            // queued.
            if (self.IsDead || self.Unit.State.HasEffective(StateType.MOVING))
            {
                return;
            }
            // When the same target is requested again, nothing reopens. With autoCollect, the
            // already shown view is told to pick, and which view that is depends on whether an
            // icon is given.
            if (current == target)
            {
                // 因为新手引导提前在拾取过程中打开所以需要直接自动点击
                if (autoCollect)
                {
                    if (string.IsNullOrEmpty(icon))
                    {
                        Singleton<UIController>.Ins.GetShowedView<PickView>()?.AutoPick();
                    }
                    else
                    {
                        PickIconView iconView = Singleton<UIController>.Ins.GetShowedView<PickIconView>();
                        if (iconView == null)
                        {
                            return;
                        }
                        iconView.AutoPick();
                    }
                }
                return;
            }
            // Only one pick view is kept at a time, so the previous view and its target are closed
            // first.
            if (current != null)
            {
                CloseView();
            }
            current = target;
            // An empty icon selects the plain PickView; otherwise PickIconView gets the icon.
            if (string.IsNullOrEmpty(icon))
            {
                Singleton<UIController>.Ins.OpenView<PickView>(UIRootType.MainUI, new PickView.Data()
                {
                    guid = guid,
                    target = target,
                    autoCollect = autoCollect,
                    delay = delay,
                    tip = tip,
                    pickTip = pickTip,
                });
                return;
            }
            Singleton<UIController>.Ins.OpenView<PickIconView>(UIRootType.MainUI, new PickIconView.Data()
            {
                guid = guid,
                target = target,
                autoCollect = autoCollect,
                delay = delay,
                tip = tip,
                pickTip = pickTip,
                icon = icon,
            });
        }

        /// <summary>
        /// Both view kinds are closed, whichever one was open.
        /// </summary>
        public void CloseView()
        {
            current = null;
            Singleton<UIController>.Ins.CloseView<PickView>();
            Singleton<UIController>.Ins.CloseView<PickIconView>();
        }

        public bool IsCollect(int type)
        {
            return collectTypes.Contains(type);
        }

        /// <summary>
        /// 添加采集物类型
        /// 主动采集玩家静止时，开始检测是否采集
        /// </summary>
        public void AddCollectType(int type)
        {
            // check is computed before the Add, so Contains tells whether the type is new. A
            // deferred Check runs only if no prompt is open, the player unit exists and is idling,
            // and the type was new, so the new type is tested without waiting for a position
            // update.
            bool check = current == null && self.Unit != null && self.Unit.State.HasEffective(StateType.IDLING) && !collectTypes.Contains(type);
            collectTypes.Add(type);
            if (!checking)
            {
                ValidateChecking();
            }
            if (check)
            {
                Timer.CallLater(Check);
            }
        }

        public void RemoveCollectType(int type)
        {
            // ValidateChecking runs only when a type was actually removed; it unsubscribes once
            // both lists are empty.
            if (collectTypes.Remove(type))
            {
                ValidateChecking();
            }
            // An open prompt for the removed type is closed: a CollectionData is matched on
            // Db.type, a MonsterData on deathPickID.
            if (current != null)
            {
                // 采集结构保证了是采集物类型
                if (current is CollectionData)
                {
                    if ((current as CollectionData).Db.type == type)
                    {
                        CloseView();
                    }
                }
                // 确定了是怪物类型
                else if (current is MonsterData && (current as MonsterData).Db.deathPickID == type)
                {
                    CloseView();
                }
            }
        }

        /// <summary>
        /// Registers each unit once and starts the position watch if it was off.
        /// </summary>
        public void AddCollection(UnitData unit)
        {
            if (!extrals.Contains(unit))
            {
                extrals.Add(unit);
                if (!checking)
                {
                    ValidateChecking();
                }
            }

        }
        public void RemoveCollection(UnitData unit)
        {
            // Removing the unit whose prompt is open also closes that prompt.
            if (extrals.Remove(unit))
            {
                if (unit == current)
                {
                    CloseView();
                }
                ValidateChecking();
            }
        }

        /// <summary>
        /// Returns zero both when no unit of the type is found and for an unknown unit kind.
        /// Monsters use their live body position; static units use their stored 3D position.
        /// </summary>
        public Vector3 GetCollectionPosition(int type)
        {
            UnitData data = GetCollection(type);
            if (data == null)
                return Vector3.zero;
            Vector3 position = Vector3.zero;
            if (data is MonsterData)
            {
                position = (data as MonsterData).Unit.Body.Position3D;
            }
            else if (data is StaticUnitData)
            {
                position = (data as StaticUnitData).Position3d;
            }
            return position;
        }

        /// <summary>
        /// Finds the nearest unit of the type by 2D distance to the player. Static collections win
        /// whenever any of them match, and extras are scanned only if none did. Example: a matching
        /// collection 8 units away and a matching monster 2 units away return the collection.
        /// </summary>
        public UnitData GetCollection(int type)
        {
            if (collections.Count == 0 && extrals.Count == 0)
            {
                return null;
            }
            float min = float.MaxValue;
            float distance;
            Vector2 position = self.Unit.Body.Position2D;
            UnitData unit = null;
            CollectionData collection;
            foreach (var kv in collections)
            {
                collection = kv.Value as CollectionData;
                if (collection.Db.type == type)
                {
                    // 地图静态采集物不存在，代表已时效（表现动画
                    if (collection.Unit == null || !collection.Unit.State.HasEffective(StateType.DEAD))
                    {
                        distance = Vector2.Distance(position, collection.Position);
                        if (distance < min)
                        {
                            min = distance;
                            unit = collection;
                        }
                    }
                }
            }
            if (unit != null)
            {
                return unit;
            }
            for (int i = 0; i < extrals.Count; i++)
            {
                if (extrals[i] is MonsterData && (extrals[i] as MonsterData).DeapthCollection.type == type)
                {
                    distance = Vector2.Distance(position, extrals[i].Unit.Body.Position2D);
                    if (distance < min)
                    {
                        min = distance;
                        unit = extrals[i];
                    }
                }
            }
            return unit;
        }

        /// <summary>
        /// Subscribes Check when the first type or extra unit appears and unsubscribes when both
        /// lists are empty. The checking flag keeps the WatchEvent and RemoveEvent calls paired.
        /// </summary>
        private void ValidateChecking()
        {
            // 不需要检测是否可采集状态
            if (checking)
            {
                if (collectTypes.Count == 0 && extrals.Count == 0)
                {
                    checking = false;
                    events.RemoveEvent(Events.Self_UpdatePosition, Check);
                }
            }
            // 需要检测是否可采集状态
            else
            {
                if (collectTypes.Count > 0 || extrals.Count > 0)
                {
                    checking = true;
                    events.WatchEvent(Events.Self_UpdatePosition, Check);
                }
            }
        }

        /// <summary>
        /// First drops a prompt whose target has left range. It then returns if a prompt is still
        /// open, the player is dead or not focused, or MoveToCollect is running. Static collections
        /// are tried before extras, and the first eligible unit in range is opened, not the nearest
        /// one.
        /// </summary>
        private void Check()
        {
            if (current != null && !InRange(current))
            {
                CloseView();
            }
            if (current != null || self.IsDead || !self.Focused || MoveToCollect.Running)
            {
                return;
            }
            // Static collections need an enabled type, so they are skipped while collectTypes is
            // empty. Extras are still tried, because non-monster extras need no type.
            if (collectTypes.Count > 0 && collections.Count > 0)
            {
                foreach (var item in collections)    //地图采集物
                {
                    if (CanCollect(item.Value) && InRange(item.Value))
                    {
                        DoOpenView(item.Value);
                        return;
                    }
                }
            }
            if (extrals.Count > 0)
            {
                for (int i = 0; i < extrals.Count; i++)  //地面掉落物和怪物
                {
                    if (CanCollect(extrals[i]) && InRange(extrals[i]))
                    {
                        DoOpenView(extrals[i]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the OpenView arguments per unit kind. A bonfire box keeps its Guid as id;
        /// collections and monster drops switch to the CollectionDB id. BoxData opens with no
        /// delay, and any other kind is passed on through the Collect_View event.
        /// </summary>
        private void DoOpenView(UnitData unit)
        {
            if (unit is CollectionData || unit is MonsterData || unit is BonfireBoxData)
            {
                int id = (int)unit.Guid;
                CollectionDB db;
                if (unit is BonfireBoxData)
                    db = (unit as BonfireBoxData).Db;
                else if (unit is CollectionData)
                {
                    db = (unit as CollectionData).Db;
                    id = db.id;
                }
                else
                {
                    db = (unit as MonsterData).DeapthCollection;
                    id = db.id;
                }

                // A bonfire box or monster whose CollectionDB is null gets no prompt.
                if (db != null)
                {
                    // The delay is stored in milliseconds; for example 1500 gives 1.5 seconds. A
                    // bonfire box uses its own pick delay, as items of one row may differ.
                    OpenView(
                        id, unit, false, (unit is BonfireBoxData ? (unit as BonfireBoxData).pickDelay : db.delay) * 0.001f, db.tip,
                        string.Format(Singleton<Lang>.Ins.Get("正在{0}{1}"), db.tip, db.name),
                        // 判断图标美术资源是否存在
                        db.UI == 1 && !string.IsNullOrEmpty(db.icon) ? db.icon : string.Empty
                        );
                }
            }
            else if (unit is BoxData)
            {
                OpenView((int)unit.Guid, unit, false, 0, Singleton<Lang>.Ins.Get("打开"), string.Empty, string.Empty);
            }
            else
            {
                events.TriggerEvent(Events.Collect_View, null, unit, false);
            }
        }

        /// <summary>
        /// Static units are measured from their stored 2D position with a 2.5 radius, boxes with
        /// their table radius, and all other units from their live body position with 2.5.
        /// </summary>
        private bool InRange(UnitData unit)
        {
            Vector2 position = self.Unit.Body.Position2D;
            if (unit is StaticUnitData)
            {
                return Vector2.Distance(position, (unit as StaticUnitData).Position) <= 2.5f;
            }
            if (unit is BoxData)
            {
                return Vector2.Distance(position, unit.Unit.Body.Position2D) <= (unit as BoxData).Db.radius;
            }
            return Vector2.Distance(position, unit.Unit.Body.Position2D) <= 2.5f;
        }

        /// <summary>
        /// Collections need their type enabled and must not be in the DEAD state; a missing Unit
        /// counts as not dead. Monsters need their deathPickID enabled, and every other unit kind
        /// passes.
        /// </summary>
        private bool CanCollect(UnitData unit)
        {
            if (unit is CollectionData)
            {
                if (unit.Unit != null && unit.Unit.State.HasEffective(StateType.DEAD))
                {
                    return false;
                }
                return collectTypes.Contains((unit as CollectionData).Db.type);
            }
            return !(unit is MonsterData) || collectTypes.Contains((unit as MonsterData).Db.deathPickID);
        }

        /// <summary>
        /// 玩家主动请求采集/开箱
        /// </summary>
        private void OnCollect(object data)
        {
            // For collection-like units, sends a pick request with the table id and then runs a
            // pooled CollectData behavior on the player. Boxes send a chest open request by Guid.
            // Other payloads, including null, do nothing.
            UnitData unit = data as UnitData;
            if (unit is CollectionData || unit is MonsterData || unit is BonfireBoxData)
            {
                int id;
                CollectionDB db;
                if (unit is BonfireBoxData)
                    db = (unit as BonfireBoxData).Db;
                else if (unit is CollectionData)
                {
                    db = (unit as CollectionData).Db;
                }
                else
                {
                    db = (unit as MonsterData).DeapthCollection;
                }
                id = db.id;
                // The server request is sent before the local collect behavior starts.
                BaseRequester<PickRequester>.Ins.ReqPick(db.id);
                CollectData collectData = BehaviorFactory.Ins.TakeData<CollectData>();
                collectData.collection = db;
                collectData.guid = id;
                self.Unit.Behavior.Execute(collectData);
            }
            else if (unit is BoxData)
            {
                BaseRequester<ChestRequester>.Ins.Open((int)unit.Guid);
            }
        }
    }
}
