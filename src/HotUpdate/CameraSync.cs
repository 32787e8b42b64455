/*
 * Makes the main camera follow another camera. Initialize stores the source camera and whether its
 * culling mask is copied; it must run before Start, which reads the source. Start disables the
 * source, copies its field of view, hides scene UI and copies its position and rotation on each
 * LateUpdate; Stop restores the field of view, shows scene UI and unsubscribes.
 */
using UnityEngine;

namespace HotUpdate {

    public class CameraSync : CameraBase {

        private Camera syncCamera;
        private Transform syncTransform;
        private float startFieldOfView;
        private bool syncCullingMask;

        public override int Type => (int)CameraControlType.Sync;

        public void Initialize(Camera syncCamera, bool syncCullingMask) {
            this.syncCamera = syncCamera;
            this.syncTransform = syncCamera.transform;
            // Field of view saved here is what Stop restores.
            this.startFieldOfView = this.mainCamera.Camera.fieldOfView;
            this.syncCullingMask = syncCullingMask;
        }

        public override bool Stop() {
            if (!Running) {
                return false;
            }
            Running = false;

            this.mainCamera.Camera.fieldOfView = startFieldOfView;

            AOT.Singleton<UI.UIController>.Ins.ShowSceneUI();

            this.syncCamera = null;
            this.syncTransform = null;
            this.syncCullingMask = false;

            Event.EventModule.Ins.RemoveEvent(Event.EventUnityType.LateUpdate, OnLateUpdate);
            return true;
        }

        /// <summary>
        /// Calling Start while running skips the UI step but reapplies the camera settings and
        /// watches LateUpdate again.
        /// </summary>
        public override bool Start() {
            if (!Running) {
                Running = true;
                AOT.Singleton<UI.UIController>.Ins.HideSceneUI();
            }

            this.syncCamera.enabled = false;
            this.mainCamera.Camera.fieldOfView = syncCamera.fieldOfView;

            if (syncCullingMask) {
                this.mainCamera.Camera.cullingMask = syncCamera.cullingMask;
            }

            Event.EventModule.Ins.WatchEvent(Event.EventUnityType.LateUpdate, OnLateUpdate);
            return true;
        }

        private void OnLateUpdate() {
            // Unity's bool check skips the copy once the source transform is destroyed.
            if (this.syncTransform) {
                this.manager.CameraTrans.SetPositionAndRotation(this.syncTransform.position, this.syncTransform.rotation);
            }
        }
    }
}
