/*
 * Moves the camera around one unit in stages. The look distance eases out to a far value, the
 * pitch eases to a far angle, the move holds, and then distance and pitch ease back to the main
 * camera defaults. Start captures the current distance and angle and hooks OnLateUpdate. The owner
 * then drives the move with RefreshStage, using FarDistance to begin and NearDistance to leave
 * Wait, and reads Stage to see when Wait or Finish is reached. Each frame the four stage methods
 * run in order, then the look position is pinned to the unit. Stop snaps whatever the current
 * stage left half done to the defaults and unhooks.
 */
using UnityEngine;
using AOT;
namespace HotUpdate
{

    // 移动结束后镜头缓动到近景视角：远景距离 -> 远景角度 -> 近景距离 -> 近景角度
    public class CameraFarThenNear
    {
        // 远景距离
        private float distance = 23;
        // 远景距离过程时间
        private float distanceTime = 0.3f;
        // 远景角度
        private float angle = 75;
        // 远景角度过程时间
        private float angleTime = 0.3f;

        // 运镜单位
        private UnitBase unit;
        // 主镜头控制器
        private NewMainCamera mainCamera;

        // 运镜开始前参数
        private float startDistance;  // 开始时相机距离
        private float startAngle;     // 开始时相机角度

        // 当前阶段运行时间
        private float runningTime;

        // 是否正在运行
        public bool Running { get; set; }
        // 运行阶段
        public CameraFarThenNearStage Stage { get; set; }

        // 开始运镜
        public void Start(UnitBase unit, NewMainCamera mainCamera, float distance, float distanceTime, float angle, float angleTime)
        {
            // A second Start while running is ignored, so the first call's unit, targets and start
            // pose stay in force.
            if (Running)
            {
                return;
            }
            Running = true;

            // 设置参数
            this.unit = unit;
            this.mainCamera = mainCamera;

            this.distance = distance;
            this.distanceTime = distanceTime;
            this.angle = angle;
            this.angleTime = angleTime;

            // The eased stages start from these captured values, so the far move begins from
            // wherever the camera was at Start, not from the defaults.
            startDistance = mainCamera.Data.lookDist;
            startAngle = mainCamera.GetAngleX(Vector3.forward, mainCamera.Data.LookDir);

            // While the stage is None every per-frame stage method does nothing, and only the
            // focus follow runs until RefreshStage(FarDistance) is called.
            Stage = CameraFarThenNearStage.None;
            runningTime = 0;

            // Stop removes this same handler, and calling Start again after Stop adds it back.
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(HotUpdate.Event.EventUnityType.LateUpdate, OnLateUpdate);
        }

        // 刷新运镜阶段
        public void RefreshStage(CameraFarThenNearStage stage)
        {
            if (!Running)
            {
                return;
            }

            Stage = stage;

            // Entering FarDistance or NearDistance restarts the stage clock and sets targetDist to
            // that stage's end distance. Any other stage is only assigned and keeps the current
            // runningTime.
            if (Stage == CameraFarThenNearStage.FarDistance)
            {
                // 启动远景运镜定时
                runningTime = 0;
                mainCamera.Data.targetDist = distance;
            }
            else if (Stage == CameraFarThenNearStage.NearDistance)
            {
                // 启动近景运镜定时
                runningTime = 0;
                mainCamera.Data.targetDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
            }
        }

        // 刷新运镜配置
        public void RefreshConfig(CameraFarThenNearStage stage, float distance, float distanceTime, float angle, float angleTime)
        {
            if (!Running)
            {
                return;
            }

            // Unlike RefreshStage, this neither resets runningTime nor touches targetDist. A stage
            // in progress therefore continues from its elapsed time, using the new targets and
            // durations.
            Stage = stage;
            this.distance = distance;
            this.distanceTime = distanceTime;
            this.angle = angle;
            this.angleTime = angleTime;
        }

        // 结束运镜
        public void Stop()
        {
            if (!Running)
            {
                return;
            }
            Running = false;

            // Each case finishes the parts the interrupted stage had not reached. In FarDistance
            // only the distance is reset; from FarAngle on the direction is reset too. In
            // NearDistance, targetDist was already set by RefreshStage. None and Finish change
            // nothing.
            switch (Stage)
            {
                case CameraFarThenNearStage.FarDistance:
                    mainCamera.Data.targetDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
                    mainCamera.Data.lookDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
                    break;
                case CameraFarThenNearStage.FarAngle:
                case CameraFarThenNearStage.Wait:
                    mainCamera.Data.targetDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
                    mainCamera.Data.lookDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
                    mainCamera.Data.LookDir = mainCamera.GetDirection(Vector3.forward, float.MaxValue);
                    break;
                case CameraFarThenNearStage.NearDistance:
                    mainCamera.Data.lookDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
                    mainCamera.Data.LookDir = mainCamera.GetDirection(Vector3.forward, float.MaxValue);
                    break;
                case CameraFarThenNearStage.NearAngle:
                    mainCamera.Data.LookDir = mainCamera.GetDirection(Vector3.forward, float.MaxValue);
                    break;
            }

            Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(HotUpdate.Event.EventUnityType.LateUpdate, OnLateUpdate);
        }

