/*
 * Drives a third-person camera from the LateUpdate event. It owns the shared CameraData and helper
 * processors for lock-on, rotating ahead or behind the unit, tweening to the focus, distance
 * changes and collision. Screen drags, mouse wheel and game calls such as UpdateFocus, LockUnit
 * and ChangeMode edit Data and set Data.Validating. OnLateUpdate then lets the active processor
 * adjust LookDir, lookPos and lookDist, and Validate places the camera transform and fires
 * Camera_Update. Lock-on bypasses the other processors. moveState lasts one frame: it is reset to
 * NONE at the end of each late update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    public class MainCamera
    {
        public const float MAX_CAMERA_DIST = 30f;  //监视者视角的最大距离
        public const float MIN_CAMERA_DIST = 1.2f; //监视者视角的最小距离

        public const float DEFAULT_CAMERA_DIST_IN_3D = 3.3f;  //3D模式下默认视距
        public const float DEFAULT_CAMERA_DIST_IN_2D = 18f;  //2D模式下默认视距
        /// <summary>
        /// Wheel zoom to this distance or closer with a focus unit either clamps here or starts
        /// rotate-ahead (see OnMouseWheel).
        /// </summary>
        public const float DEFAULT_CAMERA_DIST_AT_FOCUS_UNIT = 2.8f;
        public const float LOCK_CAMERA_DIST_RATIO = 1.2f;   //这种模式机位视距系数
        public static readonly Vector3 FOCUSE_OFFSET = Vector3.up * 1f;  //摄像机焦点位置偏差

        /// <summary>
        /// Pitch in degrees measured from straight down, used by GetModeDirection: 78 puts the look
        /// direction 12 degrees below the horizon.
        /// </summary>
        public const float DEFAULT_CAMERA_ANGLE_IN_3D = 78;
        public const float DEFAULT_CAMERA_ANGLE_IN_2D = 75;

        /// <summary>
        /// The slow turn behind the unit runs when either flag is set. stayBehind is true only in
        /// Model3D and is set by InitFocus and ChangeMode; compulsoryBehind is set by StayBehind.
        /// </summary>
        private bool stayBehind = true;
        private bool compulsoryBehind = false;

        public UnitBase FocusUnit { get; private set; }
        public Vector3 FocusPosition { get; private set; }
        public CameraData Data { get; private set; }
        public CameraMode Mode { get; private set; }   //视角模式
        public Camera Camera { get; private set; } //挂载摄像机
        public Transform CameraTrans { get; private set; } //挂载摄像机位置
        /// <summary>
        /// Screen drag and ChangeDir stamp changeDirectTime, holding off automatic rotation for one
        /// second. Setting a Locker zeroes it, allowing auto-rotation at once.
        /// </summary>
        public bool CanAutoRot => Time.time - changeDirectTime > 1;

        private bool enabled;
        private MoveState moveState;

        private float changeDirectTime;

        private CameraLockUnit cameraLocker;
        private UnitBase locker;
        private bool forceLock;

        /// <summary>
        /// Callbacks run after every transform placement in Validate.
        /// </summary>
        private readonly List<Action> validates = new List<Action>();

        private Vector3 velocity;

        private CameraRotateToUnitAhead rotateToUnitAhead;
        private CameraRotateToUnitBehind rotateToUnitBehind;
        private CameraTweenToFocus tweenToFocus;
        private CameraMoveDistProcessor moveDistProcessor;
        private CameraPhysics physics;

        /// <summary>
        /// False while rotate-ahead is active, even when enabled.
        /// </summary>
        public bool Effective => enabled && !rotateToUnitAhead.State;
        /// <summary>
        /// Uses FocusPosition rather than the damped lookingPos, and the collision-limited distance
        /// from physics.
        /// </summary>
        public Vector3 CameraPosition => FocusPosition + FOCUSE_OFFSET - Data.LookDir * physics.ValidateDist(Data);
        public Vector3 CameraRotation => Quaternion.LookRotation(Data.LookDir).eulerAngles;

        public bool Enabled
        {
            get => enabled;
            set
            {
                // Enabling asks for a late update. Disabling stops the tween, both rotations and
                // the distance processor, but leaves any lock in place.
                if (value != enabled)
                {
                    enabled = value;
                    if (value)
                    {
                        Data.Validating = true;
                    }
                    else
                    {
                        tweenToFocus.Stop();
                        rotateToUnitAhead.Stop();
                        rotateToUnitBehind.Stop();
                        moveDistProcessor.Stop();
                
                    }
                }
            }
        }

        /// <summary>
        /// CameraTrans is the camera's parent transform, and the parent is what Validate moves and
        /// turns. Starts in Model3D at 3.3 distance.
        /// </summary>
        public MainCamera(UnityEngine.Camera camera)
        {
            Data = new CameraData(true) { targetDist = DEFAULT_CAMERA_DIST_IN_3D };
            FocusPosition = Vector3.zero;
            Mode = CameraMode.Model3D;
            Camera = camera;
            CameraTrans = camera.transform.parent;

            cameraLocker = new CameraLockUnit(this);
            rotateToUnitAhead = new CameraRotateToUnitAhead(this);
            rotateToUnitBehind = new CameraRotateToUnitBehind(this);
            tweenToFocus = new CameraTweenToFocus(this);
            moveDistProcessor = new CameraMoveDistProcessor(this);
            physics = new CameraPhysics(this);

            HotUpdate.Event.EventModule.Ins.WatchEvent(Event.CoreEventCode.Input_DragScreen, OnChangeDirect);
            HotUpdate.Event.EventModule.Ins.WatchEvent(Event.CoreEventCode.Input_MouseWheel, OnMouseWheel);
            HotUpdate.Event.EventModule.Ins.WatchEvent(Event.EventUnityType.LateUpdate, OnLateUpdate);
        }

        /// <summary>
        /// Writes the enabled field directly, so the processor Stop calls in the Enabled setter do
        /// not run here.
        /// </summary>
        public void Clear()
        {
            physics.Clear();
            enabled = false;
            Data.Validating = false;
            FocusUnit = null;

            compulsoryBehind = false;

            cameraLocker.UnLock();
            // Goes through the setter, which clears Locked on the previous locker.
            Locker = null;
            forceLock = false;
        }

        /// <summary>
        /// Ignored in ModelLiberal3D; ChangeMode to any mode other than Mode25D resets it.
        /// </summary>
        public void StayBehind(bool compulsory)
        {
            if (Mode != CameraMode.ModelLiberal3D)
            {
                compulsoryBehind = compulsory;
            }
        }

        /// <summary>
        /// Ignored while either rotation is running. Keeps the heading of forward and applies the
        /// mode's pitch.
        /// </summary>
        public void ChangeDir(Vector3 forward)
        {
            if (!rotateToUnitAhead.Rotating && !rotateToUnitBehind.State)
            {
                changeDirectTime = Time.time;
                Data.LookDir = GetModeDirection(forward);
                Data.Validating = true;
            }
        }

        /// <summary>
        /// Sets lookingPos equal to lookPos so there is no damping, and places the camera now by
        /// calling Validate directly instead of waiting for the late update.
        /// </summary>
        public void InitFocus(Vector3 focus, Vector3 forward)
        {
            FocusPosition = focus;

            Data.LookDir = GetModeDirection(forward);

            Data.lookingPos = Data.lookPos = FocusPosition + FOCUSE_OFFSET;
            Data.lookDist = Data.targetDist;

            stayBehind = Mode == CameraMode.Model3D;

            Validate(Data, false);
        }

        /// <summary>
        /// Like the overload above but keeps the current LookDir.
        /// </summary>
        public void InitFocus(Vector3 focus)
        {
            FocusPosition = focus;

            Data.lookingPos = Data.lookPos = FocusPosition + FOCUSE_OFFSET;
            Data.lookDist = Data.targetDist;

            stayBehind = Mode == CameraMode.Model3D;

            Validate(Data, false);
        }

        /// <summary>
        /// The camera is placed on the next late update, not here. A null unit throws at
        /// focusUnit.Body.
        /// </summary>
        public void SetFocusUnit(UnitBase focusUnit)
        {
            physics.ResetFocusUnitLayer();
            FocusUnit = focusUnit;

            FocusPosition = focusUnit.Body.Position3D;
            Data.lookingPos = Data.lookPos = FocusPosition + FOCUSE_OFFSET;
            Data.Validating = true;
            moveState = MoveState.NONE;
        }

        /// <summary>
        /// An unchanged position returns early, so its move state is not recorded. While disabled,
        /// the position is still stored, so enabling later starts from it.
        /// </summary>
        public void UpdateFocus(Vector3 position, MoveState move)
        {
            if (FocusPosition == position)
                return;
            
            FocusPosition = position;

            if (!enabled)
                return;

            Data.Validating = true;
            this.moveState = move;
        }

        /// <summary>
        /// With damp, only the look point's height is smoothed, using SmoothDamp with a 0.01 s
        /// smooth time and velocity.y as its carried state; x and z follow at once. If the height
        /// is still more than 0.001 away, another frame is requested.
        /// </summary>
        public void Validate(CameraData data, bool damp = false)
        {
            Vector3 look = data.lookPos;

            if (damp && Mathf.Abs(look.y - data.lookingPos.y)  > 0.001f)
            {
                look = new Vector3(look.x, Mathf.SmoothDamp(data.lookingPos.y, look.y, ref velocity.y, 0.01f), look.z);
                if (Mathf.Abs(data.lookingPos.y - look.y) > 0.001f)
                {
                    data.Validating = true;
                }
            }
            data.lookingPos = look;


            // The camera sits behind the look point along LookDir at the distance physics allows.
            CameraTrans.forward = data.LookDir;

            CameraTrans.position = look - data.LookDir * physics.ValidateDist(data); ;

            if (validates.Count > 0)
            {
                for (int i = 0; i < validates.Count; i++)
                    validates[i].Invoke();
            }

            Event.EventModule.Ins.TriggerEvent(Event.CoreEventCode.Camera_Update);
        }

        public void AddValidades(Action action)
        {
            if (!validates.Contains(action))
                validates.Add(action);
        }

        public void RemoveValidate(Action action)
        {
            validates.Remove(action);
        }

        /// <summary>
        /// Stops every processor first. Mode25D unlocks and uses distance 18. Other modes clear
        /// compulsoryBehind and use 3.3, and ModelLiberal3D also unlocks, so only Model3D keeps a
        /// lock. LookDir is re-pitched for the new mode while keeping its heading.
        /// </summary>
        public void ChangeMode(CameraMode value)
        {
            if (Mode == value)
                return;

            tweenToFocus.Stop();

            rotateToUnitAhead.Stop();
            rotateToUnitBehind.Stop();
            moveDistProcessor.Stop();

            if (value == CameraMode.Mode25D)
            {
                cameraLocker.UnLock();
                Data.targetDist = DEFAULT_CAMERA_DIST_IN_2D;
            }
            else
            {
                compulsoryBehind = false;
                if (value == CameraMode.ModelLiberal3D)
                {
                    cameraLocker.UnLock();
                }

                Data.targetDist = DEFAULT_CAMERA_DIST_IN_3D;
            }

            Data.lookDist = Data.targetDist;

            stayBehind = value == CameraMode.Model3D;

            Mode = value;
            Data.LookDir = GetModeDirection(Data.LookDir);
            Data.Validating = true;
        }

        /// <summary>
        /// Rotates forward about the horizontal axis at right angles to it, so its angle from
        /// straight down becomes angleX, or the mode default when angleX is left at MaxValue.
        /// Heading is kept. Example: a horizontal forward (90 from down) in 3D is rotated 90 - 78 =
        /// 12 degrees downward.
        /// </summary>
        public Vector3 GetModeDirection(Vector3 forward, float angleX = float.MaxValue)
        {
            var angle = Vector3.Angle(forward, Vector3.down);
            if (angleX != float.MaxValue)
                angle -= angleX;
            else if (Mode == CameraMode.Mode25D)
                angle -= DEFAULT_CAMERA_ANGLE_IN_2D;
            else
                angle -= DEFAULT_CAMERA_ANGLE_IN_3D;

            return (Quaternion.AngleAxis(angle, Vector3.Cross(Vector3.up, forward)) * forward).normalized;
        }

        public float GetModeAngleX(Vector3 forward, Vector3 direction)
        {
            var angle1 = Vector3.Angle(forward, Vector3.down);
            var angle2 = Vector2.SignedAngle(new Vector2(forward.y, forward.z), new Vector2(direction.y, direction.z));
            return angle1 - angle2;
        }

        public bool IsRotY => cameraLocker.IsRotY;

        /// <summary>
        /// Clears Locked on the old unit and sets it on the new one. Zeroing changeDirectTime makes
        /// CanAutoRot true at once.
        /// </summary>
        public UnitBase Locker
        {
            get => locker;
            private set
            {
                if (locker != value)
                {
                    if (locker != null)
                        locker.Locked = false;
                    
                    if (value != null)
                    {
                        value.Locked = true;
                        changeDirectTime = 0;
                       
                    }

                    locker = value;
                }
            }
        }

        /// <summary>
        /// Pushes the value to the locker and fires Scene_ForceLock only on a change. LockUnit and
        /// Clear write the field directly, so no event fires from them.
        /// </summary>
        public bool ForceLock
        {
            get => forceLock;
            set
            {
                if (forceLock != value)
                {
                    forceLock = value;
                    cameraLocker.ForceLock = value;
                    HotUpdate.Event.EventModule.Ins.TriggerEvent(Event.CoreEventCode.Scene_ForceLock);
                }
            }
        }

        /// <summary>
        /// True when the locked unit, seen from the focus, lies within 90 degrees of the camera's
        /// forward, that is in front of the camera.
        /// </summary>
        public bool IsSameWithCameraForward
        {
            get
            {
                if (locker != null)
                {
                    Vector3 vector3 = (locker.Body.Position3D - FocusPosition).normalized;
                    return Vector3.Angle(vector3, CameraTrans.forward) < 90;
                }

                return false;
            }
        }

        public void SetLockAngle(float angle)
        {
            cameraLocker.SetLockAngle(angle);
        }

        /// <summary>
        /// A null unit unlocks, then tweens back to the focus if enabled, or snaps if not. A unit
        /// is locked only when enabled in Model3D, yet Locker still records it in other cases.
        /// Processors are stopped only when a lock starts from unlocked, not when switching
        /// targets. With cancelForceLockAtChange, a different unit clears forceLock.
        /// </summary>
        public void LockUnit(UnitBase unit, bool cancelForceLockAtChange = true)
        {
            if (unit == null)
            {
                if (cameraLocker.Locking)
                {
                    cameraLocker.UnLock();
                    if (enabled)
                    {
                        tweenToFocus.Start(FocusPosition + FOCUSE_OFFSET);
                    }
                    else
                    {
                        Data.lookPos = FocusPosition + FOCUSE_OFFSET;
                        Data.lookDist = Mathf.Max(Data.targetDist, DEFAULT_CAMERA_DIST_IN_3D);
                    }
                }

                forceLock = false;
            }
            else if (enabled && Mode == CameraMode.Model3D)
            {
                if (!cameraLocker.Locking)
                {
                    tweenToFocus.Stop();
                    rotateToUnitAhead.Stop();
                    rotateToUnitBehind.Stop();
                    moveDistProcessor.Stop();
                }
                cameraLocker.Lock(unit);
                Data.Validating = true;
            }

            if (locker != unit && cancelForceLockAtChange)
            {
                forceLock = false;
            }
            Locker = unit;
        }

        /// <summary>
        /// Asks for a frame so the lock view follows a moved target.
        /// </summary>
        public void UpdateLockerPosition()
        {
            if (enabled && cameraLocker.Locking)
            {
                Data.Validating = true;
            }
        }

        /// <summary>
        /// param is a Vector2 drag in degrees: x turns about world up, y tilts. Ignored in Mode25D,
        /// while disabled, while either rotation runs, or when the locker owns yaw (IsRotY).
        /// </summary>
        private void OnChangeDirect(object param)
        {
            if (Mode == CameraMode.Mode25D)
                return;

            if (!enabled || rotateToUnitAhead.Rotating || rotateToUnitBehind.State)
                return;

            if (IsRotY)
                return;

            changeDirectTime = Time.time;

            var drag = (Vector2)param;
            Quaternion rotY = Quaternion.AngleAxis(drag.x, Vector3.up);

            Vector3 dir;
            // Unlocked: yaw and pitch, with pitch clamped to 45..90 degrees from straight down.
            // For example, an angle of 40 is rotated by -5, back to 45. Locked: yaw only.
            if (Mode != CameraMode.Mode25D && !cameraLocker.Locking)
            {
                dir = (Quaternion.AngleAxis(-drag.y, Vector3.Cross(Vector3.up, Data.LookDir)) * rotY * Data.LookDir).normalized;
                float angle = Vector3.Angle(dir, Vector3.down);
                if (angle < 45)
                    dir = (Quaternion.AngleAxis(angle - 45, Vector3.Cross(Vector3.up, dir)) * dir).normalized;
                else if (angle > 90)
                    dir = (Quaternion.AngleAxis((angle - 90), Vector3.Cross(Vector3.up, dir)) * dir).normalized;
            }
            else
            {
                dir = (rotY * Data.LookDir).normalized;
            }

            Data.LookDir = dir;
            Data.Validating = true;
        }

        /// <summary>
        /// param is added to lookDist and clamped to 1.2..24. Ignored in Mode25D, while disabled,
        /// and while a tween, rotation, zoom or locker validation is running.
        /// </summary>
        private void OnMouseWheel(object param)
        {
            if (Mode == CameraMode.Mode25D)
                return;

            if (!enabled || tweenToFocus.State || rotateToUnitAhead.Rotating || moveDistProcessor.Zooming || cameraLocker.Validating)
                return;

            float dist = Mathf.Clamp(Data.lookDist + (float)param, MIN_CAMERA_DIST, 24);
            if (dist != Data.lookDist)
            {
                Data.lookDist = dist;

                //抬头视角处理
                if (FocusUnit != null)
                {
                    // When collision has cut the distance and the new one is larger, lookDist is
                    // already changed but targetDist and Validating are left as they are.
                    if (physics.CuttedDist > 0 && dist > physics.CuttedDist)
                        return;

                    // At 2.8 or closer: a moving, locked or mounted unit clamps the distance to
                    // 2.8; otherwise rotate-ahead starts. Moving out past 2.8 stops it.
                    if (dist <= DEFAULT_CAMERA_DIST_AT_FOCUS_UNIT)
                    {
                        if (FocusUnit.State.IsMoving || cameraLocker.Locking || (FocusUnit.Mount != null && FocusUnit.Mount.Inited))
                        {
                            Data.lookDist = DEFAULT_CAMERA_DIST_AT_FOCUS_UNIT;
                        }
                        else
                            rotateToUnitAhead.Start();
                    }
                    else
                        rotateToUnitAhead.Stop();
                }

                // While locked, the lock view uses 1.2 times targetDist, so the stored target is
                // unscaled: lookDist 6 gives targetDist 5.
                if (cameraLocker.Locking)
                    Data.targetDist = Data.lookDist / LOCK_CAMERA_DIST_RATIO;
                else
                    Data.targetDist = Data.lookDist;
                Data.Validating = true;
            }
        }

        /// <summary>
        /// Locked: the locker validates only when requested but updates every frame. Unlocked: the
        /// distance processor checks first (not while tweening or in Mode25D). Then, if requested,
        /// either the tween runs or a rotation processor does. Rotate-ahead stops if the focus
        /// drifted more than 0.05 from the look point.
        /// </summary>
        private void OnLateUpdate()
        {
            if (!enabled)
                return;

            if (cameraLocker.Locking)
            {
                if (Data.Validating)
                {
                    Data.Validating = false;
                    cameraLocker.Validate(FocusPosition, moveState);
                }

                cameraLocker.Update();
            }
            else
            {
                if (!tweenToFocus.State && Mode != CameraMode.Mode25D)
                {
                    moveDistProcessor.Check(moveState);
                }

                if (Data.Validating)
                {
                    Data.Validating = false;

                    var look = FocusPosition + FOCUSE_OFFSET;
                    if (tweenToFocus.State)
                    {
                        tweenToFocus.Validate(look);
                        Validate(Data, true);
                    }
                    else
                    {
                        if (Mode != CameraMode.Mode25D)
                        {
                            if (rotateToUnitAhead.State)
                            {
                                if (Vector3.Distance(look, Data.lookPos) > 0.05f)
                                {
                                    rotateToUnitAhead.Stop();
                                }
                                else
                                {
                                    rotateToUnitAhead.Validate();
                                }
                            }
                            else
                            {
                                rotateToUnitBehind.Validate(moveState, stayBehind || compulsoryBehind);
                            }
                        }

                        moveDistProcessor.Validate();

                        // On this path the look point always returns to the focus plus offset
                        // before placement.
                        Data.lookPos = look;
                        Validate(Data, true);
                    }
                }
            }

            // The move state counts for one frame only; the next UpdateFocus must supply it again.
            moveState = MoveState.NONE;

            if (!rotateToUnitAhead.State)
            {
                // Overlap checks run every enabled frame, not only when validating, except while
                // rotate-ahead is active.
                physics.CheckOverlapObjects();
            }
        }
    }
}
