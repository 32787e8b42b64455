/*
 * Changes the camera distance from the focused unit's heading relative to the look direction:
 * heading along it lengthens targetDist, heading toward the camera shortens it, and stopping or
 * moving sideways undoes the change. Check picks the new target distance and timing, Validate
 * moves lookDist toward it linearly on each call, and Stop undoes the change at once. In state NO
 * every call to Check does nothing.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate {

    public class CameraMoveDistProcessor {

        /// <summary>
        /// Base distance change per direction; ValidataZoom doubles it when the focus unit has an
        /// initialised mount.
        /// </summary>
        private const float ZOOM = 0.3f;

        private readonly MainCamera camera;
        private readonly CameraData data;

        private CameraState state;

        private float duration;
        private float startTime;
        private float startDist;
        private float zoom;

        public bool Zooming => state == CameraState.ZOOM_IN || state == CameraState.ZOOM_OUT || state == CameraState.RESET;
      
        public CameraMoveDistProcessor(MainCamera camera) {
            this.camera = camera;
            this.data = camera.Data;
        }

        public void Check(MoveState moveState) {
            if (state == CameraState.NO) {
                return;
            }
            UnitBase target = this.camera.FocusUnit;
            if (moveState != MoveState.NONE && target != null) {
                // Above 0.5 the unit faces within 60 degrees of the look direction; below -0.5
                // within 60 degrees of its reverse.
                float value = Vector3.Dot(target.Body.Forward3D, data.TiltlessLookDir);
                if (value > 0.5f) {
                    // While zooming out or done, repeat calls change nothing, so the distance is
                    // added once per change of heading.
                    if (state != CameraState.ZOOM_OUT_COMPLETE && state != CameraState.ZOOM_OUT) {
                        ValidataZoom();
                        // From rest the offset is added once; coming from a zoom-in it is added
                        // twice to undo the earlier shrink too: zoom 0.3 with targetDist 9.7 gives
                        // 10.3.
                        if (state == CameraState.NONE || state == CameraState.RESET) {
                            data.targetDist = Mathf.Min(data.targetDist + zoom, 24);
                        } else {
                            data.targetDist = Mathf.Min(data.targetDist + (zoom * 2), 24);
                        }
                        startDist = data.lookDist;
                        startTime = UnityEngine.Time.time;
                        // Speed is 2 units per second without a mount and 4 with one: a 0.6 change
                        // at zoom 0.3 lasts 0.3 s.
                        duration = Mathf.Abs(data.targetDist - startDist) / (zoom / ZOOM * 2);
                        // If the 24 cap leaves no change, the state goes straight to complete.
                        state = startDist < data.targetDist ? CameraState.ZOOM_OUT : CameraState.ZOOM_OUT_COMPLETE;
                    }
                    return;
                } else if (value < -0.5f) {
                    if (state != CameraState.ZOOM_IN_COMPLETE && state != CameraState.ZOOM_IN) {
                        ValidataZoom();
                        if (state == CameraState.NONE || state == CameraState.RESET) {
                            data.targetDist = Mathf.Max(data.targetDist - zoom, 1.2f);
                        } else {
                            data.targetDist = Mathf.Max(data.targetDist - (zoom * 2), 1.2f);
                        }
                        startDist = data.lookDist;
                        startTime = UnityEngine.Time.time;
                        duration = Mathf.Abs(data.targetDist - startDist) / (zoom / ZOOM * 2);
                        state = startDist > data.targetDist ? CameraState.ZOOM_IN : CameraState.ZOOM_IN_COMPLETE;
                    }
                    return;
                }
            }
            // Not moving or sideways: the offset is undone and animated back at half the zoom
            // speed.
            if (state != CameraState.NONE && state != CameraState.RESET) {
                this.ResetDist();
                state = CameraState.RESET;
                startDist = data.lookDist;
                startTime = UnityEngine.Time.time;
                duration = Mathf.Abs(data.targetDist - startDist) / (zoom / ZOOM);
                this.data.Validating = true;
            }
        }

        public void Validate() {
            if (!this.Zooming) {
                return;
            }

            float t = (UnityEngine.Time.time - startTime) / duration;
            if (t < 1) {
                // Linear easing returns t unchanged, so lookDist moves at a constant rate.
                float tt = DG.Tweening.Core.Easing.EaseManager.Evaluate(Ease.Linear, null, t, 1, 0, 0);
                data.lookDist = Mathf.Lerp(startDist, data.targetDist, tt);
                this.data.Validating = true;
            } else {
                data.lookDist = data.targetDist;
                if (state == CameraState.RESET) {
                    state = CameraState.NONE;
                } else {
                    // Completed states keep Check from repeating the same change.
                    state = (state == CameraState.ZOOM_IN) ? CameraState.ZOOM_IN_COMPLETE : CameraState.ZOOM_OUT_COMPLETE;
                }
            }
        }

        /// <summary>
        /// Undoes any active offset and jumps lookDist to the result without animation.
        /// </summary>
        public void Stop() {
            if (this.ResetDist()) {
                data.lookDist = data.targetDist;
            }
            this.state = CameraState.NONE;
        }

        private bool ResetDist() {
            // Reverses the last offset; limits here are 1.2 and 30, while zooming out caps at 24.
            if (state == CameraState.ZOOM_OUT || state == CameraState.ZOOM_OUT_COMPLETE) {
                data.targetDist = Mathf.Max(data.targetDist - zoom, 1.2f);
                return true;
            }
            if (state == CameraState.ZOOM_IN || state == CameraState.ZOOM_IN_COMPLETE) {
                data.targetDist = Mathf.Min(data.targetDist + zoom, 30);
                return true;
            }
            return false;
        }

        private void ValidataZoom() {
            // The amount is chosen only from NONE, so an offset is undone by the same amount even
            // if the mount changes meanwhile.
            if (this.state == CameraState.NONE) {
                this.zoom = ZOOM;
                if (this.camera.FocusUnit != null && this.camera.FocusUnit.Mount != null && this.camera.FocusUnit.Mount.Inited) {
                    this.zoom *= 2f;
                }
            }
        }
    }
}
