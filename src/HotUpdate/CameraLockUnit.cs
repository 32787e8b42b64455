/*
 * Keeps the camera framing two units at once, the focused unit and a locked target, by adjusting
 * the camera data in small steps. Lock stores the target and arms a wider view distance, a yaw
 * correction and a pitch correction. Validate is fed the focus position and move state; it
 * rebuilds the look point between the two units and re-arms yaw. Update slides lookPos toward that
 * point, grows lookDist, turns LookDir by a few degrees and hands the data to MainCamera.Validate,
 * or asks MainCamera to drop the lock after idling, walking or too much separation. UnLock clears
 * the state and the target's particles.
 */
using UnityEngine;

namespace HotUpdate {

    public class CameraLockUnit {

        /// <summary>
        /// Raises the look point 1.5 units above the midpoint between the units; set once in the
        /// constructor.
        /// </summary>
        private readonly Vector3 OFFSETY;

        //双人互动视角相关
        //双人位置差绝对值
        private const float BINARY_POSITION_DIST = 4.0f;
        //默认视距
        private const float DEFAULT_CAMERA_DIST = 6.3f;

        /// <summary>
        /// Target pitch in degrees between LookDir and straight down; Update stops pitching once
        /// within 1 degree of it on either side.
        /// </summary>
        private const float ANGLE = 78;
        //摄像机数据
        private readonly CameraData data;
        //相机
        private readonly MainCamera mainCamera;
        private readonly Camera camera;
        //锁定角色
        private UnitBase locker;
        //本体位置
        private Vector3 focusPosition;
        //锁定角色位置
        private Vector3 lockPosition;
        //注视位置
        private Vector3 lookPosition;
        /// <summary>
        /// Distance lookPos moves toward lookPosition per Update while rotState is POSITION;
        /// ValidateLookPosition keeps it between 0.1 and 1.
        /// </summary>
        private float positionStep;

        /// <summary>
        /// POSITION means lookPos is still sliding toward the look point; Update switches to DIR on
        /// arrival, after which ValidateLookPosition writes lookPos directly.
        /// </summary>
        private RotState rotState;
        /// <summary>
        /// SELECTED is the framing after a new lock and may turn several degrees per call;
        /// POSITION_UPDATE is set by Validate and turns toward lockAngle one step per Validate.
        /// </summary>
        private RotType rotType;
        //X轴旋转状态
        private bool rotX;
        //Y轴旋转状态
        private bool rotY;
        //Y轴旋转角度
        private float rotAngle;
        /// <summary>
        /// Pending view distance that Update grows lookDist toward; 0 means none pending, and a
        /// positive value keeps Validating true.
        /// </summary>
        private float cameraDist;

        //最近操作时间
        private float operationTime;
        //行走时间
        private float walkTime;

        /// <summary>
        /// Last dot product of the camera's right axis with the direction to the target; its sign
        /// picks the yaw direction, and float.MinValue forces the next reading to be taken.
        /// </summary>
        private float dirValue;
        //左右镜头张角
        private float selectedAngle;
        /// <summary>
        /// angle and value are scratch fields that Update and Validate overwrite before each use.
        /// </summary>
        private float angle;
        private float value;

        /// <summary>
        /// Last move state given to Validate; ROCK lets yaw continue at a smaller separation.
        /// </summary>
        private MoveState movesState;

        //角色结点前缀
        private const string BODY = "BP_SPINE";
        //粒子ID
        private const int SID = 1000104;
        //粒子ID
        private const int XID = 1000105;
        //注视粒子
        private Effect effect;
        //锁定前缀粒子
        private Effect prefix;
        //成功锁定
        public bool Locking => locker != null;
        //验证中
        public bool Validating => rotY || rotX || this.cameraDist > 0;
        /// <summary>
        /// When set, Update unlocks only on separation beyond ForceLockMaxDist and ignores the idle
        /// and walking timers.
        /// </summary>
        public bool ForceLock { get; set; }
        /// <summary>
        /// True while Update is applying a nonzero yaw step.
        /// </summary>
        public bool IsRotY => rotAngle > 0;
        //与角色视角夹角
        private float lockAngle = 60f;

