/*
 * Moves a unit along a pathfound route, a given waypoint list or a joystick direction, and keeps
 * the server informed. StartMove picks the mode from the MoveData. DoExecute and DoMove then run
 * each frame: they build a segment when none exists, and Move advances the body, chaining path
 * points through Next. Each request raises findSer and each server reply handled in Sync raises
 * serverSyncSer; movement only continues or finishes once replies have caught up, and stale
 * replies are dropped. DoExit hands any pending jump to a JumpData behavior and releases the
 * pooled MoveData.
 */
using HotUpdate.Play;
using AOT;
using UnityEngine;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
namespace HotUpdate.Play
{
    public class FindAndMoveAction : BehaviorAction
    {
        protected readonly EventModule events;
        protected readonly SceneController scene;
        protected readonly CameraManager cameraManager;
        protected readonly SceneRequester requster;
        protected readonly Transform cameraTrans;
        /// <summary>
        /// Number of frames a joystick move may run without fresh input before DoExecute stops it;
        /// inEffective counts those frames.
        /// </summary>
        private const int IDLE = 5;
        protected MoveData data;
        /// <summary>
        /// Index into data.positions of the point being walked toward; Next skips points already
        /// reached.
        /// </summary>
        protected int pathIndex;
        /// <summary>
        /// Count of move requests expecting a server reply; raised when a request is made and
        /// lowered again when nothing is actually sent.
        /// </summary>
        protected int findSer;
        /// <summary>
        /// Count of server replies handled by Sync; a reply is current only when this reaches
        /// findSer, and both are reset to 0 by SendStopToServer and DoExit.
        /// </summary>
        protected int serverSyncSer;
        protected MoveState moveState;
        protected Vector3 forward3d;
        private Vector2 moveDirection;
        private Vector3 velocity;
        /// <summary>
        /// Second entry returned by FindStraightLinePath, fed back into the next call and cleared
        /// on exit.
        /// </summary>
        private int offsetDir;
        /// <summary>
        /// Set in DoEnter and cleared after the first Move step, so only that step may snap the
        /// facing instead of easing it.
        /// </summary>
        private bool directlyChangeForward;
        private float exitTime;
        private float angle;
        private float lastAngle;
        private float dampVelocity;
        private float sendServerTime;
        private Vector3 lastForward = Vector3.zero;
        /// <summary>
        /// Serves both as the joystick turn threshold in degrees in StartMove and as the SmoothDamp
        /// time factor in UpdateAngle.
        /// </summary>
        private readonly float angleSpeed = 10;
        /// <summary>
        /// Last map cell sent by SendMoveToServer, relative to the world start; a repeat of the
        /// same cell is not sent again.
        /// </summary>
        private Point positionSent = Point.zero;
        private int tempX;
        private int tempY;
        private Effect xunluEffect;
        public override int Type
        {
            get
            {
                return Behavior.MOVE_RUN;
            }
        }
        /// <summary>
        /// Caches the shared modules once; cameraTrans is read from the camera manager here and
        /// kept for the life of the action.
        /// </summary>
        public FindAndMoveAction()
        {
            events = Singleton<EventModule>.Ins;
            scene = Singleton<SceneController>.Ins;
            cameraManager = Singleton<CameraManager>.Ins;
            cameraTrans = cameraManager.CameraTrans;
            requster = SceneRequester.Ins;
        }
        /// <summary>
        /// Handles a server reply. A nonzero position is a correction: the current move ends, and
        /// the body is snapped only when it is more than one unit away. Other replies are counted
        /// against findSer, and only the one matching the newest request is used. Every branch
        /// releases the pooled value before returning.
        /// </summary>
        public void Sync(MoveSyncData value)
        {
            if (value.position != Vector2.zero)
            {
                Interrupt();
                if ((unit.Body.Position2D - value.position).magnitude > 1)
                {
                    unit.Body.SetPostion(value.position);
                    if (unit.Focused)
                    {
                        scene.ValidateView(true, MoveState.NONE, Vector3.zero);
                    }
                }
                value.Release();
                return;
            }
            if (Status != ActionStatus.Running)
            {
                value.Release();
                return;
            }
            if (value.error > 0)
            {
                value.Release();
                // An error reply still counts as an answer; once it is the newest one, the move is
                // abandoned, and a joystick move also tells the server to stop.
                serverSyncSer++;
                if (serverSyncSer >= findSer)
                {
                    Interrupt();
                    if (moveState == MoveState.ROCK)
                    {
                        SendStopToServer();
                    }
                }
                return;
            }
            if (value.positions != null)
            {
                serverSyncSer++;
                if (serverSyncSer < findSer)
                {
                    value.Release();
                    return;
                }
                // More replies than requests can arrive, for example after SendMoveToServer
                // advanced serverSyncSer, so findSer is raised to keep the two level.
                if (serverSyncSer > findSer)
                {
                    findSer = serverSyncSer;
                }
                if (data == null || data.positions == null)
                {
                    value.Release();
                    return;
                }
                Vector2[] tempPositions = MoveUtil.GetCalibratedPath(value.startTime, value.positions, value.speed);
                if (tempPositions == null)
                {
                    value.Release();
                    return;
                }
                // Time left on the server's path is the full travel time minus the time elapsed
                // since startTime, divided by 1000. A 4 s path started 2000 units ago leaves 2,
                // and the speed is chosen so the body covers the calibrated points in that time.
                float time = MoveUtil.GetTimeConsumed(value.positions, value.speed) - (Singleton<ServerTime>.Ins.Time - value.startTime) / 1000;
                data.speed = MoveUtil.GetSpeed(unit.Body.Position2D, tempPositions, time, 0);
                if (data.speed <= 0)
                {
                    // Falls back to a fixed speed of 6 when no positive speed comes back.
                    data.speed = 6f;
                }
                data.positions = tempPositions;
                value.Release();
                // The new path replaces the old one from its first point; the run clip plays only
                // when a point not yet reached remains.
                pathIndex = 0;
                if (Next())
                {
                    PlayClip(true);
                }
            }
        }
        /// <summary>
        /// Chooses the mode from the incoming data: a waypoint list first, then a target position
        /// for pathfinding, then a joystick direction. Each branch takes ownership of value, either
        /// keeping it as data or releasing it.
        /// </summary>
        protected virtual void StartMove(MoveData value)
        {
            // Path
            if (value.path != null && value.path.Count > 0)
            {
                if (data != null)
                {
                    // An uncut new waypoint list continues the current move: it keeps the segment
                    // being walked and puts the older waypoints in front of the new ones.
                    if (!value.cutted)
                    {
                        if (data.positions != null)
                        {
                            value.positions = data.positions;
                        }
                        if (data.path != null && data.path.Count > 0)
                        {
                            value.path.InsertRange(0, data.path);
                        }
                    }
                    data.Release();
                }
                // No segment is built here. Unless positions were inherited, DoMove starts walking
                // through MoveAlongPath once all replies are in.
                value.cutted = false;
                moveDirection = Vector2.zero;
                data = value;
                moveState = MoveState.AUTO;
                return;
            }
            //寻路
            if (value.position != Vector2.zero)
            {
                // Interrupt fires the old move's ended callback as interrupted before the new
                // target replaces it.
                Interrupt();
                moveDirection = Vector2.zero;
                data = value;
                moveState = MoveState.AUTO;
                if (value.jumps != null && value.jumps.Count > 0)
                {
                    // With jumps pending, pathfinding aims at the first jump point with zero
                    // spacing instead of the final position.
                    FindPath(value.jumps[0].position, 0);
                }
                else
                {
                    FindPath(value.position, value.spacing);
                }
                return;
            }
            // 摇杆
            var direction = MoveUtil.GetDirection(value.direction);
            // Some joystick updates only refresh the facing and reset the idle counter: those
            // within angleSpeed (10 degrees) of the current direction while the segment end is
            // still more than 0.5 away. The segment already sent to the server is kept and the new
            // data is released.
            if (moveState == MoveState.ROCK && data != null && data.positions != null
                && Vector2.Distance(data.positions[data.positions.Length - 1], unit.Body.Position2D) > 0.5f
                && Vector2.Angle(direction, moveDirection) < angleSpeed)
            {
                forward3d = new Vector3(direction.x, 0, direction.y).normalized;
                data.inEffective = 0;
                value.Release();
                return;
            }
            moveDirection = direction;
            ReleaseXunluEffect();
            Interrupt();
            data = value;
            PlayClip(true);
            moveState = MoveState.ROCK;
        }
        /// <summary>
        /// Runs once per frame through DoExecute. With no segment, it either builds a straight one
        /// for the joystick or, for path moves, waits for the server and takes the next waypoint.
        /// Move then advances the body, and on arrival this method decides whether to continue,
        /// repath or finish.
        /// </summary>
        protected virtual ActionStatus DoMove()
        {
            if (data.positions == null)
            {
                // Only the first frame of a joystick move reaches here; once a segment is built or
                // found blocked, data.position is no longer zero.
                if (moveState == MoveState.ROCK && data.position == Vector2.zero)
                {
                    object[] result;
                    // With a locked camera, the stick direction is reshaped and the lock angle is
                    // picked first; then only a short step ahead is tried.
                    if (cameraManager.IsLockCamera)
                    {
                        var direction = moveDirection;
                        // Input not pointing back into the camera (dot with its forward at least
                        // -0.05) gets the 90 or 60 degree choice below; backward input always
                        // locks at 60.
                        if (Vector3.Dot(new Vector3(direction.x, 0f, direction.y), cameraTrans.forward) >= -0.05f)
                        {
                            if (cameraManager.IsRotY)
                            {
                                // Nearly straight input (raw stick x within 0.2) locks at 90
                                // degrees. If the camera is not aligned, the vector gets a small x
                                // of -0.1 when the unit lies on the camera's right side and 0.1
                                // otherwise, before MoveUtil.GetDirection.
                                if (Mathf.Abs(data.direction.x) <= 0.2f)
                                {
                                    cameraManager.SetLockAngle(90f);
                                    if (!cameraManager.IsSameWithCameraForward)
                                    {
                                        if (Vector3.Dot(cameraTrans.TransformDirection(Vector3.right),
                                                (unit.Body.Position3D - cameraTrans.position).normalized) > 0)
                                        {
                                            direction = MoveUtil.GetDirection(new Vector2(-0.1f, 0.7f));
                                        }
                                        else
                                        {
                                            direction = MoveUtil.GetDirection(new Vector2(0.1f, 0.7f));
                                        }
                                    }
                                }
                                else
                                {
                                    // Moderate sideways input picks one of two fixed vectors by
                                    // side. For x of 0.3, a unit left of the camera (dot below 0)
                                    // gets (0.3, 0.7) and one on the right gets (0.7, 0.7);
                                    // stronger input always uses (±0.7, 0.7).
                                    if (Mathf.Abs(data.direction.x) < 0.5f)
                                    {
                                        var value = Vector3.Dot(cameraTrans.TransformDirection(Vector3.right),
                                            (unit.Body.Position3D - cameraTrans.position).normalized);
                                        if (data.direction.x > 0f)
                                        {
                                            if (value < 0)
                                            {
                                                direction = MoveUtil.GetDirection(new Vector2(0.3f, 0.7f));
                                            }
                                            else
                                            {
                                                direction = MoveUtil.GetDirection(new Vector2(0.7f, 0.7f));
                                            }
                                        }
                                        else if(data.direction.x < 0f)
                                        {
                                            if (value > 0)
                                            {
                                                direction = MoveUtil.GetDirection(new Vector2(-0.3f, 0.7f));
                                            }
                                            else
                                            {
                                                direction = MoveUtil.GetDirection(new Vector2(-0.7f, 0.7f));
                                            }
                                        }
                                    }
                                    else if (data.direction.x > 0f)
                                    {
                                        direction = MoveUtil.GetDirection(new Vector2(0.7f, 0.7f));
                                    }
                                    else
                                    {
                                        direction = MoveUtil.GetDirection(new Vector2(-0.7f, 0.7f));
                                    }
                                    cameraManager.SetLockAngle(60f);
                                }
                            }
                            else
                            {
                                if (Mathf.Abs(data.direction.x) <= 0.15f && cameraManager.IsSameWithCameraForward)
                                {
                                    cameraManager.SetLockAngle(90f);
                                }
                                else
                                {
                                    cameraManager.SetLockAngle(60f);
                                }
                            }
                        }
                        else
                        {
                            cameraManager.SetLockAngle(60f);
                        }
                        // One unit ahead is tried first. When that point is not walkable, the wall
                        // check runs over two units, and a zero answer means blocked.
                        var endPosition = unit.Body.Position2D + direction;
                        if (MoveUtil.IsWalkable(endPosition))
                        {
                            result = new object[] { endPosition, 0 };
                        }
                        else
                        {
                            var moveEndPoint = unit.Body.Position2D + direction * 2;
                            moveEndPoint = Singleton<WallLogicer>.Ins.Check(unit.Body.Position2D, moveEndPoint);
                            if (moveEndPoint == Vector2.zero)
                            {
                                result = new object[] { Vector2.zero, 0 };
                            }
                            else
                            {
                                result = MoveUtil.FindStraightLinePath(unit.Body.Position2D, direction,
                                    Vector2.Distance(unit.Body.Position2D, moveEndPoint), true, offsetDir);
                            }
                        }
                    }
                    else
                    {
                        // Without a camera lock, the stick ray is ten units long and shortened by
                        // the wall check, and the straight-line path search covers that distance.
                        Vector2 inputEnd = unit.Body.Position2D + moveDirection * 10;
                        inputEnd = Singleton<WallLogicer>.Ins.Check(unit.Body.Position2D, inputEnd);
                        if (inputEnd == Vector2.zero)
                        {
                            result = new object[] { Vector2.zero, 0 };
                        }
                        else
                        {
                            result = MoveUtil.FindStraightLinePath(unit.Body.Position2D, moveDirection,
                                Vector2.Distance(unit.Body.Position2D, inputEnd), true, offsetDir);
                        }
                    }
                    // result holds the segment end and the offsetDir value to keep; a zero end
                    // means no move is possible.
                    var path = (Vector2)result[0];
                    if (path == Vector2.zero)
                    {
                        // Blocked input only turns the unit. Setting position to Vector2.one keeps
                        // this branch from running again, and the maximal inEffective makes
                        // DoExecute stop on the next frame.
                        unit.Body.SetForward(moveDirection);
                        data.position = Vector2.one;
                        data.inEffective = int.MaxValue;
                        return ActionStatus.Running;
                    }
                    offsetDir = (int)result[1];
                    data.positions = new [] { path };
                    data.position = path;
                    // The one-point segment counts as a new request, and Next aims forward3d along
                    // the stick.
                    findSer++;
                    SendMoveToServer(data.position);
                    pathIndex = 0;
                    Next();
                }
                else if (moveState != MoveState.ROCK)
                {
                    // Path moves take the next waypoint only when every request has been answered.
                    // With none left, an uncut route finishes, while a cut route pathfinds again
                    // toward the first jump or the target.
                    if (findSer <= serverSyncSer && !MoveAlongPath())
                    {
                        if (!data.cutted)
                        {
                            if (moveState == MoveState.ROCK)
                            {
                                SendStopToServer();
                            }
                            return ActionStatus.Finish;
                        }
                        if (data.jumps != null && data.jumps.Count > 0)
                        {
                            FindPath(data.jumps[0].position, 0);
                        }
                        else
                        {
                            FindPath(data.position, data.spacing);
                        }
                    }
                    return ActionStatus.Running;
                }
            }
            if (moveState == MoveState.ROCK)
            {
                // Counts joystick frames since the last input; StartMove resets it and DoExecute
                // stops once it passes IDLE.
                data.inEffective++;
            }
            // Using unscaled delta time makes movement ignore timeScale, so slow motion does not slow
            // walking.
            if (Move(Time.unscaledDeltaTime))
            {
                // Reaching the segment end in joystick mode ends the move on the next DoExecute.
                if (moveState == MoveState.ROCK)
                {
                    data.inEffective = int.MaxValue;
                }
                data.positions = null;
                // Arrival on a path move only leads on once server replies have caught up;
                // otherwise a later frame picks it up through the branch above.
                if (findSer <= serverSyncSer)
                {
                    //继续路径移动
                    if (MoveAlongPath())
                    {
                        return ActionStatus.Running;
                    }
                    if (!data.cutted)
                    {
                        if (moveState == MoveState.ROCK || moveState == MoveState.AUTO_MOVE)
                        {
                            SendStopToServer();
                        }
                        return ActionStatus.Finish;
                    }
                    if (data.jumps != null && data.jumps.Count > 0)
                    {
                        FindPath(data.jumps[0].position, 0);
                    }
                    else
                    {
                        FindPath(data.position, data.spacing);
                    }
                }
                PlayClip(false);
            }
            return ActionStatus.Running;
        }
        /// <summary>
        /// Skips path points within 0.05 of the body and aims forward3d at the first one farther
        /// away; joystick moves face the stick direction instead of the point. Returns false when
        /// every remaining point is already reached, leaving pathIndex at the end.
        /// </summary>
        protected bool Next()
        {
            Vector2 direction;
            var position = unit.Body.Position2D;
            while (pathIndex < data.positions.Length)
            {
                direction = data.positions[pathIndex] - position;
                if (direction.magnitude > 0.05f)
                {
                    if (moveState == MoveState.ROCK)
                    {
                        forward3d = new Vector3(moveDirection.x, 0f, moveDirection.y).normalized;
                    }
                    else
                    {
                        forward3d = new Vector3(direction.x, 0f, direction.y).normalized;
                    }
                    return true;
                }
                pathIndex++;
            }
            return false;
        }
        /// <summary>
        /// Feeds the animator a smoothed, signed turn value: the angle between the previous and
        /// current facing, signed by the vertical part of their cross product so left and right
        /// turns differ, then damped and divided by 1.5.
        /// </summary>
        private void UpdateAngle(Vector3 forward)
        {
            angle = Vector3.Angle(lastForward, forward);
            var normal = Vector3.Cross(lastForward, forward);
            // The result of Vector3.Angle is already in degrees.
            angle *= Mathf.Sign(Vector3.Dot(normal, Vector3.up));
            // With angleSpeed 10 at 60 fps, the smoothing time is about 0.17 s.
            var value = Mathf.SmoothDamp(lastAngle, angle, ref dampVelocity, angleSpeed * Time.deltaTime);
            value /= 1.5f;
            unit.Animator.SetFloat("Angle", value);
            lastForward = forward;
            lastAngle = value;
        }
        /// <summary>
        /// Advances the body toward data.positions[pathIndex] by speed times time and returns true
        /// when the whole point list is done. Reaching a point spends the leftover time on the next
        /// one by recursion: at speed 6 and 0.1 s the step is 0.6, so a point 0.4 away is reached
        /// and about 0.033 s (0.2 units) carries on.
        /// </summary>
        protected bool Move(float time)
        {
            if (pathIndex >= data.positions.Length)
            {
                return true;
            }
            var endPoint = data.positions[pathIndex];
            var curPoint = unit.Body.Position2D;
            var offset = (endPoint - curPoint).normalized * data.speed * time;
            float distance = (endPoint - curPoint).magnitude;
            // Zero distance or a zero step also counts as arrival, so the body snaps to the point
            // instead of stalling.
            if (distance < offset.magnitude || distance <= 0 || offset.magnitude <= 0)
            {
                unit.Body.SetPostion(endPoint);
                unit.Body.SetForward(forward3d);
                if (Next())
                {
                    return Move(time - distance / data.speed);
                }
                // Only after the last point: the focused unit refreshes the view and scene
                // triggers, and the move-stop event fires whichever unit this is.
                if (unit.Focused)
                {
                    scene.ValidateView(true, MoveState.NONE, Vector3.zero);
                    scene.Trigger(!data.cutted, moveState);
                    DropItemPickEffectUtil.Validate(true);
                }
                events.TriggerEvent(Events.Self_MoveStop);
                return true;
            }
            curPoint += offset;
            unit.Body.SetPostion(curPoint);
            // distance is reused as the dot of target and current facing; a negative value means
            // they point more than 90 degrees apart.
            distance = Vector3.Dot(forward3d, unit.Body.Forward3D);
            if (directlyChangeForward && distance < 0)
            {
                unit.Body.SetForward(forward3d);
                lastAngle = angle = 0f;
                lastForward = forward3d;
            }
            else
            {
                // Facing is eased per component over 0.05 s and left alone once the dot reaches
                // 0.999.
                if (distance < 0.999f)
                {
                    var forward = unit.Body.Forward3D;
                    unit.Body.SetForward(
                        new Vector3(
                            Mathf.SmoothDamp(forward.x, forward3d.x, ref velocity.x, 0.05f),
                            Mathf.SmoothDamp(forward.y, forward3d.y, ref velocity.y, 0.05f),
                            Mathf.SmoothDamp(forward.z, forward3d.z, ref velocity.z, 0.05f))
                    );
                }
            }
            directlyChangeForward = false;
            UpdateAngle(unit.Body.Forward3D);
            if (unit.Focused)
            {
                scene.ValidateView(false, moveState);
                // The first step of a pathfound move turns AUTO into AUTO_MOVE, which DoMove later
                // uses to send a stop on arrival.
                if (moveState == MoveState.AUTO)
                {
                    moveState = MoveState.AUTO_MOVE;
                }
                scene.Trigger(false, moveState);
                DropItemPickEffectUtil.Validate(false);
                Singleton<DropItemPicker>.Ins.PickUp();
            }
            return false;
        }
        /// <summary>
        /// Ends the current data as interrupted. Jumps are cleared before the callback so that
        /// InvokeEndedCallback fires it and DoExit starts no jump; the pooled data is then released
        /// and dropped.
        /// </summary>
        protected void Interrupt()
        {
            if (data != null)
            {
                data.interrupt = true;
                data.jumps = null;
                InvokeEndedCallback();
                data.Release();
                data = null;
            }
        }
        /// <summary>
        /// The callback is held back while jumps remain because DoExit hands it to the JumpData
        /// instead.
        /// </summary>
        protected void InvokeEndedCallback()
        {
            if (data != null && (data.endedCallback != null) && (data.jumps == null))
            {
                data.endedCallback(data.interrupt, data.endedCallbackParam);
            }
        }
        /// <summary>
        /// Tests the straight line to target against walls. When it is blocked, the server is told
        /// to stop only if a request was made, and the move-stop event fires only if a reply was
        /// received.
        /// </summary>
        protected bool CheckAvailable(Vector2 target)
        {
            if (!Singleton<WallLogicer>.Ins.CheckAvailable(unit.Body.Position2D, target, true))
            {
                if (findSer >= 1)
                {
                    SendStopToServer();
                }
                if (serverSyncSer > 0)
                {
                    events.TriggerEvent(Events.Self_MoveStop);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Does nothing while casting. The run clip (walk under TransferSoldier) plays at baseSpeed
        /// over the clip's own speed, so a baseSpeed of 6 with a clip speed of 4 plays at 1.5;
        /// otherwise idle or stand plays.
        /// </summary>
        protected void PlayClip(bool run)
        {
            if (!unit.State.HasEffective(EffectState.Cast))
            {
                if (run)
                {
                    unit.Animator.Play(unit.State.HasEffective(EffectState.TransferSoldier) ? "walk" : "run",
                        false, data.baseSpeed / 
                               (unit.State.HasEffective(EffectState.TransferSoldier)
                                   ? unit.Data.walkClipSpeed
                                   : unit.Data.runClipSpeed));
                }
                else
                {
                    unit.Animator.Play(unit.State.HasEffective(EffectState.TransferSoldier)
                        ? "stand"
                        : "idle");
                }
            }
        }
        /// <summary>
        /// Creates the effect once on the scene UI canvas, at the horizontal centre and 23% up the
        /// screen, converted through the UI camera. It also forces the camera to stay behind until
        /// ReleaseXunluEffect undoes both.
        /// </summary>
        protected void PlayXunLuEffect()
        {
            if (xunluEffect == null)
            {
                var rectTransform = Container.GetCanvas(UIRootType.SceneUI) as RectTransform;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, new Vector3(Screen.width * 0.5f, Screen.height * 0.23f), Singleton<UIController>.Ins.UiCamera, out var position);
                xunluEffect = Singleton<EffectModule>.Ins.Take();
                xunluEffect.Parent = rectTransform;
                xunluEffect.SetLayer(9);
                xunluEffect.Position = position;
                xunluEffect.Reuse = EffectReuse.Jump;
                xunluEffect.Play(2000139);
                cameraManager.CompulsoryStayBehind(true);
            }
        }
        protected void ReleaseXunluEffect()
        {
            if (xunluEffect != null)
            {
                xunluEffect.Release();
                xunluEffect = null;
                cameraManager.CompulsoryStayBehind(false);
            }
        }
        /// <summary>
        /// Sync data goes straight to Sync. A new move snaps its first facing only when
        /// ChangeForward was not already active and more than 0.1 s have passed since the last
        /// exit. A repeat request for the same nonzero target, map and callback while running is
        /// released, so the current route is kept.
        /// </summary>
        protected override void DoEnter(IBehaviorData value)
        {
            if (value.Type == Behavior.SYNC)
            {
                Sync(value as MoveSyncData);
                return;
            }
            directlyChangeForward = !unit.State.HasEffective(EffectState.ChangeForward) && (Time.time - exitTime > 0.1f);
            unit.State.Effective(EffectState.ChangeForward);
            if (unit.Focused)
            {
                HeadInfo.Validating = true;
            }
            var tempData = value as MoveData;
            if (Status == ActionStatus.Running && data != null &&
                tempData.position != Vector2.zero && data.position == tempData.position &&
                data.mapId == tempData.mapId && data.endedCallback == tempData.endedCallback)
            {
                tempData.Release();
            }
            else
            {
                StartMove(tempData);
            }
        }
        /// <summary>
        /// Ends the action when no data is left or when joystick input has gone quiet for more than
        /// IDLE frames; in both cases the move-stop event fires only if the server had replied at
        /// least once.
        /// </summary>
        protected override ActionStatus DoExecute()
        {
            if (data == null)
            {
                if (serverSyncSer > 0)
                {
                    events.TriggerEvent(Events.Self_MoveStop);
                }
                return ActionStatus.Finish;
            }
            if (data.inEffective > IDLE)
            {
                SendStopToServer();
                if (unit.Focused)
                {
                    scene.ValidateView(true, MoveState.NONE);
                }
                if (serverSyncSer > 0)
                {
                    events.TriggerEvent(Events.Self_MoveStop);
                }
                return ActionStatus.Finish;
            }
            return DoMove();
        }
        /// <summary>
        /// Resets the request counters and turn state, then fires the ended callback unless jumps
        /// remain. If jumps remain, it starts a JumpData for the first one, carrying the target,
        /// spacing, map and callback, plus the rest of the list only when it is non-empty. The data
        /// is released only after the jump has taken what it needs.
        /// </summary>
        protected override void DoExit()
        {
            exitTime = Time.time;
            findSer = serverSyncSer = 0;
            moveDirection = Vector2.zero;
            offsetDir = 0;
            InvokeEndedCallback();
            //下一条move
            if (data != null && data.jumps != null && data.jumps.Count > 0)
            {
                var tData = Singleton<BehaviorFactory>.Ins.TakeData<JumpData>();
                tData.data = data.jumps[0];
                data.jumps.RemoveAt(0); //并非是引用需要移除
                tData.mapId = data.mapId;
                tData.spacing = data.spacing;
                tData.position = data.position;
                if (data.jumps.Count > 0)
                {
                    tData.jumps = data.jumps;
                }
                tData.moveEndedCallback = data.endedCallback;
                tData.moveEndedCallbackParam = data.endedCallbackParam;

                unit.Behavior.Execute(tData);
            }
            // ChangeForward set in DoEnter is cleared here so the next entry can snap its facing
            // again.
            unit.State.Ineffective(EffectState.ChangeForward);
            if (unit.Focused)
            {
                HeadInfo.Validating = false;
            }
            if (data != null)
            {
                data.Release();
                data = null;
            }
            ReleaseXunluEffect();
            moveState = MoveState.NONE;
            GlobalModule.SelfData.movePosition = Vector2.zero;
            positionSent = Point.zero;
        }
        /// <summary>
        /// When another behavior takes over a running move, the server is told to stop and the data
        /// is marked interrupted with its jumps cleared, so DoExit reports an interrupted callback
        /// and chains no jump.
        /// </summary>
        protected override void DoTransition()
        {
            if (State == BehaviorState.Running)
            {
                SendStopToServer();
                if (data != null)
                {
                    data.jumps = null;
                    data.interrupt = true;
                    events.TriggerEvent(Events.Self_MoveStop);
                }
                if (unit.Focused)
                {
                    scene.ValidateView(true, MoveState.NONE);
                    scene.Trigger(true, moveState);
                }
            }
            base.DoTransition();
        }
        /// <summary>
        /// Move and sync data always answer true and re-enter DoEnter. Other data answers true only
        /// while running and when its State is 0; with no data the answer is whether the action is
        /// still running.
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                if (data.Type == Behavior.MOVE_RUN || data.Type == Behavior.SYNC)
                {
                    againDoEnter = true;
                    return true;
                }
                if (Status != ActionStatus.Running)
                {
                    return false;
                }
                return data.State == 0;
            }
            return Status == ActionStatus.Running;
        }
        /// <summary>
        /// Counts a new request before calling MoveUtil.FindPath with an object array of start,
        /// target and spacing; the returned result is handled at once by OnFindPathResult.
        /// </summary>
        protected void FindPath(Vector2 position, float spacing)
        {
            findSer++;
            OnFindPathResult(MoveUtil.FindPath(new object[] { unit.Body.Position2D, position, spacing }));
        }

