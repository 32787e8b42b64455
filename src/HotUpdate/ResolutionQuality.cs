/*
 * Applies a resolution tier by setting Unity's fixed DPI scaling factor, then watches the tagged
 * game camera for a few frames through a Timer callback. Init records the starting resolution and
 * factor, which GetCurrentResolution scales from.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class ResolutionQuality
    {
        static private float screenDPI = 1f;
        static private int frameIndex = 0;

        #region 分辨率档位
        /// <summary>
        /// Tiers of DPI factor, relative to MIDDLE = 1.
        /// </summary>
        public const float LOW = 0.822f;
        public const float MIDDLE = 1f;
        public const float HIGH = 1.245f;
        public const float VERY_HIGH = 1.405f;
        #endregion

        private static float defaultDPIFactor;
        private static Vector2Int defaultResolution;

        private static int dpiCameraWidth;
        private static int dpiCameraHeight;

        public static float ResolutionModel
        {
            get
            {
                return screenDPI;
            }
            set
            {
                screenDPI = value;

                // The new factor takes effect through QualitySettings. The two fullScreenMode
                // writes end in FullScreenWindow.
                QualitySettings.resolutionScalingFixedDPIFactor = screenDPI;
                Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                Screen.fullScreenMode = FullScreenMode.FullScreenWindow;

                Camera[] allCameras = Camera.allCameras;
                for (int i = 0; i < allCameras.Length; i++)
                {
                    Camera camera = allCameras[i];
                    // Only the first Game camera tagged MainCamera or PostEffect is used. If there
                    // is none, no size is recorded and no frame loop starts.
                    if (camera && camera.cameraType == CameraType.Game)
                    {
                        if (camera.CompareTag("MainCamera") || camera.CompareTag("PostEffect"))
                        {
                            // This size is the reference that OnLateUpdateSync4Frame compares
                            // against.
                            dpiCameraWidth = camera.pixelWidth;
                            dpiCameraHeight = camera.pixelHeight;
                            Timer.Clear(OnLateUpdateSync4Frame);
                            Timer.FrameLoop(1, OnLateUpdateSync4Frame);
                            UpdateCameraPostEffectSize(allCameras);
                            // Reset after registration, so the new loop counts from zero.
                            frameIndex = 0; // 重置
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 记录默认分辨率与DPI缩放
        /// </summary>
        public static void Init()
        {
            // Must run before GetCurrentResolution, because defaultDPIFactor stays 0 until it is
            // set here.
            defaultResolution = new Vector2Int(Screen.currentResolution.width, Screen.currentResolution.height);
            defaultDPIFactor = QualitySettings.resolutionScalingFixedDPIFactor;
        }

        public static Vector2Int GetCurrentResolution()
        {
            // Example: a default of 1920×1080 at factor 1, with a current factor of 0.822, gives
            // 1578×888.
            float w = QualitySettings.resolutionScalingFixedDPIFactor / defaultDPIFactor;
            return new Vector2Int(Mathf.RoundToInt(defaultResolution.x * w), Mathf.RoundToInt(defaultResolution.y * w));
        }

        private static void OnLateUpdateSync4Frame()
        {
            var allCameras = Camera.allCameras;

            // 续更4帧，保证OpenGLES2等 老机型 分辨率变更后画面稳定
            if (frameIndex >= 4)
            {
                // After four calls with the recorded size, the fifth call updates and stops the
                // loop.
                UpdateCameraPostEffectSize(allCameras);
                Timer.Clear(OnLateUpdateSync4Frame);
                return;
            }

            bool needUpdate = false;
            for (int i = 0; i < allCameras.Length; i++)
            {
                Camera camera = allCameras[i];
                if (camera && camera.cameraType == CameraType.Game)
                {
                    if (camera.CompareTag("MainCamera") || camera.CompareTag("PostEffect"))
                    {
                        needUpdate = true;
                        // A tagged camera still at the recorded size counts as one stable frame
                        // and ends this call.
                        if (camera.pixelWidth == dpiCameraWidth && camera.pixelHeight == dpiCameraHeight)
                        {
                            frameIndex++;
                            return;
                        }
                    }
                }
            }

            // No tagged camera this frame, so the loop keeps running without counting.
            if (!needUpdate) return;

            // A tagged camera whose size differs from the recorded one ends the loop early.
            UpdateCameraPostEffectSize(allCameras);
            Timer.Clear(OnLateUpdateSync4Frame);
        }

        private static void UpdateCameraPostEffectSize(Camera[] allCameras)
        {
        }
    }
}