        public CameraLockUnit(MainCamera main) {
            this.mainCamera = main;
            this.camera = main.Camera;
            this.data = main.Data;
            this.OFFSETY = 1.5f * Vector3.up;
        }
        /// <summary>
        /// 锁定角色
        /// </summary>
        /// <param name="unit"></param>
        public void Lock(UnitBase unit) {
            // A null unit is ignored before the timers are touched.
            if (unit == null) {
                return;
            }
            // Any lock request, even for the current target, refreshes the idle timer and clears
            // the walking timer so both timeouts in Update start over.
            this.operationTime = UnityEngine.Time.time;
            this.walkTime = float.MaxValue;
            // Re-locking the same unit keeps its rotation state and particles.
            if (unit == locker) {
                return;
            }

            //二人转镜头特殊处理视距
            if (locker == null) {
                // Only a lock with no previous target arms pitch and widens the view: lookDist 10
                // gives max(6.3, 12) = 12, and lookDist 30 gives 36, capped to 30.
                this.rotX = true;
                this.cameraDist = Mathf.Min(Mathf.Max(DEFAULT_CAMERA_DIST, data.lookDist * 1.2f), 30);
            }

            locker = unit;

            rotAngle = 0;
            // The sentinel makes the first side reading win; yaw is armed and the position slide
            // restarted in SELECTED mode.
            dirValue = float.MinValue;
            rotY = true;
            rotState = RotState.POSITION;
            rotType = RotType.SELECTED;

            AddEffect();
        }

        //解锁角色
        public void UnLock() {
            // Clears the target's Locked flag before dropping it, then releases its particles.
            if (locker != null) {
                locker.Locked = false;
                locker = null;
                RemoveEffect();
            }
            // If the wider distance is still animating, lookDist jumps straight to it.
            if (cameraDist != 0) {
                this.data.lookDist = cameraDist;
                this.cameraDist = 0;
            }
            selectedAngle = 0;
            lockPosition = Vector3.zero;
            rotX = false;
            rotY = false;
            rotAngle = 0;
            this.movesState = MoveState.NONE;
            // Restores the default angle that POSITION_UPDATE turning aims for.
            lockAngle = 60f;
        }

        /// <summary>
        /// Sets the angle between look direction and direction to target that POSITION_UPDATE
        /// turning settles at.
        /// </summary>
        public void SetLockAngle(float angle) {
            if (this.lockAngle != angle) {
                this.lockAngle = angle;
            }
        }

        /// <summary>
        /// Expects a locked target, as it reads locker.Body directly; called with the focus unit's
        /// position and movement state.
        /// </summary>
        public void Validate(Vector3 position, MoveState state) {
            this.movesState = state;
            // NONE clears the walking timer; movement refreshes the idle timer and starts the
            // walking timer only on the first moving call, so 2 seconds of continuous walking lets
            // Update unlock.
            if (state == MoveState.NONE) {
                this.walkTime = float.MaxValue;
            } else {
                this.operationTime = UnityEngine.Time.time;
                if (walkTime == float.MaxValue) {
                    this.walkTime = operationTime;
                }
            }
            // Recomputes only when the x or z of either unit changed; height changes alone are
            // ignored.
            if (focusPosition.x != position.x || focusPosition.z != position.z || lockPosition.x != this.locker.Body.Position3D.x || lockPosition.z != this.locker.Body.Position3D.z) {
                // During the slide both positions are rebuilt from x and z through
                // MapTools.ToPosition3D; afterwards raw 3D positions are used.
                if (rotState == RotState.POSITION) {
                    this.focusPosition = MapTools.ToPosition3D(new Vector2(position.x, position.z));
                    this.lockPosition = MapTools.ToPosition3D(new Vector2(locker.Body.Position3D.x, locker.Body.Position3D.z));
                } else {
                    this.focusPosition = position;
                    this.lockPosition = locker.Body.Position3D;
                }
                this.ValidateLookPosition();
            }
            // Each call re-arms yaw in POSITION_UPDATE mode if it had stopped, so framing is
            // rechecked while the units move.
            if (!rotY) {
                this.rotY = true;
                this.rotType = RotType.POSITION_UPDATE;
            }
        }

        private void ValidateLookPosition() {
            // The look point is halfway to the target but at most 2 units from the focus: a target
            // 10 units away gives an offset of 2, one 3 units away gives 1.5.
            if (Vector3.Distance(lockPosition, focusPosition) > BINARY_POSITION_DIST) {
                lookPosition = (lockPosition - focusPosition).normalized * BINARY_POSITION_DIST * 0.5f;
            } else {
                lookPosition = (lockPosition - focusPosition) * 0.5f;
            }
            lookPosition = OFFSETY + focusPosition + lookPosition;
            // Step is a tenth of the gap, clamped: a gap of 5 gives 0.5 per call, 0.3 gives 0.1
            // and 20 gives 1.
            if (rotState == RotState.POSITION) {
                float dist = UnityEngine.Vector3.Distance(data.lookPos, lookPosition);
                positionStep = Mathf.Clamp(dist / 10, 0.1f, 1f);
            } else {
                // After the slide the look point is written directly with no easing.
                data.lookPos = lookPosition;
            }
        }

