/*
 * Static entry points that drive the local player's leader unit: idling, direction moves, point
 * moves, and moves to NPCs, portals, collections, boxes, monster areas and jump points. Most calls
 * first test IsUnmovable and death. They then either pass pooled behavior data to the leader's
 * Behavior, or delegate to a mover created lazily and kept in a static field. A scene transition
 * also runs here: StartSceneTransition hides the head info, makes the camera follow the leader and
 * casts a cross skill, and OnSkillCastOver restores these, invokes the stored callback and raises
 * Scene_TransitionComplete.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class LeaderUtils
    {
        static MoveToCollect moveToCollect;
        static MoveToNpc moveToNpc;
        static MoveToPortal moveToPortal;
        static MoveToJumpPoint moveToJumpPoint;
        static float unMoveableTipTime;

        static System.Action sceneTransitionCallback;

        /// <summary>
        /// Null when the self unit is not a UnitLeader.
        /// </summary>
        public static UnitLeader Leader => GlobalModule.SelfData.Unit as UnitLeader;

        /// <summary>
        /// A dead player who is not spiriting is always unmovable. Otherwise the player is
        /// unmovable when the behavior holds unreplaceable data or the state reports unmovable.
        /// </summary>
        public static bool IsUnmovable => !GlobalModule.SelfData.IsDead || GlobalModule.SelfData.spiriting ? (Leader.Behavior.HasUnReplaceableData || Leader.State.IsUnmovable) : true;

        public static void Idle()
        {
            if (Leader == null || Leader.Behavior.HasUnReplaceableData) return;
            Leader.Behavior.Execute(BehaviorFactory.Ins.TakeData<IdleData>());
        }

        public static void StopMove()
        {
            if (Leader != null && Leader.State.HasEffective(StateType.MOVING))
            {
                Idle();
            }
        }

        /// <summary>
        /// 移动到随机点
        /// </summary>
        public static void MoveRandom()
        {
            if (IsUnmovable) return;
            Vector3 dir;
            Vector2 pos1 = Leader.Body.Position2D;
            // Makes up to five tries. Each try rotates the facing by a random multiple of 5
            // degrees from 0 to 85 and probes 3 units along that direction, and the first non-zero
            // point is used as a move target with replaceable and showXunluEffect both false.
            for (int i = 0; i < 5; i++)
            {
                Vector3 pos2 = Quaternion.AngleAxis(Random.Range(0, 18) * 5, Vector3.up) * Leader.Body.Forward3D;
                dir = pos2.normalized;
                // A zero point from the path search counts as no usable point.
                Vector2 pos = (Vector2)MoveUtil.FindStraightLinePath(pos1, new Vector2(dir.x, dir.z), 3, false, 0)[0];
                if (pos != Vector2.zero)
                {
                    Move(pos, 0, 0f, false, false);
                    return;
                }
            }
        }

        /// <summary>
        /// 根据方向设置移动（不计算移动终点）
        /// </summary>
        public static void MoveByDirection(Vector2 direction)
        {
            var self = GlobalModule.SelfData;
            // Input is ignored while data waits to execute or unreplaceable data is held, and also
            // for a dead player who is not spiriting.
            if (Leader.Behavior.HasWaitExecuteData || (self.IsDead && !self.spiriting) || Leader.Behavior.HasUnReplaceableData) return;

            if (Leader.State.IsUnmovable)
            {
                // While input keeps arriving, the tip is shown at most once every 2 seconds.
                if (Time.time - unMoveableTipTime < 2f) return;
                unMoveableTipTime = Time.time;
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前状态下无法移动"));
                return;
            }
            MoveData data = BehaviorFactory.Ins.TakeData<MoveData>();
            data.direction = direction;
            data.SetServerSpeed(self.Speed);
            Leader.Behavior.Execute(data);
        }

        /// <summary>
        /// The callback receives true when the player is unmovable and false when the player
        /// already stands within 1 unit of a target on the current map. In every other case the
        /// callback is handed to MoveData as its ended callback. A mapid of 0 means the current
        /// map.
        /// </summary>
        public static void Move(Vector2 position, int mapid = 0, float spacing = 0f, bool replaceable = true, bool showXunluEffect = true, System.Action<bool, object> callback = null, object callbackParam = null)
        {
            if (IsUnmovable)
            {
                callback?.Invoke(true, callbackParam);
                return;
            }
            if (mapid == 0 || Singleton<SceneController>.Ins.MapId == mapid)
            {
                // Example: a player at (10,10) asked to go to (10.5,10.5) is 0.71 away, under 1,
                // so no move is issued.
                if ((GlobalModule.SelfData.Unit.Body.Position2D - position).magnitude < 1)
                {
                    callback?.Invoke(false, callbackParam);
                    return;
                }
            }
            MoveData data = BehaviorFactory.Ins.TakeData<MoveData>();
            data.SetServerSpeed(GlobalModule.SelfData.Speed);
            data.position = position;
            data.mapId = mapid;
            data.spacing = spacing;
            data.endedCallback = callback;
            data.endedCallbackParam = callbackParam;
            data.replaceAble = replaceable;
            data.showXunluEffect = showXunluEffect;
            Leader.Behavior.Execute(data);
        }

        public static void MoveToNpc(int guid)
        {
            if (IsUnmovable || GlobalModule.SelfData.IsDead) return;
            moveToNpc ??= new MoveToNpc();
            moveToNpc.MoveTo(guid);
        }

        public static void MoveToNpc(NpcData data)
        {
            if (GlobalModule.SelfData.IsDead || data == null || IsUnmovable) return;
            moveToNpc ??= new MoveToNpc();
            moveToNpc.MoveTo(data);
        }

        /// <summary>
        /// 移动到指定传送点
        /// </summary>
        public static void MoveToPortal(PortalData data)
        {
            if (GlobalModule.SelfData.IsDead || data == null || IsUnmovable) return;
            moveToPortal ??= new MoveToPortal();
            moveToPortal.MoveTo(data);
        }

        /// <summary>
        /// 移动到指定采集物
        /// </summary>
        public static void MoveToCollect(CollectionData data)
        {
            if (GlobalModule.SelfData.IsDead || IsUnmovable) return;
            moveToCollect ??= new MoveToCollect();
            moveToCollect.Collect(data, true);
        }

        /// <summary>
        /// 移动到怪物死亡地点
        /// </summary>
        public static void MoveToCollect(MonsterData data)
        {
            if (GlobalModule.SelfData.IsDead || IsUnmovable) return;
            moveToCollect ??= new MoveToCollect();
            moveToCollect.Collect(data, true);
        }

        public static void MoveToCollect(int type, bool autoCollect)
        {
            if (GlobalModule.SelfData.IsDead || IsUnmovable) return;
            if (type <= 0)
            {
                AOT.LogUtil.LogError("采集物类型错误");
                return;
            }
            moveToCollect ??= new MoveToCollect();
            moveToCollect.Collect(type, autoCollect);
        }

        /// <summary>
        /// The sealed tip is shown and the method carries on. A move is issued only for an unlocked
        /// box farther away than its radius, with spacing of radius minus 1 (a radius of 3 gives
        /// 2).
        /// </summary>
        public static void MoveToBox(BoxData box)
        {
            if (box.Status == BoxStatus.Locked)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("该宝箱处于封印状态，无法打开"));
            }
            if (GlobalModule.SelfData.IsDead || IsUnmovable || box.Db == null) return;
            if (box.Status == BoxStatus.UnLocked && Vector3.Distance(box.Unit.Body.Position3D, Leader.Body.Position3D) > box.Db.radius)
            {
                Move(box.Unit.Body.Position2D, 0, box.Db.radius - 1);
            }
        }

        /// <summary>
        /// The monster template row gives enterId, and the area row gives the position and the
        /// scene; a missing row ends the call silently.
        /// </summary>
        public static void MoveToMonsterArea(int id)
        {
            if (GlobalModule.SelfData.IsDead || IsUnmovable) return;
            var idDB = DB.Get<MonsterTemplateDB>(id);
            if (idDB == null) return;
            var enterDB = DB.Get<MapFuncAreaDB>(idDB.enterId);
            if (enterDB == null) return;
            Move(enterDB.position, enterDB.sceneid);
        }

        public static void MoveToJumpPoint(JumpPointData data)
        {
            if (IsUnmovable) return;
            moveToJumpPoint ??= new MoveToJumpPoint();
            moveToJumpPoint.MoveTo(data);
        }

        /// <summary>
        /// Set by StartSceneTransition and cleared by StopSceneTransitionMove or OnSkillCastOver.
        /// </summary>
        public static bool SceneTransiting { get; private set; }

        /// <summary>
        /// Cancels without restoring the head info or the camera and without invoking the callback.
        /// </summary>
        public static void StopSceneTransitionMove()
        {
            if (SceneTransiting)
            {
                Singleton<EventModule>.Ins.RemoveEvent(Events.Skill_Cast_Over, OnSkillCastOver);
                SceneTransiting = false;
                sceneTransitionCallback = null;
            }
        }

        /// <summary>
        /// Ends early by unsubscribing and then running the normal completion path directly.
        /// </summary>
        public static void SceneTransitionComplete()
        {
            if (SceneTransiting)
            {
                Singleton<EventModule>.Ins.RemoveEvent(Events.Skill_Cast_Over, OnSkillCastOver);
                OnSkillCastOver();
            }
        }

        public static void StartSceneTransition(Vector3 endPos, System.Action callback = null)
        {
            SceneTransiting = true;
            sceneTransitionCallback = callback;
            Leader.HeadInfo.SetActive(false);
            Singleton<CameraManager>.Ins.StartForceFollow(Leader);
            Leader.Body.SetForward(endPos - Leader.Body.Position3D);
            ManagedSingleton<SkillModule>.Ins.UseCross(Vector3.Distance(endPos, Leader.Body.Position3D));
            // OnSkillCastOver is the completion path; StopSceneTransitionMove and
            // SceneTransitionComplete both remove this watch.
            Singleton<EventModule>.Ins.WatchEvent(Events.Skill_Cast_Over, OnSkillCastOver, 1);
        }

        /// <summary>
        /// Forces IDLING when the animator shows one of the listed idle clips but the state is not
        /// idling.
        /// </summary>
        public static void ValidateLeaderState()
        {
            if (!Leader.State.IsIdling && (Leader.Animator.Clip == "idle" || 
                Leader.Animator.Clip == "stand-idle" || Leader.Animator.Clip == "idle_show" || Leader.Animator.Clip == "idle_say" ||
                Leader.Animator.Clip == "die_idle"))
            {
                Leader.State.Effective(StateType.IDLING);
            }
        }

        /// <summary>
        /// The stored callback runs before Scene_TransitionComplete is raised.
        /// </summary>
        static void OnSkillCastOver()
        {
            SceneTransiting = false;
            Leader.HeadInfo.SetActive(true);
            Leader.HeadInfo.ValidatePosition(true);
            Singleton<CameraManager>.Ins.Reset();
            sceneTransitionCallback?.Invoke();
            Singleton<EventModule>.Ins.TriggerEvent(Event.CoreEventCode.Scene_TransitionComplete);
        }
    }
}
