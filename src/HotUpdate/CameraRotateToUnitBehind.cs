/*
 * Turns the camera's horizontal look direction to face the same way as the focused unit, and
 * MainCamera's late update drives it each frame through Validate. A fast turn, tracked by
 * fastState, starts when the unit moves with MoveState.AUTO while facing away from the camera. It
 * turns LookDir 5 degrees per call for up to 1.5 seconds, and while it runs State is true and
 * MainCamera ignores screen drags and ChangeDir. When no fast turn acts and the caller allows it,
 * a slow turn nudges LookDir 0.3 degrees per call toward behind a moving unit, but only once the
 * player has not dragged for a second. Stop resets only the fast turn.
 */
using UnityEngine;

namespace HotUpdate
{
    public class CameraRotateToUnitBehind
    {
        private readonly MainCamera camera;
        private readonly CameraData data;

        /// <summary>
        /// Fast and slow steps are rotations about world up; a positive angle swings the direction
        /// toward the camera's right seen from above, a negative one toward its left.
        /// </summary>
        private readonly Quaternion rigthQuaF = Quaternion.AngleAxis(5, Vector3.up);
        private readonly Quaternion leftQuaF = Quaternion.AngleAxis(-5, Vector3.up);
        private readonly Quaternion rigthQua = Quaternion.AngleAxis(0.3f, Vector3.up);
        private readonly Quaternion leftQua = Quaternion.AngleAxis(-0.3f, Vector3.up);

        public CameraRotateToUnitBehind(MainCamera camera)
        {
            this.camera = camera;
            this.data = camera.Data;
        }

        /// <summary>
        /// Cycles NO (idle, waiting for an AUTO move), NONE (armed, conditions checked this call),
        /// RESET (turning in progress), then back to NO on every exit that gives up.
        /// </summary>
        private CameraState fastState;
        public bool State => fastState == CameraState.RESET;

        /// <summary>
        /// Time.time when the fast turn began; it caps the turn at 1.5 seconds.
        /// </summary>
        private float startTime;

        public void Stop()
        {
            fastState = CameraState.NONE;
        }

        /// <summary>
        /// The fast turn has priority: on a call where it rotated, the slow turn is skipped. A
        /// missing focus unit returns fast mode to idle.
        /// </summary>
        public void Validate(MoveState moveState, bool tweenToBehind)
        {
            var focusUnit = this.camera.FocusUnit;

            if (focusUnit == null)
            {
                fastState = CameraState.NO;
                return;
            }

            //自动抬头朝后
            if (DoStayBehindFast(focusUnit, moveState))
                return;

            //方向控制朝后
            if (tweenToBehind && moveState != MoveState.NONE && camera.CanAutoRot && focusUnit != null)
            {
                // Dot of the unit's forward with the camera's tiltless look direction, where 1
                // means the same way. The slow turn acts only between -0.97 (about 166 degrees
                // apart) and 0.99 (about 8 degrees apart), so it leaves alone a unit almost facing
                // the camera or already behind.
                var angle = Vector3.Dot(focusUnit.Body.Forward3D, data.TiltlessLookDir);
                if (angle > -0.97f && angle < 0.99f)
                {
                    // The unit facing the camera's right side, or nearly perpendicular (dot above
                    // -0.1), picks the positive step; otherwise the negative one.
                    if (Vector3.Dot(camera.CameraTrans.right, focusUnit.Body.Forward3D) > -0.1f)
                        data.LookDir = (rigthQua * data.LookDir).normalized;
                    else
                        data.LookDir = (leftQua * data.LookDir).normalized;
                }
            }
        }

        /// <summary>
        /// Returns true only on calls where it rotated LookDir. Once in RESET, moveState is no
        /// longer checked, so the turn goes on after the unit stops moving.
        /// </summary>
        private bool DoStayBehindFast(UnitBase focusUnit, MoveState moveState)
        {
            //第一次状态不处理
            if (fastState == CameraState.NO)
            {
                // In NO, a non-AUTO move leaves it idle; an AUTO move arms it and falls through to
                // the check in the same call.
                if (moveState != MoveState.AUTO)
                    return false;
                else
                    fastState = CameraState.NONE;
            }

            if (fastState == CameraState.NONE)
            {
                //进行条件约束
                if (moveState != MoveState.AUTO || Vector3.Dot(focusUnit.Body.Forward3D, data.TiltlessLookDir) >= 0.95f)
                {
                    fastState = CameraState.NO;
                    return false;
                }

                fastState = CameraState.RESET;
                startTime = Time.time;
            }

            // Gives up after 1.5 seconds, even if not aligned: a turn started at 10.0 ends at
            // 11.6.
            if (Time.time - startTime > 1.5f)
            {
                fastState = CameraState.NO;
                return false;
            }

            // Turns until the dot reaches 0.98 (about 11.5 degrees). Because it starts beyond 18
            // and stops inside 11.5, it does not flicker on and off at one threshold.
            if (Vector3.Dot(focusUnit.Body.Forward3D, data.TiltlessLookDir) < 0.98f)
            {
                if (Vector3.Dot(camera.CameraTrans.right, focusUnit.Body.Forward3D) > -0.1f)
                    data.LookDir = (rigthQuaF * data.LookDir).normalized;
                else
                    data.LookDir = (leftQuaF * data.LookDir).normalized;
                // Requests another late update so the turn continues next frame even if the focus
                // stays still.
                data.Validating = true;
                return true;
            }

            fastState = CameraState.NO;
            return false;
        }

    }
}