        /// <summary>
        /// The result array holds the path points, the cut flag, an optional jump list and a
        /// number; a cut route, or that number above 30, asks for the mount when one exists but is
        /// not set up. If the path has a point to walk to, the target is announced and the last
        /// path point is sent to the server. Otherwise, and in joystick mode, the request count is
        /// taken back since nothing was sent.
        /// </summary>
        protected void OnFindPathResult(object paths)
        {
            if (data == null)
            {
                return;
            }
            if (moveState == MoveState.ROCK)
            {
                findSer--;
                return;
            }
            if (paths != null)
            {
                var pathResult = paths as object[];
                var navPaths = pathResult[0] as Vector2[];
                data.cutted = (bool)pathResult[1];
                if (pathResult[2] != null)
                {
                    data.jumps = pathResult[2] as List<JumpDB>;
                }
                data.positions = navPaths;
                if (data.cutted || System.Convert.ToInt32(pathResult[3]) > 30)
                {
                    if (unit.Mount != null && !unit.Mount.Inited)
                    {
                        events.TriggerEvent(Events.Pet_MountOn);
                    }
                }
                pathIndex = 0;
                if (Next())
                {
                    GlobalModule.SelfData.movePosition = data.position;
                    events.TriggerEvent(Events.Self_MoveStart, null, data.position);
                    SendMoveToServer(navPaths[navPaths.Length - 1]);
                    PlayClip(true);
                }
                else
                {
                    findSer--;
                }
            }
            else
            {
                // No path ends the move; the stop is sent only when requests other than this one
                // were made.
                Interrupt();
                if (findSer > 1)
                {
                    SendStopToServer();
                }
            }
        }
        /// <summary>
        /// Sends only when the target falls in a different whole cell from the last one sent. With
        /// world start (100, 50), the points (103.7, 52.2) and (103.1, 52.9) both give (3, 2), so
        /// the second is skipped and its request count is taken back.
        /// </summary>
        protected void SendMoveToServer(Vector2 position)
        {
            var start = MapTools.WorldStartPosition;
            tempX = (int)(position.x - start.x);
            tempY = (int)(position.y - start.y);
            if (tempX != positionSent.x || tempY != positionSent.y)
            {
                // When more than one reply is outstanding and the previous send was under 0.1 s
                // ago, all but the newest reply are treated as received: findSer 5 with
                // serverSyncSer 2 sets serverSyncSer to 4.
                if ((findSer - serverSyncSer > 1) && (Time.time - sendServerTime < 0.1f))
                {
                    serverSyncSer = findSer - 1;
                }
                sendServerTime = Time.time;
                positionSent.x = tempX;
                positionSent.y = tempY;
                var coord = MapTools.PositionToCoord(position);
                requster.SelfMove(coord.x, coord.y);
            }
            else
            {
                findSer--;
            }
        }
        /// <summary>
        /// Clears both counters so a new sequence starts; the stop request itself goes out only for
        /// the player's own unit when it can move.
        /// </summary>
        protected void SendStopToServer()
        {
            findSer = serverSyncSer = 0;
            if (unit.IsSelf && !unit.State.IsUnmovable)
            {
                requster.StopSelfMove();
            }
        }
        /// <summary>
        /// Drops waypoints within 0.1 of the body, then turns the next one into a one-point
        /// segment: it records it as the move target, sends it as a new request and plays the run
        /// clip. Returns false when no waypoint is left.
        /// </summary>
        protected bool MoveAlongPath()
        {
            if (data.path == null || data.path.Count == 0)
            {
                return false;
            }
            var curPoint = unit.Body.Position2D;
            while (data.path.Count > 0)
            {
                if (Vector2.Distance(curPoint, data.path[0]) > 0.1f)
                {
                    break;
                }
                data.path.RemoveAt(0);
            }
            if (data.path.Count > 0)
            {
                GlobalModule.SelfData.movePosition = data.path[0];
                pathIndex = 0;
                data.positions = new[] { data.path[0] };
                data.path.RemoveAt(0);
                findSer++;
                SendMoveToServer(data.positions[0]);
                PlayClip(true);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
