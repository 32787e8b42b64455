/*
 * Holds one shadow tier and pushes it into Unity QualitySettings and the _BF_CASCADED_SHADOW
 * shader keyword, notifying registered callbacks after each change. OnEngineInit sets the first
 * tier. SetToUIModel overrides the settings without changing the tier, and ResetToLevel restores
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class SYShadowQuality
    {
        #region 阴影档位

        public const int LOW = 0;
        public const int MIDDLE = 1;
        public const int HIGH = 2;
        public const int VERY_HIGH = 3;

        public static float maxShadowDistance = 20f;
        public static float minShadowDistance = 5f;
        public static float uiModelShadowDistance = 20f;
        public static bool     updateLevelOnFrame  = false;

        /// <summary>
        /// -1 is outside the clamped range, so the first assignment always applies.
        /// </summary>
        private static int level = -1;
        private static readonly List<Action> list = new List<Action>();

        #endregion

        public static int Level
        {
            get => level;
            set
            {
                // Clamped to LOW..HIGH: assigning 3 stores 2, and assigning -5 stores 0.
                value = Mathf.Clamp(value, LOW, HIGH);
                // An unchanged tier returns before ResetToLevel, so callbacks do not run.
                if (value == level) return;

                level = value;
                ResetToLevel();
                // 通知订阅者
                for (int i = 0; i < list.Count; i++)
                {
                    // Callbacks run in registration order, after the new settings are applied.
                    list[i]();
                }
            }
        }

        public static void OnEngineInit()
        {
            Level = MIDDLE;
        }
        
        public static void SetToUIModel()
        {
            updateLevelOnFrame = true;

            // Uses uiModelShadowDistance and leaves level unchanged.
            QualitySettings.shadows = ShadowQuality.All;
            QualitySettings.shadowmaskMode = ShadowmaskMode.Shadowmask;
            QualitySettings.shadowDistance = uiModelShadowDistance;

            ShaderVariableManager.DisableKeyword("_BF_CASCADED_SHADOW");
        }


        public static void ResetToLevel()
        {
            updateLevelOnFrame = true;

            // Only the VERY_HIGH branch enables _BF_CASCADED_SHADOW. LOW disables shadows and
            // keeps the previous shadowmask mode and distance.
            switch (level)
            {
                case LOW:
                    QualitySettings.shadows = ShadowQuality.Disable;
                    ShaderVariableManager.DisableKeyword("_BF_CASCADED_SHADOW");
                    break;
                case MIDDLE:
                    QualitySettings.shadows = ShadowQuality.HardOnly;
                    QualitySettings.shadowmaskMode = ShadowmaskMode.Shadowmask;
                    QualitySettings.shadowResolution = ShadowResolution.Medium;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    QualitySettings.shadowNearPlaneOffset = 3f;
                    QualitySettings.shadowCascades = 0;
                    QualitySettings.shadowDistance = 20;

                    ShaderVariableManager.DisableKeyword("_BF_CASCADED_SHADOW");
                    break;
                case HIGH:
                    QualitySettings.shadows = ShadowQuality.All;
                    QualitySettings.shadowmaskMode = ShadowmaskMode.DistanceShadowmask;
                    QualitySettings.shadowResolution = ShadowResolution.High;
                    QualitySettings.shadowProjection = ShadowProjection.CloseFit;
                    QualitySettings.shadowNearPlaneOffset = 3f;
                    QualitySettings.shadowCascades = 2;
                    QualitySettings.shadowDistance = 20;

                    ShaderVariableManager.DisableKeyword("_BF_CASCADED_SHADOW");
                    break;
                case VERY_HIGH:
                    QualitySettings.shadows = ShadowQuality.All;
                    QualitySettings.shadowmaskMode = ShadowmaskMode.DistanceShadowmask;
                    QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                    QualitySettings.shadowProjection = ShadowProjection.CloseFit;
                    QualitySettings.shadowNearPlaneOffset = 6f;
                    QualitySettings.shadowCascades = 4;
                    QualitySettings.shadowDistance = 25;

                    ShaderVariableManager.EnableKeyword("_BF_CASCADED_SHADOW");
                    break;
            }
        }

        public static void Register(Action action)
        {
            // Ignores null and any delegate already registered. This class offers no way to
            // unregister.
            if (action != null && !list.Contains(action))
                list.Add(action);
        }
    }
}
