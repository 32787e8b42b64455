/*
 * Keeps a single quality level, clamped to 0 to 2, applies matching Unity QualitySettings values
 * whenever it changes, and notifies registered callbacks of the new level. OnEngineInit resets the
 * callback list and sets both the engine and this class to level 1. Register reports the current
 * level right away, which is -1 until the first SetLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    public class QualityLevel
    {
        /// <summary>
        /// 非常高
        /// </summary>
        const int VERY_HIGH = 3;
        /// <summary>
        /// 低
        /// </summary>
        public const int LOW = 0;
        /// <summary>
        /// 中等
        /// </summary>
        public const int MEDIUM = 1;
        /// <summary>
        /// 高
        /// </summary>
        public const int HIGH = 2;
        /// <summary>
        /// 当前质量等级
        /// </summary>
        static int level = -1;
        /// <summary>
        /// 设置方法列表
        /// </summary>
        static readonly List<Action<int>> list = new List<Action<int>>();
        /// <summary>
        /// 引擎初始化时触发
        /// </summary>
        public static void OnEngineInit()
        {
            // Clearing first drops callbacks from an earlier run. If level is already 1, the
            // SetLevel call below changes nothing and calls no callback.
            list.Clear();
            int Level = 1;
            QualitySettings.SetQualityLevel(Level);
            SetLevel(Level);
            ResolutionQuality.Init();
        }
        /// <summary>
        /// 注册样式改变方法
        /// </summary>
        /// <param name="action">模样方法</param>
        public static void Register(Action<int> action)
        {
            if (action != null && !list.Contains(action))
            {
                // A duplicate delegate is ignored and is not called again.
                list.Add(action);
                //当前质量等级
                action(level);
            }
        }
        /// <summary>
        /// 设置质量等级
        /// </summary>
        /// <param name="level">等级</param>
        public static void SetLevel(int level)
        {
            //等级最小值0-最大值2
            level = Mathf.Clamp(level, LOW, HIGH);
            // Example: SetLevel(5) clamps to HIGH (2); if 2 is already current, nothing is
            // reapplied and no callback runs. The parameter hides the static field, hence the
            // QualityLevel.level qualifier.
            if (level != QualityLevel.level)
            {
                QualityLevel.level = level;
                //设置实时光
                switch (level)
                {
                    case LOW:
                        // LOW differs from MEDIUM only in the particle raycast budget (16 versus
                        // 32) and the fixed DPI factor (0.822 versus 1).
                        QualitySettings.pixelLightCount = 1;
                        QualitySettings.lodBias = 0.4f;
                        QualitySettings.particleRaycastBudget = 16;
                        //禁用广告牌效果
                        QualitySettings.billboardsFaceCameraPosition = false;
                        QualitySettings.resolutionScalingFixedDPIFactor = 0.822f;
                        break;
                    case MEDIUM:
                        QualitySettings.pixelLightCount = 1;
                        QualitySettings.lodBias = 0.4f;
                        QualitySettings.particleRaycastBudget = 32;
                        QualitySettings.billboardsFaceCameraPosition = false;
                        QualitySettings.resolutionScalingFixedDPIFactor = 1;
                        break;
                    case HIGH:
                        QualitySettings.pixelLightCount = 1;
                        QualitySettings.lodBias = 0.7f;
                        QualitySettings.particleRaycastBudget = 64;
                        QualitySettings.billboardsFaceCameraPosition = true;
                        QualitySettings.resolutionScalingFixedDPIFactor = 1;
                        break;
                    case VERY_HIGH:
                        QualitySettings.pixelLightCount = 1;
                        QualitySettings.lodBias = 1;
                        QualitySettings.particleRaycastBudget = 256;
                        QualitySettings.billboardsFaceCameraPosition = true;
                        QualitySettings.resolutionScalingFixedDPIFactor = 1.245f;
                        break;
                }
                // Callbacks run in registration order, after the settings above have been applied.
                foreach (var action in list)
                {
                    action(level);
                }
            }
        }
        /// <summary>
        /// 获取当前质量等级
        /// </summary>
        /// <returns>等级</returns>
        public static int GetLevel()
        {
            return level;
        }
    }
}