        public void Update() {
            if (ForceLock) {
                // Forced locks end only when the units are farther apart than ForceLockMaxDist;
                // the unlock goes through MainCamera and nothing is pushed this call.
                if (Vector3.Distance(this.lockPosition, this.focusPosition) > AOT.Singleton<CameraManager>.Ins.ForceLockMaxDist) {
                    //本体离开点击范围自动解锁镜头
                    this.mainCamera.LockUnit(null, true);
                    return;
                }
            } else if (UnityEngine.Time.time - this.operationTime > 3 || UnityEngine.Time.time - this.walkTime > 2 || Vector3.Distance(this.lockPosition, this.focusPosition) > AOT.Singleton<CameraManager>.Ins.LockerMaxDist * 1.2f) {
                //本体离开点击范围自动解锁镜头
                this.mainCamera.LockUnit(null, true);
                return;
            }

            // With no yaw, pitch or distance pending, yaw is zeroed and MainCamera.Validate is
            // skipped.
            if (!Validating) {
                this.rotAngle = 0;
                return;
            }
            // 视距旋转动画
            if (cameraDist > 0) {
                // Grows 0.5 per call and snaps once within 0.5: from 11 toward 12 it steps to
                // 11.5, then snaps to 12; a lookDist already larger is snapped down.
                if (data.lookDist + 0.5f < cameraDist) {
                    data.lookDist += 0.5f;
                } else {
                    data.lookDist = cameraDist;
                    cameraDist = 0;
                }
            }
            //位置
            if (rotState == RotState.POSITION) {
                // Snaps when within one step, then switches to DIR so later Validate calls write
                // lookPos directly.
                if (Vector3.Distance(data.lookPos, lookPosition) <= positionStep) {
                    data.lookPos = lookPosition;
                    rotState = RotState.DIR;
                } else {
                    data.lookPos += (lookPosition - data.lookPos).normalized * positionStep;
                }
            }

            // When MainCamera disallows automatic rotation, yaw is cancelled and LookDir is left
            // untouched, while rotX stays armed.
            if (!this.mainCamera.CanAutoRot) {
                rotAngle = 0;
                rotY = false;
            } else {
                //方向
                Quaternion quaternion = Quaternion.identity;
                if (rotY) {
                    // Squared horizontal distance between the units.
                    value = (focusPosition.x - lockPosition.x) * (focusPosition.x - lockPosition.x) + (focusPosition.z - lockPosition.z) * (focusPosition.z - lockPosition.z);
                    // Yaw stops within about 0.71 units, or within about 1.41 units unless the
                    // move state is ROCK.
                    if (value <= 0.5f || value <= 2.0f && movesState != MoveState.ROCK) {
                        rotAngle = 0;
                        rotY = false;
                    } else {
                        Vector3 selfToLocker = (lockPosition - focusPosition).normalized;
                        angle = Vector3.Angle(data.LookDir, selfToLocker);
                        // A target more than 100 degrees from the look direction switches to
                        // SELECTED framing.
                        if (angle > 100) {
                            rotType = RotType.SELECTED;
                        }
                        //左右镜头张角
                        if (angle <= 90 || (int)rotType != (int)RotType.SELECTED) {

                            if ((int)rotType == (int)RotType.SELECTED) {
                                // Turns 3 degrees per call above 60 degrees, then checks the
                                // viewport: 1 - lx - fx is 0 when both units sit symmetric about
                                // screen centre, e.g. lx 0.7 and fx 0.3; turning stops within 0.05
                                // of that with both on screen.
                                if (angle > 60) {
                                    rotAngle = 3;
                                } else {
                                    Vector3 lockerPos = camera.WorldToViewportPoint(lockPosition);
                                    Vector3 focusPos = camera.WorldToViewportPoint(focusPosition);
                                    if (Mathf.Abs(1 - lockerPos.x - focusPos.x) > 0.05f || focusPos.x < 0 || focusPos.x > 1 || lockerPos.x < 0 || lockerPos.x > 1) {
                                        rotAngle = 3;
                                    } else {
                                        rotAngle = 0;
                                        rotY = false;
                                        selectedAngle = 0;
                                    }
                                }
                            } else {
                                // Turns by the excess over lockAngle capped at 3: angle 62 with
                                // lockAngle 60 gives 2.
                                if (angle > lockAngle && angle - lockAngle > 0.5f) {
                                    rotAngle = Mathf.Min(3f, angle - lockAngle);
                                } else {
                                    Vector3 lockerPos = camera.WorldToViewportPoint(lockPosition);
                                    Vector3 focusPos = camera.WorldToViewportPoint(focusPosition);
                                    value = Mathf.Abs(1 - lockerPos.x - focusPos.x);
                                    // Hysteresis on screen symmetry: an ongoing turn keeps its
                                    // step until within 0.05, and a new 0.5 step starts only at
                                    // 0.08 or more.
                                    if (rotAngle > 0) {
                                        if (value <= 0.05f) {
                                            rotAngle = 0;
                                        }
                                    } else {
                                        if (value >= 0.08f) {
                                            rotAngle = 0.5f;
                                        }
                                    }
                                }
                                // POSITION_UPDATE applies one step per arming; the next Validate
                                // re-arms it.
                                rotY = false;
                            }
                        } else {
                            // A target behind gets a fixed step computed once from how far past 90
                            // it is: 150 degrees gives 6, 95 gives 0.5, clamped to 3.
                            if (selectedAngle == 0) {
                                selectedAngle = Mathf.Clamp(Mathf.Abs(angle - 90) / 10f, 3, 10);
                            }
                            rotAngle = selectedAngle;
                        }
                        if (rotAngle > 0) {
                            //判断左右
                            value = Vector3.Dot(mainCamera.CameraTrans.TransformDirection(Vector3.right), selfToLocker);
                            if (Mathf.Abs(value) > 0.2f || dirValue == float.MinValue) {
                                dirValue = value;
                            }
                            // Positive dirValue turns by +rotAngle about world up, negative by
                            // -rotAngle.
                            quaternion = Quaternion.AngleAxis(rotAngle * (dirValue > 0 ? 1 : -1), Vector3.up);
                        }
                    }
                } else {
                    rotAngle = 0;
                    rotY = false;
                }
                if (rotX) {
                    // Pitch moves 1 degree per call about the horizontal axis perpendicular to
                    // LookDir until within 1 degree of ANGLE.
                    angle = Vector3.Angle(data.LookDir, Vector3.down);
                    if (angle + 1 < ANGLE) {
                        rotX = true;
                        quaternion *= Quaternion.AngleAxis(-1, Vector3.Cross(Vector3.up, data.LookDir));
                    } else if (angle - 1 > ANGLE) {
                        rotX = true;
                        quaternion *= Quaternion.AngleAxis(1, Vector3.Cross(Vector3.up, data.LookDir));
                    } else {
                        rotX = false;
                    }
                }

                // With nothing armed the quaternion is identity and LookDir is only renormalised.
                data.LookDir = (quaternion * data.LookDir).normalized;
            }
            mainCamera.Validate(data, true);
        }