        // 远景距离
        private void FarDistance()
        { 
            if (Stage == CameraFarThenNearStage.FarDistance)
            {
                // Unscaled delta keeps the duration in real seconds whatever Time.timeScale is.
                runningTime += Time.unscaledDeltaTime;
                if (runningTime >= distanceTime)
                {
                    // On its last frame this stage hands over without writing lookDist. The
                    // runningTime reset lets FarAngle time its own duration. FarAngle is called
                    // next in the same OnLateUpdate, so it already advances by this frame's delta.
                    Stage = CameraFarThenNearStage.FarAngle;
                    runningTime = 0;
                    return;
                }

                // Example: startDistance 15, distance 23, distanceTime 0.3 and runningTime 0.15
                // give Lerp(15, 23, 0.5) = 19.
                mainCamera.Data.lookDist = Mathf.Lerp(startDistance, distance, Mathf.Clamp01(runningTime / distanceTime));
            }
        }

        // 远景角度
        private void FarAngle()
        {
            if (Stage == CameraFarThenNearStage.FarAngle)
            {
                runningTime += Time.unscaledDeltaTime;
                if (runningTime >= angleTime)
                {
                    // runningTime is not reset here. Wait does nothing per frame, and
                    // RefreshStage(NearDistance) later resets the clock.
                    Stage = CameraFarThenNearStage.Wait;
                    return;
                }

                // The pitch eases from the angle captured at Start toward the far angle.
                mainCamera.Data.LookDir = mainCamera.GetDirection(Vector3.forward, Mathf.Lerp(startAngle, angle, Mathf.Clamp01(runningTime / angleTime)));
            }
        }

        // 近景距离
        private void NearDistance()
        { 
            if (Stage == CameraFarThenNearStage.NearDistance)
            {
                runningTime += Time.unscaledDeltaTime;
                if (runningTime >= distanceTime)
                {
                    Stage = CameraFarThenNearStage.NearAngle;
                    runningTime = 0;
                    // The final distance is written exactly, so the near leg ends on the default
                    // even if the last lerp frame fell short of it.
                    mainCamera.Data.lookDist = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist;
                    return;
                }

                mainCamera.Data.lookDist = Mathf.Lerp(distance, Singleton<CameraManager>.Ins.MainCamera.DefaultCameraDist, Mathf.Clamp01(runningTime / distanceTime));
            }
        }

        // 近景角度
        private void NearAngle()
        { 
            if (Stage == CameraFarThenNearStage.NearAngle)
            {
                runningTime += Time.unscaledDeltaTime;
                if (runningTime >= angleTime)
                {
                    Stage = CameraFarThenNearStage.Finish;
                    // Clamping to angleTime without returning lets the code below write the exact
                    // default angle on the last frame.
                    runningTime = angleTime;
                }

                var direction = mainCamera.GetDirection(Vector3.forward, Mathf.Lerp(angle, Singleton<CameraManager>.Ins.MainCamera.DefaultCameraAngle, Mathf.Clamp01(runningTime / angleTime)));
                var rotateAngle = Singleton<CameraManager>.Ins.MainCamera.DefaultCameraRotateAngle;
                // A nonzero default yaw is applied by rotating the pitched direction about world
                // up; a value of 45 turns it 45 degrees around Y.
                if(rotateAngle != 0)
                {
                    mainCamera.Data.LookDir = Quaternion.AngleAxis(rotateAngle, Vector3.up) * direction;
                }
                else
                {
                    mainCamera.Data.LookDir = direction;
                }
            }
        }

        // 跟随焦点
        private void FollowingFocuser()
        {
            // This runs every frame, including in Wait and Finish, so the camera keeps tracking
            // the unit until Stop.
            mainCamera.Data.lookingPos = mainCamera.Data.lookPos = UnitUtil.GetUnitFocusPosition(unit) + mainCamera.CameraPosOffset;
            Singleton<CameraManager>.Ins.ValidateCamera(mainCamera.Data);
        }

        // 每帧调用
        private void OnLateUpdate()
        {
            // A missing or released unit ends the move through Stop, which also unhooks this
            // handler.
            if (unit == null || unit.Released)
            {
                Stop();
                return;
            }

            // Call order matters: a stage that finishes in one method is picked up by the next
            // method in the same frame.
            FarDistance();
            FarAngle();
            NearDistance();
            NearAngle();
            FollowingFocuser();
        }
    }
}
