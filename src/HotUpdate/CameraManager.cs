/*
 * Singleton that owns the main camera wrapper, the assist camera and a cache of auxiliary camera
 * behaviours keyed by their Type. Initialize must run first. Each request such as BossKill or
 * FaceToUnit reuses or creates its cached behaviour, initializes it and hands it to
 * StartAuxiliaryCamera. That method settles conflicts with the running auxiliary camera, disables
 * the main camera and returns a serial id or -1. StopAuxiliaryCamera and Reset give control back
 * to the main camera and restore the default culling mask. Shake, slow-motion and far-then-near
 * effects are created lazily on first use and their calls are forwarded to them.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    public class CameraManager : Singleton<CameraManager>
    {
        private CameraShake shake;
        public CameraSlowMotion slowMotion;
        public CameraFarThenNear farThenNear;

        private Dictionary<int, CameraBase> cameras;

        /// <summary>
        /// Layer indices that the culling-mask helpers below treat as unit layers.
        /// </summary>
        private readonly int[] unitLayers = new int[] { 21, 22, 23, 24, 25, 26, 27, 28, };

        //如果UI在摄像机不更新的情况下有变化，就需要将这些层禁止渲染
        private readonly int[] uiLayers = new int[] { 5, 8, 9, 10, 11, 12, 30, 31, };

        /// <summary>
        /// Incremented on each successful auxiliary start; the value becomes that camera's SerId
        /// and is sent with the Camera_StopAuxiliary event.
        /// </summary>
        private int auxiliarySer;

        // MainCamera
        public Transform CameraTrans => MainCamera.CameraTrans;
        public Camera Camera => MainCamera.Camera;

        public NewMainCamera MainCamera { get; private set; }

        public AssistCamera AssistCamera { get; private set; }

        public bool CameraEnabled => Camera.enabled;
        public bool MainCameraEnabled => MainCamera.Enabled;

        /// <summary> 摄像机可操控（可能是主摄 可能是关注摄像机）操控视角镜头和释放技能（定身效果）</summary>
        public bool CameraCanControl => MainCamera.Enabled || (AuxiliaryCamera != null && !AuxiliaryCamera.LossControl);

        public bool CameraCanCastSkill => MainCamera.Enabled || (AuxiliaryCamera != null && AuxiliaryCamera.CanCastSkill);

        public bool MainCameraEffective => MainCamera.Effective;

        public Vector3 CameraTransPosition => MainCamera.CameraPosition;
        public Vector3 CameraTransRotation => MainCamera.CameraRotation;

        public Vector3 FocusPosition => MainCamera.FocusPosition;
        public Vector3 LookDir => MainCamera.Data.LookDir;

        public Action<bool> OnCameraEnabledChanged { get; set; }

        public bool SlowMotionRunning => slowMotion != null && slowMotion.Running;

        public CameraFarThenNearStage FarThenNearStage
        {
            get
            {
                if (farThenNear != null)
                {
                    return farThenNear.Stage;
                }

                return CameraFarThenNearStage.None;
            }
        }

        /// <summary>
        /// Builds MainCamera, applies the default culling mask, finds the assist camera under the
        /// main camera transform and creates the empty auxiliary cache; other members rely on all
        /// of these.
        /// </summary>
        public void Initialize(Camera camera)
        {
            MainCamera = new NewMainCamera(camera);
            ResetCameraCullingMask();

            AssistCamera = new AssistCamera(CameraTrans);

            cameras = new Dictionary<int, CameraBase>();
        }

        public void ChangeCameraEnabled(bool enabeled)
        {
            // The callback fires only when the main camera's enabled state actually changes, while
            // the assist camera flag is set on every call.
            if (CameraEnabled != enabeled)
            {
                Camera.enabled = enabeled;
                OnCameraEnabledChanged?.Invoke(CameraEnabled);
            }

            AssistCamera.Enabled = enabeled;
        }

        public void ChangeMode(CameraMode mode) { }

        public void ChangeDir(Vector3 forward) { }

        public Vector3 GetModeDirection(Vector3 dir)
        {
            return MainCamera.GetDirection(dir, float.MaxValue);
        }

        public void ChangeDir(float angle)
        {
            // The angle is a yaw in degrees around Y; e.g. 90 turns Vector3.forward into
            // Vector3.right.
            var forward = (Quaternion.Euler(0, angle, 0) * Vector3.forward).normalized;
            ChangeDir(forward);
        }

        public void InitFocus(Vector3 focus, Vector3 forward)
        {
            MainCamera.SetFocus(focus, forward);
        }

        public void InitFocus(Vector3 focus)
        {
            MainCamera.SetFocus(focus);
        }

        public void SetFocusUnit(UnitBase unit)
        {
            MainCamera.SetFocusUnit(unit);
        }

        public void UpdateFocus(Vector3 position, MoveState move)
        {
            MainCamera.UpdateFocus(position, move);
        }

        public void CompulsoryStayBehind(bool compulsory)
        {

        }

        public void AddValidades(Action action)
        {
            MainCamera.AddUpdateAction(action);
        }

        public void UpdateDefaultConfig(float[] configs)
        {
            MainCamera.UpdateDefaultConfig(configs);
        }

        /// <summary>
        /// 设置相机视距
        /// </summary>
        /// <param name="distance">视距从0-1 越大可见范围越远</param>
        public void SetCameraCullDistances(float distance)
        {
            MainCamera.SetCameraCullDistances(distance);
        }

        public void UpdatePosYOffsetConfig(float offsetY)
        {
            MainCamera.UpdatePosYOffsetConfig(offsetY);
            MainCamera.Data.Validating = true;
        }

        public void Start()
        {
            MainCamera.Enabled = true;
        }

        public void Stop()
        {
            // Shake and any auxiliary camera are stopped before the main camera is cleared;
            // stopping the auxiliary camera also restores the default culling mask.
            StopShake();
            StopAuxiliaryCamera();
            MainCamera.Clear();
        }

        #region Lock

        public float LockerMaxDist { get; set; } = 10f;
        public float ForceLockMaxDist { get; } = 20f;

        public UnitBase Locker => MainCamera.Locker;

        public bool IsLockCamera => false;

        public bool IsSameWithCameraForward => MainCamera.Enabled && MainCamera.IsSameWithCameraForward;

        public bool IsRotY => false;

        public bool ForceLock { get; set; }

        public void SetLockAngle(float angle) { }

        public void LockUnit(UnitBase unit, bool cancelForceLockAtChange = true)
        {
            // A unit whose data disables locking is ignored and the current lock stays; a null
            // unit is passed straight to MainCamera.LockUnit.
            if (unit != null)
            {
                if (!unit.Data.LockEnabled)
                {
                    return;
                }

                MainCamera.LockUnit(unit);
            }
            else
            {
                MainCamera.LockUnit(unit);
            }
        }

        public void UpdateLockerPosition()
        {
            MainCamera.UpdateLockerPosition();
        }

        #endregion

        #region Auxiliary

        public CameraBase AuxiliaryCamera { get; private set; }

        /// <summary>
        /// Auxiliary cameras such as CameraBossKill call this from their own update to end
        /// themselves; stopping clears AuxiliaryCamera before the main camera is re-enabled.
        /// </summary>
        public void Reset()
        {
            StopAuxiliaryCamera();
            MainCamera.Enabled = true;
        }

        public void ValidateCamera(CameraData data)
        {
            // External data can drive the view only while the main camera is disabled, as during
            // an auxiliary camera; otherwise an error is logged and nothing changes.
            if (MainCamera.Enabled)
            {
                LogUtil.LogError("要通过外部数据刷新摄像机，请先将MainCamera停止运行!");
                return;
            }

            MainCamera.UpdateCamera(data);
        }

        public void StartShake(float amplitude = 1, float frequency = 5, float duration = 2)
        {
            if (shake == null)
            {
                shake = new CameraShake(Camera);
            }

            // A running shake is stopped first, so the new amplitude, frequency and duration take
            // over.
            if (shake.Running)
            {
                shake.Stop();
            }

            shake.Start(amplitude, frequency, duration);
        }

        public void StopShake()
        {
            shake?.Stop();
        }

        /// <param name="isRestart">是否是重启慢动作 如果已经启动慢动作则增加持续时间</param>
        public void StartSlowMotion(float timeScale, float duration, bool isRestart = false)
        {
            if (slowMotion == null)
            {
                slowMotion = new CameraSlowMotion();
            }

            // Without isRestart, a running slow motion is stopped and started afresh with the new
            // scale and duration.
            if (isRestart)
            {
                slowMotion.Restart(timeScale, duration);
            }
            else
            {
                if (slowMotion.Running)
                {
                    slowMotion.Stop();
                }
                slowMotion.Start(timeScale, duration);
            }
        }

        public void StopSlowMotion()
        {
            slowMotion?.Stop();
        }

        public void StartFarThenNear(UnitBase unit, float distance, float distanceTime, float angle, float angleTime)
        {
            if (farThenNear == null)
            {
                farThenNear = new CameraFarThenNear();
            }

            // A request while one is running is ignored, keeping its original unit and settings.
            if (!farThenNear.Running)
            {
                farThenNear.Start(unit, MainCamera, distance, distanceTime, angle, angleTime);
            }
        }

        public void FarThenNearRefreshStage(CameraFarThenNearStage stage)
        {
            farThenNear?.RefreshStage(stage);
        }

        public void RefreshFarThenNearConfig(CameraFarThenNearStage stage, float distance, float distanceTime, float angle, float angleTime)
        {
            farThenNear?.RefreshConfig(stage, distance, distanceTime, angle, angleTime);
        }

        public void StopFarThenNear()
        {
            farThenNear?.Stop();
        }

        public int StartForceFollow(UnitBase unit)
        {
            // Force follow, like CameraSync, needs the main camera both rendering and in control;
            // otherwise -1.
            if(!CameraEnabled || !MainCamera.Enabled)
            {
                return -1;
            }

            CameraForceFollow forceFollow;
            // Cached instances are reused by key; the as cast yields null for any other type under
            // the key, and the call then returns -1.
            if (cameras.ContainsKey(17))
            {
                forceFollow = cameras[17] as CameraForceFollow;
            }
            else
            {
                forceFollow = new CameraForceFollow();
                cameras.Add(17, forceFollow);
            }

            if (forceFollow != null) 
            {
                forceFollow.Initialize(unit, MainCamera);
                return StartAuxiliaryCamera(forceFollow);
            }
            return -1;
        }

        public int CameraSync(Camera syncCamera, bool syncCullingMask)
        {
            if (!CameraEnabled || !MainCamera.Enabled)
            {
                return -1;
            }

            CameraSync cameraSync;
            if (cameras.ContainsKey(12))
            {
                cameraSync = cameras[12] as CameraSync;
            }
            else
            {
                cameraSync = new CameraSync();
                cameras.Add(12, cameraSync);
            }

            if (cameraSync != null)
            {
                cameraSync.Initialize(syncCamera, syncCullingMask);
                return StartAuxiliaryCamera(cameraSync);
            }

            return -1;
        }

        public int BossKill(UnitBase unit, UnitBase[] showUnits)
        {
            // Refused while any full-screen UI is open, or when the unit is released or its body
            // is not loaded.
            if (AuxiliaryNotEnable())
            {
                return -1;
            }

            if (unit.Released || !unit.Body.IsLoaded)
            {
                return -1;
            }

            CameraBossKill bossKill;
            if (cameras.ContainsKey(14))
            {
                bossKill = cameras[14] as CameraBossKill;
            }
            else
            {
                bossKill = new CameraBossKill();
                cameras.Add(14, bossKill);
            }

            if (bossKill != null)
            {
                bossKill.Initialize(unit, showUnits);
                return StartAuxiliaryCamera(bossKill);
            }
            return -1;
        }

        public int FaceToUnit(UnitBase unit)
        {
            // Defaults to no sideways offset and no animation clip.
            return FaceToUnit(unit, 0, string.Empty);
        }

        public int FaceToUnit(UnitBase unit, float offsetX, string clip)
        {
            // Unlike BossKill and SkillShow, this does not check AuxiliaryNotEnable, so it can
            // start while full-screen UI is open.
            if (unit == null || unit.Released)
            {
                return -1;
            }

            CameraFaceToUnit faceToUnit;
            if (cameras.ContainsKey(10))
            {
                faceToUnit = cameras[10] as CameraFaceToUnit;
            }
            else
            {
                faceToUnit = new CameraFaceToUnit();
                cameras.Add(10, faceToUnit);
            }

            faceToUnit.Initialize(unit, offsetX, clip);
            return StartAuxiliaryCamera(faceToUnit);
        }

        public int SkillShow(UnitBase unit, int spellId)
        {
            if (AuxiliaryNotEnable())
            {
                return -1;
            }

            if (unit == null || unit.Released)
            {
                return -1;
            }

            CameraSkillShow skillShow;
            if (cameras.ContainsKey(15))
            {
                skillShow = cameras[15] as CameraSkillShow;
            }
            else
            {
                skillShow = new CameraSkillShow();
                cameras.Add(15, skillShow);
            }

            // The running auxiliary camera is passed in before StartAuxiliaryCamera may stop it.
            skillShow.Initialize(unit, spellId, AuxiliaryCamera);
            return StartAuxiliaryCamera(skillShow);
        }

        public int GodPortectCall(UnitBase unit)
        {
            if(unit == null || unit.Released)
            {
                return -1;
            }

            CameraGodProtectCall protectCall;
            if(cameras.ContainsKey(16))
            {
                protectCall = cameras[16] as CameraGodProtectCall;
            }
            else
            {
                protectCall = new CameraGodProtectCall();
                cameras.Add(16, protectCall);
            }

            protectCall.Initialize(unit, AuxiliaryCamera);
            return StartAuxiliaryCamera(protectCall);
        }

        public int StartAuxiliaryCamera(CameraBase camera)
        {
            if (AuxiliaryCamera != null)
            {
                //遇到辅助摄像机排斥类型： a.已运行的排斥新运行的，新运行的执行RunningCameraExcludeHandle；b.新运行的排斥已运行的，已运行的会执行WillRunCameraExcludeHandle
                if (AuxiliaryCamera.ExcludeTypes != null && AuxiliaryCamera.ExcludeTypes.Contains(camera.Type))
                {
                    // When the running camera lists the new type as excluded, the running camera
                    // gets RunningCameraExcludeHandle and the new one gets
                    // WillRunCameraExcludeHandle. The request then fails with -1 and the running
                    // camera keeps going.
                    AuxiliaryCamera.RunningCameraExcludeHandle(camera);
                    camera.WillRunCameraExcludeHandle(AuxiliaryCamera);
                    return -1;
                }

                // A different type always replaces the running camera. The same type replaces it
                // only if SameTypeInterrupt is set; otherwise Start is called on the still-running
                // cached instance and its own Start decides the result.
                if (AuxiliaryCamera.Type != camera.Type)
                {
                    StopAuxiliaryCamera();
                }
                else if (AuxiliaryCamera.Type == camera.Type && AuxiliaryCamera.SameTypeInterrupt)
                {
                    StopAuxiliaryCamera();
                }
            }

            // Disabled before Start so the new camera can call ValidateCamera, which refuses while
            // MainCamera is enabled.
            MainCamera.Enabled = false;

            if (camera.Start())
            {
                AuxiliaryCamera = camera;
                // Ids count up from 1, so -1 always means failure; e.g. the third successful start
                // returns 3.
                return camera.SerId = ++auxiliarySer;
            }

            // If Start failed but the camera is still running, as with a same-type camera left in
            // place, the main camera stays off.
            if (!camera.Running)
            {
                MainCamera.Enabled = true;
            }

            return -1;
        }

        public void StopAuxiliaryCamera()
        {
            //停止主摄以外的摄像机逻辑
            if (AuxiliaryCamera != null)
            {
                AuxiliaryCamera.Stop();
                AuxiliaryCamera = null;
                // Undoes any layer-specific mask the auxiliary camera set.
                ResetCameraCullingMask();
                // The event carries auxiliarySer, which equals the stopped camera's SerId because
                // only a successful start sets both.
                EventModule.Ins.TriggerEvent(CoreEventCode.Camera_StopAuxiliary, null, auxiliarySer);
            }
        }

        public bool RunningAuxiliaryCamera(int type)
        {
            if (AuxiliaryCamera != null)
            {
                if (AuxiliaryCamera.Running && AuxiliaryCamera.Type == type)
                {
                    return true;
                }
            }

            return false;
        }

        public bool AuxiliaryNotEnable()
        {
            if (UIController.Ins.FullScreenCount > 0)
            {
                //当前存在全屏UI
                return true;
            }

            return false;
        }

        #endregion

        #region Layer

        public void ResetCameraCullingMask()
        {
            // ORs the UI layer bits and inverts them, so every layer except those eight renders;
            // e.g. layer 5 contributes bit value 32 (1 << 5).
            var mask = 0;
            for (var i = 0; i < uiLayers.Length; i++)
            {
                mask |= 1 << uiLayers[i];
            }

            Camera.cullingMask = ~mask;
        }

        public void HideUnitLayer()
        {
            // Starting from 1 also hides layer 0, along with every UI and unit layer.
            var mask = 1;
            for (var i = 0; i < uiLayers.Length; i++)
            {
                mask |= 1 << uiLayers[i];
            }
            for (var i = 0; i < unitLayers.Length; i++)
            {
                mask |= 1 << unitLayers[i];
            }

            Camera.cullingMask = ~mask;
        }

        /// <summary>
        /// 在其他层都正常显示（排除角色层）情况下，额外显示角色层
        /// </summary>
        public void MoreShowUnitLayer(int show, bool hideSkillAni = true)
        {
            // Unlike the other helpers, this mask is not inverted. Only the layers in show render,
            // plus layer 0 when hideSkillAni is false; e.g. show 1 << 28 with false renders layers
            // 0 and 28.
            var mask = 0;
            if (!hideSkillAni)
            {
                mask = 1;
            }
            mask |= show;
            Camera.cullingMask = mask;
        }

        public void OnlyShowUnitLayer(int show, bool hideSkillAni = true)
        {
            // Hides UI layers, every unit layer except show, and layer 0 when hideSkillAni is
            // true. Here show is a layer index rather than a bitmask, and a value outside
            // unitLayers hides all unit layers.
            var mask = 0;
            if (hideSkillAni)
            {
                mask = 1;
            }
            for (var i = 0; i < uiLayers.Length; i++)
            {
                mask |= 1 << uiLayers[i];
            }

            for (var i = 0; i < unitLayers.Length; i++)
            {
                if (unitLayers[i] != show)
                {
                    mask |= 1 << unitLayers[i];
                }
            }

            Camera.cullingMask = ~mask;
        }

        public void ExcludeUnitLayer(int exclude, bool hideSkilAni = true)
        {
            // Hides UI layers and the single unit layer exclude when it appears in unitLayers; an
            // index outside the list hides no unit layer.
            var mask = 0;
            if (hideSkilAni)
            {
                mask = 1;
            }
            for (var i = 0; i < uiLayers.Length; i++)
            {
                mask |= 1 << uiLayers[i];
            }

            for (var i = 0; i < unitLayers.Length; i++)
            {
                if (unitLayers[i] == exclude)
                {
                    mask |= 1 << unitLayers[i];
                    break;
                }
            }

            Camera.cullingMask = ~mask;
        }

        public void ExcludeUnitLayers(int excludes, bool hideSkillAnim = true)
        {
            // Tests each unit layer index against excludes through BitUtil.GetIntStatus and hides
            // every one that passes, so several unit layers can be hidden at once.
            var mask = 0;
            if (hideSkillAnim)
            {
                mask = 1;
            }
            for (var i = 0; i < uiLayers.Length; i++)
            {
                mask |= 1 << uiLayers[i];
            }

            for (var i = 0; i < unitLayers.Length; i++)
            {
                if (BitUtil.GetIntStatus(excludes, unitLayers[i]))
                {
                    mask |= 1 << unitLayers[i];
                }
            }

            Camera.cullingMask = ~mask;
        }

        public void ResetUnitLayer(UnitBase unit)
        {
            if (unit == null || unit.Released)
            {
                return;
            }

            unit.Body.SetLayer(unit.DefaultLayer);
        }

        public Color ModifyBackgroundColor(Color color)
        {
            var oldColor = Camera.backgroundColor;
            Camera.backgroundColor = color;
            // Returns the previous colour so the caller can restore it later.
            return oldColor;
        }

        #endregion
    }

}