        /// <summary>
        /// Needs a target with a transform; the old main effect is moved under Container.HideLayer
        /// rather than released, and a pending prefix is released before a new SID prefix plays on
        /// the target's BODY node.
        /// </summary>
        private void AddEffect() {
            if (locker == null || locker.Body.Trans == null) {
                return;
            }
            if (effect != null) {
                effect.Parent = Container.HideLayer;
            }
            if (prefix != null) {
                // Detached before release so the old prefix can no longer call OnPrefixStop.
                prefix.OnStopped = null;
                prefix.Release();
                prefix = null;
            }
            prefix = AOT.Singleton<EffectModule>.Ins.Take();
            prefix.OnStopped = OnPrefixStop;
            prefix.Parent = locker.Body.Trans;
            prefix.Reuse = 1;
            prefix.Play(SID, BODY, false, true, false);
        }
        /// <summary>
        /// When the prefix ends, the XID effect is created once and reused: later locks reparent it
        /// to the new target's BODY binder.
        /// </summary>
        private void OnPrefixStop(Effect p) {
            prefix = null;
            if (locker != null) {
                if (effect == null) {
                    effect = AOT.Singleton<EffectModule>.Ins.Take();
                    effect.Parent = locker.Body.Trans;
                    effect.Reuse = 1;
                    effect.Play(XID, BODY, false, false, false);
                } else {
                    effect.Parent = this.locker.Body.Trans.GetTransformBinder(BODY);
                }
            }
        }
        /// <summary>
        /// Releases both particles; the prefix is detached first so OnPrefixStop cannot recreate
        /// the main effect.
        /// </summary>
        private void RemoveEffect() {
            if (prefix != null) {
                prefix.OnStopped = null;
                prefix.Release();
                prefix = null;
            }
            if (effect != null) {
                effect.Release();
                effect = null;
            }
        }
    }
}
