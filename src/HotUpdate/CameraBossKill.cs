/*
 * Auxiliary camera of type 14 that tracks one unit while slow motion runs for SLOW_DURATION
 * seconds of unscaled time. Start moves the show units to layer 28 and renders only layers 0 and
 * 28, or hides unit layer 22 when no show units are given. It then subscribes OnLateUpdate, which
 * re-centres the main camera on the unit until the unit is released or time runs out;
 * manager.Reset then stops this camera. Stop restores unit layers and ends slow motion early if it
 * had not finished.
 */
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate
{
    public class CameraBossKill : CameraBase
    {
        private UnitBase unit;
        private UnitBase[] units;
        private const float TIME_SCALE = 0.1f;
        public const float SLOW_DURATION = 2.5f;

        private float runningTime;
        private int runningStage;

        public override int Type => 14;

        public void Initialize(UnitBase unit, UnitBase[] showUnits)
        {
            this.unit = unit;
            units = showUnits;
        }

        public override bool Start()
        {
            if (Running)
            {
                return false;
            }
            Running = true;

            runningStage = 0;
            // The deadline uses unscaledTime so the 0.1 time scale does not stretch the 2.5 second
            // window to 25 seconds.
            runningTime = Time.unscaledTime + SLOW_DURATION;

            //显示角色相关层（本摄像机经过视野内角色）
            if (units != null && units.Length > 0)
            {
                for (var i = 0; i < units.Length; i++)
                {
                    units[i].Body.SetLayer(28);
                }
                manager.MoreShowUnitLayer(1 << 28, false);
            }
            else
            {
                manager.ExcludeUnitLayer(22, false);
            }
            manager.StartSlowMotion(TIME_SCALE, SLOW_DURATION, true);

            EventModule.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);

            return true;
        }

        public override bool Stop()
        {
            if (!Running)
            {
                return false;
            }
            Running = false;

            EventModule.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);

            unit = null;
            if (units != null && units.Length > 0)
            {
                for (var i = 0; i < units.Length; i++)
                {
                    if (!units[i].Released)
                    {
                        manager.ResetUnitLayer(units[i]);
                    }
                }
            }

            //慢动作提前结束
            if (runningStage < 1)
            {
                manager.StopSlowMotion();
            }
            runningStage = 0;

            units = null;

            return true;
        }

        public override void WillRunCameraExcludeHandle(CameraBase camera)
        {
            // Called when the running auxiliary camera excludes this type; the slow motion is
            // still restarted for the full duration even though this camera never starts.
            manager.StartSlowMotion(TIME_SCALE, SLOW_DURATION, true);
        }

        private void OnLateUpdate()
        {
            if (unit == null || unit.Released)
            {
                manager.Reset();
                return;
            }

            if (runningTime <= Time.unscaledTime)
            {
                // Records that slow motion ran its full length, so Stop (reached through Reset)
                // does not cut it short.
                runningStage = 1;
                manager.Reset();
                return;
            }

            mainCamera.Data.lookingPos = mainCamera.Data.lookPos = UnitUtil.GetUnitFocusPosition(unit, 1.0f) + mainCamera.CameraPosOffset;
            manager.ValidateCamera(mainCamera.Data);
        }
    }
}
