/*
 * Walks the leader to a collectable target and then opens the collection view. Each Collect
 * overload fills the shared fields collection, db, position and autoCollect. If the leader is
 * already within SPACING it calls DoCollect at once; otherwise it sets the static Running flag and
 * starts a move whose end callback is OnMoveEnd. OnMoveEnd clears Running, re-checks the distance
 * with extra tolerance, and either collects or drops the target. db also acts as the pending
 * marker: a repeat request for the same record is ignored, and DoCollect and every failure path
 * reset it to null.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
namespace HotUpdate.Play
{
    /// <summary>
    /// 移动到采集物
    /// </summary>
    public class MoveToCollect
    {
        /// <summary>
        /// 采集间距
        /// </summary>
        public const float SPACING = 1;
        /// <summary>
        /// 采集物
        /// </summary>
        UnitData collection;
        /// <summary>
        /// 采集数据
        /// </summary>
        CollectionDB db;
        /// <summary>
        /// 位置
        /// </summary>
        Vector2 position;
        /// <summary>
        /// 是否自动采集
        /// </summary>
        bool autoCollect;
        /// <summary>
        /// 主角
        /// </summary>
        readonly UnitLeader leader;
        /// <summary>
        /// 当前移动状态
        /// </summary>
        public static bool Running { get; private set; }
        /// <summary>
        /// The leader is read from the player's unit once, so this instance keeps measuring against
        /// that unit object.
        /// </summary>
        public MoveToCollect()
        {
            leader = GlobalModule.SelfData.Unit as UnitLeader;
        }
        /// <summary>
        /// 采集
        /// </summary>
        /// <param name="data">采集物数据</param>
        /// <param name="autoCollect">是否自动采集</param>
        public void Collect(CollectionData data, bool autoCollect)
        {
            // Ignored before the map is ready, or while the same collection record is already
            // being pursued.
            if (!Singleton<SceneController>.Ins.MapInited ||
                data.Db == db)
            {
                return;
            }
            this.collection = data;
            db = data.Db;
            position = data.Position;
            this.autoCollect = autoCollect;
            // Within one unit of the target the view opens directly, without any move.
            if ((position - leader.Body.Position2D).magnitude <= SPACING)
            {
                DoCollect();
            }
            else
            {
                Running = true;
                LeaderUtils.Move(position, 0, SPACING, true, true, OnMoveEnd);
            }
        }
        /// <summary>
        /// 采集
        /// </summary>
        /// <param name="data"></param>
        /// <param name="autoCollect"></param>
        public void Collect(MonsterData data, bool autoCollect)
        {
            // Only monsters flagged IsDeapthCollection can be collected; their record comes from
            // DeapthCollection and the position is the monster's current body position.
            if (!data.IsDeapthCollection)
            {
                return;
            }
            if (!Singleton<SceneController>.Ins.MapInited ||
                db == data.DeapthCollection)
            {
                return;
            }
            this.collection = data;
            db = data.DeapthCollection;
            this.autoCollect = autoCollect;
            position = data.Unit.Body.Position2D;
            if ((position - leader.Body.Position2D).magnitude <= SPACING)
            {
                DoCollect();
            }
            else
            {
                Running = true;
                LeaderUtils.Move(position, 0, SPACING, true, true, OnMoveEnd);
            }
        }
        /// <summary>
        /// 采集
        /// </summary>
        /// <param name="type">采集数据类型</param>
        /// <param name="autoCollect">是否自动采集</param>
        public void Collect(int type, bool autoCollect)
        {
            // && binds tighter than ||, so this reads: (a record is pending and has this type) or
            // the map is not ready.
            if (db != null && db.type == type || !Singleton<SceneController>.Ins.MapInited)
            {
                return;
            }
            // Both are cleared before searching, so a failed search leaves nothing pending.
            collection = null;
            db = null;
            if (!Search(type)) return;
            this.autoCollect = autoCollect;
            // collection stays null when Search fell back to a table record; in that case the
            // leader always walks there, and db.sceneID lets the move target another scene.
            if (collection != null)
            {
                if ((position - leader.Body.Position2D).magnitude <= SPACING)
                {
                    DoCollect();
                    return;
                }
            }
            Running = true;
            LeaderUtils.Move(position, db.sceneID, SPACING, true, true, OnMoveEnd);
        }
        /// <summary>
        /// 执行采集
        /// </summary>
        void DoCollect()
        {
            // Without a live target there is nothing to open, so the pending record is dropped.
            if (collection == null)
            {
                db = null;
                return;
            }
            LeaderUtils.StopMove();
            // delay is converted from milliseconds, e.g. 2500 becomes 2.5. The icon is passed only
            // when UI equals 1 and icon is non-empty, otherwise an empty string. The progress text
            // fills a localized pattern with tip and name.
            Singleton<CollectHelper>.Ins.OpenView(db.id, collection, autoCollect,
            db.delay * 0.001f, db.tip, string.Format(Singleton<Lang>.Ins.Get("正在{0}{1}"), db.tip, db.name),
            db.UI == 1 && !string.IsNullOrEmpty(db.icon) ? db.icon : string.Empty);
            // Reset after opening so a later request for the same record is not rejected as a
            // duplicate.
            db = null;
            collection = null;
        }
        /// <summary>
        /// 靠近采集物触发采集
        /// </summary>
        /// <param name="interrupt">是否因触发其他移动被打断</param>
        /// <param name="param">附加参数</param>
        private void OnMoveEnd(bool interrupt, object param)
        {
            // Running is cleared first on every callback, interrupted or not.
            Running = false;
            if (db == null)
            {
                return;
            }
            if (!interrupt)
            {
                // Arrival tolerance is SPACING + 1.5 = 2.5 units, looser than the 1 unit checked
                // before moving.
                if ((position - leader.Body.Position2D).magnitude <= SPACING + 1.5f)
                {
                    if (collection == null)
                    {
                        // For a table-based target, the live unit is looked up by the record id
                        // only on arrival.
                        collection = Singleton<UnitManager>.Ins.GetUnit(db.id, ModeType.Collect);
                    }
                    DoCollect();
                    return;
                }
            }
            // Interrupted or still too far: the target is forgotten, so the next request starts
            // fresh.
            db = null;
            collection = null;
        }
        /// <summary>
        /// 搜索场景内对应类型的采集物
        /// </summary>
        /// <param name="type">采集物类型</param>
        bool Search(int type)
        {
            // A live unit of the type is preferred; its record and position depend on whether it
            // is monster or collection data.
            UnitData unit = Singleton<CollectHelper>.Ins.GetCollection(type);
            if (unit != null)
            {
                if (unit is MonsterData)
                {
                    db = (unit as MonsterData).DeapthCollection;
                    position = unit.Unit.Body.Position2D;
                }
                else if (unit is CollectionData)
                {
                    db = (unit as CollectionData).Db;
                    position = (unit as CollectionData).Position;
                }
                // db stays null when the unit is of neither kind or has no record, and the search
                // then falls through to the table.
                if (db != null)
                {
                    this.collection = unit;
                    return true;
                }
            }
            Dictionary<int, CollectionDB> result = DB.GetAll<CollectionDB>();
            if (result == null) return false;
            List<CollectionDB> list = new List<CollectionDB>();
            foreach (KeyValuePair<int, CollectionDB> item in result)
            {
                if (item.Value.type == type)
                {
                    // Records whose x and y are both 0 are left out as candidates.
                    if (item.Value.x != 0 || item.Value.y != 0)
                    {
                        list.Add(item.Value);
                    }
                }
            }
            if (list.Count == 0)
            {
                return false;
            }
            if (list.Count == 1)
            {
                db = list[0];
            }
            else
            {
                // The integer Random.Range excludes its maximum, so any index from 0 to Count-1
                // can be picked.
                db = list[Random.Range(0, list.Count)];
            }
            // The record's grid coordinate is converted to a position within the record's own
            // scene.
            position = MapTools.CoordToPosition(new Point(db.x, db.y), db.sceneID);
            return true;
        }
    }
}
