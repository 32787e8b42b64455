/*
 * Wraps the camera on the parent's child named AssistCamera and keeps its Camera.enabled in step
 * with two flags. The camera is switched on only while both Running and Enabled are true, and off
 * otherwise. Each setter stores its flag and then recomputes the camera state.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace HotUpdate
{
    public class AssistCamera
    {
        private bool enabled;
        private bool running;

        public Camera Camera { get; private set; }

        public PostProcessLayer PostProcessLayer { get; private set; }

        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                SetEnabled();
            }
        }
        public bool Running
        {
            get => running;
            set
            {
                running = value;
                SetEnabled();
            }
        }

        public AssistCamera(Transform parent)
        {
            // The parent must have a direct child named AssistCamera that carries a Camera,
            // otherwise construction cannot complete.
            var trans = parent.Find("AssistCamera");
            Camera = trans.GetComponent<Camera>();
            PostProcessLayer = Camera.GetComponent<PostProcessLayer>();
        }

        private void SetEnabled()
        {
            if (running && enabled)
            {
                if (!Camera.enabled)
                {
                    Camera.enabled = true;
                }
            }
            else
            {
                if (Camera.enabled)
                {
                    Camera.enabled = false;
                }
            }
        }
    }
}
