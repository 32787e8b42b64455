// Stand-in for Unity: Camera, holding its settings, with the real projection math (world, viewport and screen points, rays).
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    [Flags]
    public enum CameraType
    {
        Game = 1,
        SceneView = 2,
        Preview = 4,
        VR = 8,
        Reflection = 16
    }

    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public class Camera : Behaviour
    {
        public enum MonoOrStereoscopicEye
        {
            Left = 0,
            Right = 1,
            Mono = 2
        }

        public delegate void CameraCallback(Camera cam);

        public static CameraCallback onPreRender;
        public static CameraCallback onPostRender;

        private readonly List<(CameraEvent evt, CommandBuffer buffer)> commandBuffers = new List<(CameraEvent, CommandBuffer)>();

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;
        public float[] layerCullDistances { get; set; } = new float[32];
        public CameraType cameraType { get; set; } = CameraType.Game;
        public bool allowDynamicResolution { get; set; }
        internal Shader replacementShader;
        internal string replacementTag;

        /// <summary>
        /// The shader and tag are only stored, and Render draws nothing, so they change no output
        /// as they do in Unity.
        /// </summary>
        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }

        private float? aspectValue;

        public float aspect
        {
            // Once set, the aspect stays fixed, because this stub has no ResetAspect to return to
            // the pixel ratio as Unity does.
            get => aspectValue ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f);
            set => aspectValue = value;
        }

        private float TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
        private float TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;

        /// <summary>The viewport in pixels of the target; setting it sets the normalized rect.</summary>
        public Rect pixelRect
        {
            get => new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight);
            set => rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight);
        }
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;

        /// <summary>The enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineLoop.FindLive(typeof(Camera), false))
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Camera c in EngineLoop.FindLive(typeof(Camera), false))
                    if (c.enabled)
                        list.Add(c);
                return list.ToArray();
            }
        }

        // Camera space looks down -z (as in Unity).
        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix;
        public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                var m = new Matrix4x4();
                float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    m.m00 = 1f / w;
                    m.m11 = 1f / h;
                    m.m22 = -2f / (f - n);
                    m.m23 = -(f + n) / (f - n);
                    m.m33 = 1f;
                }
                else
                {
                    float t = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
                    m.m00 = t / aspect;
                    m.m11 = t;
                    m.m22 = -(f + n) / (f - n);
                    m.m23 = -2f * f * n / (f - n);
                    m.m32 = -1f;
                }
                return m;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var view = worldToCameraMatrix.MultiplyPoint3x4(position);
            var clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
            float w = clip.w == 0f ? 1f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -view.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f, d = position.z;
            Vector3 view;
            if (orthographic)
                view = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, -d);
            else
            {
                float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
                view = new Vector3(nx * d * t * aspect, ny * d * t, -d);
            }
            return cameraToWorldMatrix.MultiplyPoint3x4(view);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Ray ViewportPointToRay(Vector3 position)
        {
            var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

        /// <summary>The four corners (bottom-left, top-left, top-right, bottom-right) of the viewport rect at distance z, in the camera's local space.</summary>
        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            // The eye argument is ignored, so stereo eyes get the mono corners, unlike Unity.
            float hy = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
            float hx = hy * aspect;
            Vector3 Corner(float vx, float vy) => new Vector3((vx * 2f - 1f) * hx, (vy * 2f - 1f) * hy, z);
            outCorners[0] = Corner(viewport.xMin, viewport.yMin);
            outCorners[1] = Corner(viewport.xMin, viewport.yMax);
            outCorners[2] = Corner(viewport.xMax, viewport.yMax);
            outCorners[3] = Corner(viewport.xMax, viewport.yMin);
        }

        /// <summary>
        /// The buffer is only kept in a list, and nothing runs it at that camera event as Unity
        /// does when rendering.
        /// </summary>
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) => commandBuffers.Add((evt, buffer));

        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) => commandBuffers.Remove((evt, buffer));

        /// <summary>Nothing is drawn here.</summary>
        public void Render()
        {
        }
    }
}
