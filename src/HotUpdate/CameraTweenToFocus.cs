/*
 * Moves the camera's look point and look distance toward a new target over at most 30 late-update
 * frames, writing into the shared CameraData. Start computes per-frame steps from the current
 * lookPos and lookDist. While State is true, MainCamera calls Validate every frame with the latest
 * focus point, so the tween follows a moving target. Stop jumps both values to their targets. Each
 * Validate that still has work sets Validating to ask for the next frame.
 */
using UnityEngine;

namespace HotUpdate
{
    public class CameraTweenToFocus
    {
        /// <summary>
        /// Amount subtracted from lookDist per frame, world distance moved per frame along dir, and
        /// frames left.
        /// </summary>
        private float distStep;
        private float posStep;
        private int count;

        private float lookTargetDist;
        private Vector3 lookTargetPos;

        private Vector3 dir;
        /// <summary>
        /// Viewport position of the target at Start. A changed target is measured against it to
        /// decide whether to speed up or snap.
        /// </summary>
        private Vector3 screen;

        private readonly Camera camera;
        private readonly CameraData data;

        #region 

        public bool State { get; private set; }

        public CameraTweenToFocus(MainCamera camera)
        {
            this.camera = camera.Camera;
            this.data = camera.Data;
        }

        /// <summary>
        /// A call while a tween is running is ignored; the running tween keeps its original steps.
        /// </summary>
        public void Start(Vector3 lookPos)
        {
            if (State)
                return;

            State = true;

            count = 30;
            // Target distance is at least 3.3. For example, lookDist 10 gives distStep (10 - 3.3)
            // / 30, about 0.223 per frame.
            lookTargetDist = Mathf.Max(data.targetDist, 3.3f);
            distStep = data.lookDist - lookTargetDist;

            // A gap under 1 unit is snapped at once instead of tweened.
            if (Mathf.Abs(distStep) < 1f)
            {
                data.lookDist = lookTargetDist;
                distStep = 0;
            }
            else
                distStep = (data.lookDist - lookTargetDist) / count;

            lookTargetPos = lookPos;

            // Same position: posStep 0 makes Validate just assign the target.
            if (data.lookPos != lookPos)
            {
                posStep = Vector3.Distance(lookPos, data.lookPos) / count;
                dir = (lookPos - data.lookPos).normalized;
                screen = camera.WorldToViewportPoint(lookPos);
            }
            else
            {
                posStep = 0;
            }

            data.Validating = true;
        }

        /// <summary>
        /// Jumps lookPos and lookDist straight to the targets.
        /// </summary>
        public void Stop()
        {
            if (!State)
                return;

            State = false;

            count = 0;
            data.lookPos = lookTargetPos;
            data.lookDist = lookTargetDist;
        }

        public void Validate(Vector3 lookPos)
        {
            if (!State)
                return;

            //检查目标点是否更换
            if (lookTargetPos != lookPos)
            {
                lookTargetPos = lookPos;
                if (posStep != 0)
                {
                    dir = (lookPos - data.lookPos).normalized;
                    posStep = Vector3.Distance(lookPos, data.lookPos) / count;

                    var tmpScreen = camera.WorldToViewportPoint(lookPos);
                    var disX = Mathf.Abs(tmpScreen.x - screen.x);
                    var disY = Mathf.Abs(tmpScreen.y - screen.y);
                    if (disX > 0.02f || disY > 0.02f)
                    {
                        if (disX < 0.05f && disY < 0.05f)
                            posStep *= 2;
                        else
                            posStep = 0;
                    }
                }
            }

            bool validate = false;
            // Moves a full step only while more than one step away, so it never overshoots; the
            // last frame snaps exactly.
            if (posStep != 0 && Vector3.Distance(data.lookPos, lookTargetPos) > posStep)
            {
                validate = true;
                data.lookPos += dir * posStep;
            }
            else
                data.lookPos = lookTargetPos;

            if (distStep != 0)
            {
                validate = true;
                data.lookDist -= distStep;
            }

            // Ends when nothing moved or the 30 frames are used. A non-zero distStep keeps
            // validate true, so the distance tween always runs all 30 calls.
            count--;

            if (!validate || count <= 0)
            {
                State = false;
            }
            else
                data.Validating = true;
        }
        #endregion
    }
}
