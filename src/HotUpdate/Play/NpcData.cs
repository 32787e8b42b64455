/*
 * Holds the scene data for a non-player character built from an NpcDB record, and creates or
 * releases its visible unit on demand. SetDB must run first: it fixes the map position, the patrol
 * flag and the stored rotation, parses the task-visibility string, and asks the static
 * checkDisplayInTask hook whether the NPC is shown. CreateUnit then builds the unit, loads its
 * model and starts a patrol move when the record has a patrol path. Turning toward the leader runs
 * on a per-frame Update subscription that FaceToLeader adds and OnForwardUpdate removes once the
 * NPC is aligned. faceState records whether that subscription is live, so Release and ReleaseUnit
 * can remove it. Changes to the doing-task list refresh the head icon and raise
 * Npc_TaskStateChange.
 */
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class NpcData : StaticUnitData
    {
        /// <summary>
        /// Tracks the turning in progress; any value other than NONE means OnForwardUpdate is
        /// subscribed to Update.
        /// </summary>
        private enum FaceState
        {
            NONE,
            FACE_TO_LEADER,
            RECOVER
        }

        /// <summary>
        /// Resting heading in degrees about the Y axis, taken from SetDB; a RECOVER turn ends
        /// facing this heading.
        /// </summary>
        private int rotation;
        private FaceState faceState;

        /// <summary>
        /// Static hooks assigned from outside; analyseDoingTask is invoked after SetDB to fill
        /// doing tasks, and checkDisplayInTask decides DisplayEnabled when the record has a
        /// showInTask string.
        /// </summary>
        public static System.Action<NpcData> analyseDoingTask;
        public static System.Func<NpcData, bool> checkDisplayInTask;

        public NpcDB Db { get; private set; }

        public override int Type => UnitType.NPC;

        public bool HasIdleDlg
        {
            get; private set;
        }
        public bool IsPatrol
        {
            get; private set;
        }

        /// <summary>
        /// The shortcut is offered only when the record allows it and a task is in progress; a
        /// record marked finding also requires the camera to be disabled.
        /// </summary>
        public override bool NearestShortcut => Db != null && Db.nearestShortcut && HasDoingTask && (!Db.finding || !AOT.Singleton<CameraManager>.Ins.CameraEnabled);

        public override void Release()
        {
            base.Release();
            Db = null;
            HasIdleDlg = false;
            ShowInTaskIds = null;
            ShowInTaskIdGroups = null;
            DoingTasks = null;
            // The Update subscription exists only while faceState is not NONE, so it is removed
            // here to stop OnForwardUpdate running on a released NPC.
            if (faceState != FaceState.NONE)
            {
                faceState = FaceState.NONE;
                AOT.Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnForwardUpdate);
            }
        }

        public override void ReleaseUnit()
        {
            base.ReleaseUnit();
            if (faceState != FaceState.NONE)
            {
                faceState = FaceState.NONE;
                AOT.Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnForwardUpdate);
            }
        }

        public override bool CreateUnit()
        {
            // An existing unit counts as success; a missing record or an NPC hidden by its task
            // state gets no unit.
            if (Unit != null) return true;
            if (Db == null) return false;
            if (!DisplayEnabled) return false;
            Unit = AOT.Singleton<UnitFactory>.Ins.Take<UnitNpc>(this);
            var body = Unit.Body;
            body.SetPostion(Position3d,false);
            body.SetForward(rotation);
            // Patrolling NPCs are not selectable, which matches DoSelect walking only to
            // stationary ones.
            body.SelectEnabled = Db.Patrol == null;
            body.StaticShadow = !ActiveManager.Ins.RealtimeShadow;
            Unit.Behavior.Start();
            SetActive(true);
            var db = DB.Get<ModelDB>(Db.asset);
            if (db != null)
            {
                // Clip speeds of zero or less fall back to 3, e.g. a walkClipSpeed of 0 becomes 3
                // while 1.5 is kept.
                walkClipSpeed = db.walkClipSpeed > 0 ? db.walkClipSpeed : 3;
                walkLRClipSpeed = db.walkLRClipSpeed > 0 ? db.walkLRClipSpeed : 3;
                runClipSpeed = db.runClipSpeed > 0 ? db.runClipSpeed : 3;
                Unit.Body.StaticShadowScale = db.shadowScale;
                Unit.Body.Load("Model/Prefab/" + db.model, AnimatorController.GetBaseControllerPath(db), OnAssetLoaded,db.isSpine);
            }
            // Head info needs the unit, so it is checked only after the unit has been taken and
            // placed.
            ValidateHeadInfo(SceneController.Ins.FocusedPosition);
            // Patrolling NPCs start moving along the record's patrol positions at a fixed speed of
            // 2.5.
            if (Db.Patrol != null)
            {
                var behavior = AOT.Singleton<BehaviorFactory>.Ins.TakeData<SMoveData>();
                behavior.positions = Db.Patrol;
                behavior.speed = 2.5f;
                Unit.Behavior.Execute(behavior);
            }
            return true;
        }

        public override bool DoSelect()
        {
            // Selecting a patrolling NPC moves nothing but still reports success.
            if(Db != null)
            {
                if(Db.Patrol == null)
                    LeaderUtils.MoveToNpc(this);
            }
            
            return true;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // Head info is rechecked only when the active state actually changed.
            var changed = base.ValidateActive(releaseAssetAtInactive, ignoreShielding);
            if (changed)
            {
                ValidateHeadInfo(SceneController.Ins.FocusedPosition);
            }
            return changed;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null) return;
            // The name label shows only for an active NPC with a non-empty name within 20 units of
            // the focused position; every other case releases any existing label.
            if (Actived && !string.IsNullOrEmpty(Db.name) )
            {
                if ((focusedPosition - Unit.Body.Position3D).magnitude < 20)
                {
                    if (Unit.HeadInfo == null)
                    {
                        Unit.SetHeadInfo(HeadInfo.Take<NpcHead>());
                    }
                    else
                        Unit.HeadInfo.ValidatePosition();
                    return;
                }
            }
            if (Unit.HeadInfo != null)
                Unit.ReleaseHeadInfo();
        }

        public void SetDB(NpcDB db)
        {
            // Uses the record's own id, its stored point and its default rotation.
            SetDB(db, 0, 0, 0, db.rotation);
        }

        /// <summary>
        /// A guid above zero takes that guid, skips task parsing and is always displayed.
        /// Coordinates: x or y above zero override the record; otherwise db.point is read as "x=y",
        /// so "12=30" becomes Point(12, 30), and a string without '=' places the NPC at
        /// Vector2.zero.
        /// </summary>
        public void SetDB(NpcDB db, int guid, int x, int y, int rotation)
        {
            Db = db;
            this.rotation = rotation;
            Name = db.name;
            // A patrol path both marks the NPC as patrolling and exempts it from the visibility
            // check.
            IgnoreVisibleCheck =IsPatrol = db.Patrol != null;
            HasIdleDlg = db.dialog > 0;
            Init(guid <= 0 ? db.id : guid);
            if (x > 0 || y > 0)
            {
                Position = MapTools.CoordToPosition(new Point(x, y));
            }
            else
            {
                var items = db.point.Split('=');
                if (items.Length >= 2)
                {
                    Position = MapTools.CoordToPosition(new Point(items[0].ToInt(), items[1].ToInt()));
                }
                else
                {
                    Position = Vector2.zero;
                }
            }
            Position3d = MapTools.ToPosition3D(Position);

            // Task lists are parsed before the display hook is called, so they are already filled
            // when the hook receives this NPC.
            if (guid <= 0)
            {
                AnalyseShowInTask();
                if (string.IsNullOrEmpty(db.showInTask) || checkDisplayInTask == null)
                    DisplayEnabled = true;
                else
                    DisplayEnabled = checkDisplayInTask(this);
                analyseDoingTask?.Invoke(this);
            }
            else
            {
                //是CG里出现的NPC
                DisplayEnabled = true;
            }
        }

        public void ValidateStaticShadow(bool active)
        {
            if (Unit != null)
            {
                Unit.Body.StaticShadow = active;
            }
        }

        private void OnAssetLoaded()
        {
            if (Unit.Body.Trans)
            {
            }
        }

        /// <summary>
        /// Ignored for NPCs without a unit, inactive ones, patrolling ones and ones without a
        /// loaded transform. Facing from NONE subscribes to Update; switching from RECOVER only
        /// changes the target, so no second subscription is added.
        /// </summary>
        public void FaceToLeader(bool face)
        {
            if (Unit == null || !Actived || Db.Patrol != null || Unit.Body.Trans == null)
                return;

            if (face)
            {
                if (faceState == FaceState.FACE_TO_LEADER) return;
                if (faceState == FaceState.NONE)
                {
                    AOT.Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnForwardUpdate, -1);
                }
                faceState = FaceState.FACE_TO_LEADER;
            }
            else
            {
                if (faceState == FaceState.NONE)
                {
                    // The resting heading as a vector, e.g. a rotation of 90 gives (1, 0, 0); if
                    // the NPC already faces it within the 0.99 threshold no turn is started.
                    var from = (Quaternion.Euler(0, rotation, 0) * Vector3.forward).normalized;
                    if (Vector3.Dot(from, Unit.Body.Forward3D) > 0.99f)
                        return;
                    AOT.Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnForwardUpdate, -1);
                }
                faceState = FaceState.RECOVER;
            }
        }

        /// <summary>
        /// Each frame turns the current forward 20% of the way toward the target; once the dot
        /// product passes 0.99 (about 8 degrees off), it snaps to the target, resets to NONE and
        /// unsubscribes.
        /// </summary>
        void OnForwardUpdate()
        {
            Vector3 target;
            if (faceState == FaceState.FACE_TO_LEADER)
            {
                // Recomputed every frame so the NPC keeps tracking a leader who moves during the
                // turn.
                target = (GlobalModule.SelfData.Unit.Body.Position3D - Unit.Body.Position3D).normalized;
            }
            else
            {
                target = (Quaternion.Euler(0, rotation, 0) * Vector3.forward).normalized;
            }

            if (Vector3.Dot(target, Unit.Body.Forward3D) > 0.99f)
            {
                Unit.Body.SetForward(target);
                faceState = FaceState.NONE;
                AOT.Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnForwardUpdate);
                return;
            }
            Unit.Body.SetForward(Vector3.Slerp(Unit.Body.Forward3D, target, 0.2f));
        }

        /// <summary>
        /// Acts only while turning toward the leader: it cancels the gradual turn and snaps to face
        /// the leader, and leaves a RECOVER turn running.
        /// </summary>
        public void FaceToLeaderImmediately()
        {
            if (faceState == FaceState.FACE_TO_LEADER)
            {
                AOT.Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnForwardUpdate);
                var from = (GlobalModule.SelfData.Unit.Body.Position3D - Unit.Body.Position3D).normalized;
                Unit.Body.SetForward(from);
                faceState = FaceState.NONE;
            }
        }
        #region 任务相关
        public bool HasNewTask => false;
        public bool HasGiveTask => false;
        /// <summary>
        /// HasNewTask and HasGiveTask are fixed false; only this one reflects the doing-task list.
        /// </summary>
        public bool HasDoingTask => DoingTasks != null && DoingTasks.Count > 0;
        public List<int> ShowInTaskIds { get; private set; }
        public List<int[]> ShowInTaskIdGroups { get; private set; }
        public List<int> DoingTasks { get; private set; }

        /// <summary>
        /// With append false the id goes to the front. Only the change from empty to one task
        /// refreshes the icon and raises the event; later additions, duplicates included, are added
        /// silently.
        /// </summary>
        public void AddDoingTask(int id, bool append = true, bool checkNearestShortcut = false)
        {
            if (DoingTasks == null) DoingTasks = new List<int>();
            if (append)
                DoingTasks.Add(id);
            else
                DoingTasks.Insert(0, id);

            if (DoingTasks.Count == 1)
            {
                if (Unit != null)
                {
                    if (Unit.HeadInfo != null)
                        (Unit.HeadInfo as NpcHead).ValidateTaskIcon();
                    // The static unit logic is refreshed on a later call, and only when a focused
                    // unit exists within 3 units of this NPC.
                    if (checkNearestShortcut && SceneController.Ins.FocusedUnit != null
                        && Vector3.Distance(SceneController.Ins.FocusedPosition, Position3d) <= 3)
                        Timer.CallLater(SceneController.Ins.UpdateStaticUnitLogic);
                }
                EventModule.Ins.TriggerEvent(Events.Npc_TaskStateChange, null, this);
            }
        }

        public void RemoveDoingTask(int id)
        {
            // Remove drops only the first matching id; an unknown id does nothing, and the icon
            // refresh and event happen only when the list becomes empty.
            if (DoingTasks != null && DoingTasks.Remove(id) && DoingTasks.Count == 0)
            {
                if (Unit != null)
                {
                    if (Unit.HeadInfo != null)
                        (Unit.HeadInfo as NpcHead).ValidateTaskIcon();
                }
                EventModule.Ins.TriggerEvent(Events.Npc_TaskStateChange, null, this);
            }
        }

        /// <summary>
        /// Re-evaluates visibility for NPCs placed from their own record with a showInTask string.
        /// A newly visible NPC gets a unit only within 30 units of the focus; a hidden one loses
        /// its unit.
        /// </summary>
        public void ValidateDisplay()
        {
            if (string.IsNullOrEmpty(Db.showInTask)) return;
            if (Db.id != Guid) return;//是CG里出现的NPC
            if (checkDisplayInTask == null) return;
            DisplayEnabled = checkDisplayInTask(this);

            if (DisplayEnabled)
            {
                if(Unit == null && Vector3.Distance(SceneController.Ins.FocusedPosition, Position3d) < 30)
                    CreateUnit();
            }
            else
            {
                if (Unit != null)
                    ReleaseUnit();
            }
        }

        /// <summary>
        /// Walks the '_' parts from last to first, so both lists come out in reverse order. A part
        /// containing '~' becomes a pair, e.g. "100_200~205" gives groups [[200, 205]] and ids
        /// [100]; plain ids of zero or less are dropped.
        /// </summary>
        private void AnalyseShowInTask()
        {
            if (string.IsNullOrEmpty(Db.showInTask)) return;
            ShowInTaskIds = new List<int>();
            ShowInTaskIdGroups = new List<int[]>();
            var taskIds = Db.showInTask.Split('_');
            for (int i = taskIds.Length - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(taskIds[i])) continue;
                if (taskIds[i].Contains("~"))
                {
                    var items = taskIds[i].Split('~');
                    if (items.Length >= 2)
                    {
                        ShowInTaskIdGroups.Add(new int[2] { items[0].ToInt(), items[1].ToInt() });
                    }
                }
                else
                {
                    var taskId = taskIds[i].ToInt();
                    if (taskId > 0) ShowInTaskIds.Add(taskId);
                }
            }
            // Empty lists are stored as null, so callers see null whenever the string produced no
            // entries.
            if (ShowInTaskIdGroups.Count == 0) ShowInTaskIdGroups = null;
            if (ShowInTaskIds.Count == 0) ShowInTaskIds = null;

        }
        #endregion
    }
}
