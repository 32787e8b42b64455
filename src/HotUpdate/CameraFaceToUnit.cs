/*
 * Auxiliary camera of type 10 that frames one unit's head from one unit away, facing the unit's
 * front. Initialize picks the unit, a level view direction opposite its forward, and an optional
 * sideways offset and animation clip. Start hides the scene UI, forces the manager camera on,
 * shows only the unit's layer and pushes the view through manager.ValidateCamera. If the body is
 * not loaded yet, an Update subscription validates again once it is. Stop restores the layer, idle
 * animation, scene UI and the earlier camera enabled state.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate
{
    public class CameraFaceToUnit : CameraBase
    {
        private const string DIALOG = "BP_HEAD001";

        private readonly CameraData data;
        private UnitBase unit;
        private float offsetX;
        private bool addedEvent;
        private bool cameraEnabled;
        /// <summary>
        /// Set when a new unit is chosen; Start only reframes while it is true, and Stop clears it.
        /// </summary>
        private bool reset;

        public override int Type => 10;

        private string clip = string.Empty;

        public CameraFaceToUnit()
        {
            data = new CameraData(false);
        }

        public void Initialize(UnitBase unit)
        {
            if (this.unit == unit)
            {
                //如果与当前相同就不做处理
                //如果中途有新的镜头，允许打断
                return;
            }

            this.reset = true;
            if (this.unit != null)
            {
                ResetUnit();
            }
            this.unit = unit;
            data.lookDist = 1;
            offsetX = 0;

            var forward = -1 * unit.Body.Forward3D; //假如和 主摄方向完全一致，摄像头藏在了角色里面
            // The reversed forward is levelled the same way CameraData.LookDir derives
            // TiltlessLookDir, so the view direction is horizontal.
            data.LookDir =
                Quaternion.AngleAxis(Vector3.Angle(forward, Vector3.down) - 90,
                    Vector3.Cross(Vector3.up, forward)) * forward;
        }

        public void Initialize(UnitBase unit, float offsetX, string clip)
        {
            // A repeat request for the current unit keeps the earlier offset and clip.
            if (this.unit != unit)
            {
                Initialize(unit);
                this.offsetX = offsetX;
                this.clip = clip;
            }
        }

        public override bool Start()
        {
            if (!Running)
            {
                Running = true;
                UIController.Ins.HideSceneUI();
                // Captured only on the first Start, so Stop can restore the state from before this
                // camera ran.
                cameraEnabled = manager.CameraEnabled;
                manager.ChangeCameraEnabled(true);
            }

            if (!reset)
            {
                return true;
            }

            if (offsetX != 0)
            {
                // Shifts the main camera transform sideways in its own space by offsetX units.
                manager.CameraTrans.Translate(Vector3.right * offsetX, Space.Self);
            }

            SetUnit();
            ValidateCamera();

            if (!unit.Body.IsLoaded && !addedEvent)
            {
                addedEvent = true;
                EventModule.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
            }

            return true;
        }

        public override bool Stop()
        {
            if (!Running)
            {
                return false;
            }
            Running = false;

            ResetUnit();
            unit = null;
            UIController.Ins.ShowSceneUI();

            manager.ChangeCameraEnabled(cameraEnabled);
            if (addedEvent)
            {
                addedEvent = false;
                EventModule.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            }

            reset = false;

            return true;
        }

        private void OnUpdate()
        {
            if (unit.Body.IsLoaded)
            {
                addedEvent = false;
                EventModule.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
                ValidateCamera();
            }
        }

        private void ValidateCamera()
        {
            if (!Running)
            {
                return;
            }

            var lookPos = Vector3.zero;
            Transform root = null;
            if (unit.Body.Trans)
            {
                root = unit.Body.Trans.GetTransformBinder(DIALOG);
            }

            if (root)
            {
                lookPos = root.position;
            }

            // Falls back to 1.3 units above the body position when the head binder is missing or
            // sits exactly at the origin.
            if (lookPos == Vector3.zero)
            {
                lookPos = unit.Body.Position3D + Vector3.up * 1.3f;
            }

            data.lookPos = lookPos;
            manager.ValidateCamera(data);
        }

        private void SetUnit()
        {
            if (unit.IsSelf)
            {
                // The player's own unit is shown through layer 24 without moving it, which is why
                // ResetUnit skips IsSelf units.
                manager.OnlyShowUnitLayer(24);
            }
            else
            {
                unit.Body.SetLayer(28);
                manager.OnlyShowUnitLayer(28);
            }

            if (!string.IsNullOrEmpty(clip))
            {
                unit.Animator.Play(clip, false);
            }
        }

        private void ResetUnit()
        {
            if (unit == null || unit.Released)
            {
                return;
            }

            if (!unit.IsSelf)
            {
                manager.ResetUnitLayer(unit);
            }

            if (!string.IsNullOrEmpty(clip))
            {
                // Only reverts to idle if the unit is still playing the clip this camera started.
                if (unit.Animator.Clip == clip)
                {
                    unit.Animator.Play("idle", false);
                }
                clip = null;
            }
        }
    }
}
