/*
 * Maps the Unity runtime platform onto the game's own platform list, converts safe-area insets
 * into design-resolution units, and grades hardware from the GPU name. Insets are scaled by the
 * ratio of the 1334-unit design height to the real screen height. The grade stays high until
 * InitHardwareGradeInfo picks one.
 */
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 运行平台
    /// </summary>
    public enum DevicePlatform
    {
        /// <summary>
        /// 电脑（编辑器和桌面包）
        /// </summary>
        PC,
        Android,
        IOS,
        /// <summary>
        /// 微信小游戏
        /// </summary>
        WeChat,
        /// <summary>
        /// 手机浏览器
        /// </summary>
        MobilePlayer,
    }

    /// <summary>
    /// 设备信息
    /// </summary>
    public static class Device
    {
        /// <summary>
        /// 设计分辨率高度（与 Container 的 UI 设计尺寸一致）
        /// </summary>
        private const float DESIGN_HEIGHT = 1334f;

        /// <summary>
        /// WebGL builds are reported as WeChat, and every other platform, the editor included, as
        /// PC; MobilePlayer is never returned here.
        /// </summary>
        public static DevicePlatform Platform
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return DevicePlatform.Android;
                    case RuntimePlatform.IPhonePlayer:
                        return DevicePlatform.IOS;
                    case RuntimePlatform.WebGLPlayer:
                        return DevicePlatform.WeChat;
                    default:
                        return DevicePlatform.PC;
                }
            }
        }

        public static bool IsPC
        {
            get { return Platform == DevicePlatform.PC; }
        }

        /// <summary>
        /// 顶部刘海高度（设计分辨率下）
        /// </summary>
        public static float NotchTopHeight
        {
            // This is the gap between the safe area's top edge and the top of the screen, in
            // pixels before scaling.
            get { return ToDesign(Screen.height - Screen.safeArea.yMax); }
        }

        /// <summary>
        /// 底部安全区高度（设计分辨率下）
        /// </summary>
        public static float NotchBotHeight
        {
            get { return ToDesign(Screen.safeArea.yMin); }
        }

        /// <summary>
        /// 硬件档次：0 低，1 中，2 高
        /// </summary>
        public static int HardwareGrade { get; private set; } = 2;

        /// <summary>
        /// 按显卡名关键字定档：命中 lowKeys 为低档，命中 midKeys 为中档，其余高档；
        /// 关键字数组为 null 时跳过
        /// </summary>
        public static void InitHardwareGradeInfo(string[] lowKeys, string[] midKeys)
        {
            // The name is lowercased, so keys must be lowercase to match; empty keys are skipped.
            string gpu = (SystemInfo.graphicsDeviceName ?? string.Empty).ToLower();
            // Low keys are checked first, so a name matching both lists is graded low.
            if (Contains(gpu, lowKeys))
            {
                HardwareGrade = 0;
            }
            else if (Contains(gpu, midKeys))
            {
                HardwareGrade = 1;
            }
            else
            {
                HardwareGrade = 2;
            }
        }

        private static bool Contains(string name, string[] keys)
        {
            if (keys == null) return false;
            foreach (var key in keys)
            {
                if (!string.IsNullOrEmpty(key) && name.Contains(key)) return true;
            }
            return false;
        }

        private static float ToDesign(float pixels)
        {
            // Zero or negative insets and an unknown screen height give 0.
            if (Screen.height <= 0 || pixels <= 0) return 0f;
            // Example: a 60-pixel inset on a 2668-pixel-tall screen gives 60 × 1334 / 2668 = 30
            // design units.
            return pixels * DESIGN_HEIGHT / Screen.height;
        }
    }
}
