/*
 * Swings the camera toward the reverse of the focus unit's facing over STEP calls. Start hides all
 * UI, excludes layer 23 and works out a per-call yaw and distance change; Validate applies one
 * step per call while also raising LookDir toward horizontal; Stop restores UI and culling mask.
 * Once started, State stays true until Stop, so Start cannot rerun before it.
 */
using UnityEngine;

namespace HotUpdate {

    /// <summary>
    /// 镜头旋转到本体背面
    /// </summary>
    public class CameraRotateToUnitAhead {

        /// <summary>
        /// COMPLETED holds after the last step until Stop returns the state to NONE.
        /// </summary>
        private enum RotateState {
            NONE,
            RUNNING,
            COMPLETED
        }

        private const int STEP = 15;

        private readonly MainCamera camera;
        private readonly CameraData data;

        private RotateState state;

        private Quaternion rotX;

        private float delayDist;

        private int delay;

        public bool Rotating => this.state == RotateState.RUNNING;
        public bool State => this.state != RotateState.NONE;

        public CameraRotateToUnitAhead(MainCamera camera) {
            this.camera = camera;
            this.data = camera.Data;
        }

        public void Start() {
            if (State) {
                return;
            }
            this.state = RotateState.RUNNING;

            UnitBase target = this.camera.FocusUnit;

            // A self unit standing still is switched to idle before the swing.
            if (target.IsSelf && target.Animator.Clip == "stand") {
                target.Animator.Play("idle", false, 1f, 0.05f, 0, 0f, false, true, null);
            }

            AOT.Singleton<UI.UIController>.Ins.HideAllUI();
            AOT.Singleton<CameraManager>.Ins.ExcludeUnitLayer(23, true);

            this.delay = 0;
            //摄像机到目标的反方向
            Vector3 dir = this.camera.GetModeDirection(-target.Body.Forward3D, 90f);
            Vector3 lookDir = data.LookDir;
            // Levels LookDir by rotating it through its angle from straight down minus 90 about
            // the horizontal axis, so only the horizontal turn is measured.
            lookDir = Quaternion.AngleAxis(Vector3.Angle(lookDir, Vector3.down) - 90f, Vector3.Cross(Vector3.up, lookDir)) * lookDir;

            //计算被遮挡角度
            float blockAngle = Vector3.Angle(lookDir, dir) / STEP;
            this.rotX = Quaternion.AngleAxis(blockAngle * (Vector3.Dot(this.camera.CameraTrans.right, dir) > 0 ? 1 : -1), Vector3.up);

            // Per-call distance change toward 1.2: lookDist 6 gives -0.32 per call and reaches 1.2
            // after 15 calls.
            this.delayDist = (1.2f - data.lookDist) / STEP;

            this.data.Validating = true;
        }

        public void Validate() {
            if (!this.Rotating) {
                return;
            }
            //让x轴转到最大角度
            Quaternion quaternion = this.rotX;
            // Downward look directions are raised toward horizontal by at most 5 degrees per call;
            // level or upward ones get no pitch change.
            float angle = Mathf.Min(Vector3.Angle(data.LookDir, Vector3.down) - 90,0);
            if (angle < -5) {
                quaternion *= Quaternion.AngleAxis(-5, Vector3.Cross(Vector3.up, data.LookDir));
            } else {
                quaternion *= Quaternion.AngleAxis(angle, Vector3.Cross(Vector3.up, data.LookDir));
            }
            this.data.lookDist += this.delayDist;
            this.data.LookDir = (quaternion * data.LookDir).normalized;

            // After 15 calls the swing completes, and Validating is not set on that last call.
            this.delay++;
            if (this.delay >= STEP) {
                this.state = RotateState.COMPLETED;
            } else {
                this.data.Validating = true;
            }
        }

        /// <summary>
        /// Stop snaps LookDir back to the mode direction in 2.5D mode and raises lookDist and
        /// targetDist to 2.8 if the swing left them lower.
        /// </summary>
        public void Stop() {
            if (!this.State) {
                return;
            }
            this.state = RotateState.NONE;
            if (this.camera.Mode == CameraMode.Mode25D) {
                data.LookDir = this.camera.GetModeDirection(data.LookDir, float.MaxValue);
            }

            if (data.lookDist < 2.8f) {
                data.targetDist = data.lookDist = 2.8f;
            }

            AOT.Singleton<UI.UIController>.Ins.UnHideAllUI();
            AOT.Singleton<CameraManager>.Ins.ResetCameraCullingMask();
        }
    }
}
