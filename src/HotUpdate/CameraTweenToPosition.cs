/*
 * Tweens the manager's camera transform with DOTween to a fixed position, and rotation if nonzero,
 * then returns it to CameraTransPosition and CameraTransRotation and calls manager.Reset. After
 * arrival, a negative duration resets at once with no return tween, zero returns immediately, and
 * a positive one waits that long through Timer.Once first. Stop kills the tweens and timer, shows
 * scene UI and runs the stop callback later.
 */
using DG.Tweening;
using UnityEngine;

namespace HotUpdate {

    public class CameraTweenToPosition : CameraBase {

        private Vector3 position;
        private Vector3 rotation;

        private float tweenDuration;
        private float duration;
        private bool isTimer;
        private bool isTweeen;
        private System.Action stopCallback;

        public override int Type => 13;

        public void Initialize(Vector3 position, Vector3 rotation, float tweenDuration, float duration, System.Action stopCallback = null) {
            this.position = position;
            this.rotation = rotation;
            this.duration = duration;
            // Tween time is at least 0.1 s.
            this.tweenDuration = UnityEngine.Mathf.Max(0.1f, tweenDuration);
            this.stopCallback = stopCallback;
        }

        public override bool Start() {
            if (Running) {
                return true;
            }
            Running = true;

            AOT.Singleton<UI.UIController>.Ins.HideSceneUI();

            this.isTweeen = true;
            this.manager.CameraTrans.DOMove(position, tweenDuration).OnComplete(OnTweenComplete);
            // A zero rotation means the rotation is left as is, so Euler (0, 0, 0) cannot be a
            // target.
            if (rotation != Vector3.zero) {
                this.manager.CameraTrans.DORotate(rotation, tweenDuration);
            }
            return true;
        }

        public override bool Stop() {
            if (!Running) {
                return false;
            }
            Running = false;

            if (this.isTimer) {
                this.isTimer = false;
                Timer.Clear(OnTimer);
            }

            if (this.isTweeen) {
                this.isTweeen = false;
                // DOKill(false) kills the tweens without completing them, so their OnComplete
                // handlers do not run.
                this.manager.CameraTrans.DOKill(false);
            }

            AOT.Singleton<UI.UIController>.Ins.ShowSceneUI();

            // The callback is cleared before being scheduled, so it runs at most once per
            // Initialize.
            if (this.stopCallback != null) {
                System.Action callback = this.stopCallback;
                this.stopCallback = null;
                Timer.CallLater(callback);
            }
            return true;
        }

        /// <summary>
        /// Starts the return tween right away, skipping any hold.
        /// </summary>
        public void CameraBack() {
            this.isTweeen = true;
            this.manager.CameraTrans.DOMove(manager.CameraTransPosition, tweenDuration).OnComplete(OnTweenComplete1);
            if (rotation != Vector3.zero) {
                this.manager.CameraTrans.DORotate(manager.CameraTransRotation, tweenDuration);
            }
        }

        private void OnTimer() {
            this.isTimer = false;
            this.isTweeen = true;
            this.manager.CameraTrans.DOMove(manager.CameraTransPosition, tweenDuration).OnComplete(OnTweenComplete1);
            if (rotation != Vector3.zero) {
                this.manager.CameraTrans.DORotate(manager.CameraTransRotation, tweenDuration);
            }
        }

        /// <summary>
        /// Arrival at the target position decides the hold from duration: negative resets at once,
        /// positive waits, zero returns.
        /// </summary>
        private void OnTweenComplete() {
            this.isTweeen = false;
            if (this.duration < 0) {
                this.manager.Reset();
                return;
            }
            if (this.duration > 0) {
                this.isTimer = true;
                Timer.Once(this.duration, OnTimer);
                return;
            }
            OnTimer();
        }

        /// <summary>
        /// Return tween done; the manager resets the camera.
        /// </summary>
        private void OnTweenComplete1() {
            this.isTweeen = false;
            this.manager.Reset();
        }
    }
}
