/*
 * Keeps the main camera's look position on a unit's focus point every LateUpdate until stopped or
 * until the unit is gone. Initialize supplies the unit and camera, Start hooks the per-frame
 * follow, and Stop unhooks it.
 */
using UnityEngine;
using AOT;
using HotUpdate.Event;
namespace HotUpdate
{
    // 镜头强制跟随单位
    public class CameraForceFollow : CameraBase
    {
        // 跟随单位
        private UnitBase unit;

        // 运镜类型
        public override int Type => (int)CameraControlType.ForceFollow;

        // 构造
        public void Initialize(UnitBase unit, NewMainCamera mainCamera)
        {
            this.unit = unit;
            this.mainCamera = mainCamera;
        }

        // 开启该镜头
        public override bool Start()
        {
            if (Running)
            {
                return true;
            }
            Running = true;

            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
            return true;
        }

        // 关闭该镜头
        public override bool Stop()
        {
            if (!Running)
            {
                // Stop reports success whether or not it was running. Start's Running guard only
                // prevents a double subscription.
                return true;
            }
            Running = false;

            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);
            return true;
        }

        // 跟随焦点
        private void FollowingFocuser()
        {
            // Both the current and the target look positions are set, so the camera sits on the
            // focus with no easing before the manager validates it.
            mainCamera.Data.lookingPos = mainCamera.Data.lookPos = UnitUtil.GetUnitFocusPosition(unit) + mainCamera.CameraPosOffset;
            Singleton<CameraManager>.Ins.ValidateCamera(mainCamera.Data);
        }

        // 每帧调用
        private void OnLateUpdate()
        {
            // When the unit is null or released, the camera stops itself.
            if (unit == null || unit.Released)
            {
                Stop();
                return;
            }

            FollowingFocuser();
        }
    }
}
