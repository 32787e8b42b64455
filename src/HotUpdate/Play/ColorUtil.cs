/*
 * Builds rich-text color tags and converts between hex strings and UnityEngine.Color. Named colors
 * map through a fixed table to six-digit hex strings, and GetColorStr wraps content in a
 * <color=#…> tag using either a table entry or a given hex string.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public static class ColorUtil
    {
        public enum EColor
        {
            GREEN,
            GREEN_LIGHT,
            RED,
            RED_LIGHT,
            PURE_WHITE,
            WHITE,
            WHITE_LIGHT,
            YELLOW,
            YELLOW_LIGHT,
            ORANGE,
            ORANGE_LIGHT,
        }

        /// <summary>
        /// Values are bare six-digit hex with no # and no alpha; the format strings add the #
        /// themselves.
        /// </summary>
        private static readonly Dictionary<EColor, string> colorDic = new Dictionary<EColor, string>()
        {
            { EColor.GREEN, "25a45a" },
            { EColor.GREEN_LIGHT, "2F9F57" },
            { EColor.RED, "FF6C6C" },
            { EColor.RED_LIGHT, "F65B5B" },
            // 白色
            { EColor.PURE_WHITE, "FFFFFF" },
            { EColor.WHITE, "EDEDED" },
            { EColor.WHITE_LIGHT, "646464" },
            // 黄色
            { EColor.YELLOW, "E7D96A" },
            { EColor.YELLOW_LIGHT, "AA8C00" },
            // 橙色
            { EColor.ORANGE, "FFAE6B" },
            { EColor.ORANGE_LIGHT, "E87816" }
        };

        /// <summary>
        /// 通过颜色类型获取颜色属性
        /// </summary>
        /// <param name="content"></param>
        /// <param name="colorType"></param>
        /// <returns></returns>
        public static string GetColorStr(object content, EColor colorType)
        {
            // Null content gives an empty string rather than an empty tag. This overload indexes
            // the table directly, while GetColor falls back to white for a missing entry.
            if (content == null) return "";
            return string.Format("<color=#{0}>{1}</color>", colorDic[colorType], content);
        }

        /// <summary>
        /// 通过颜色rgb字串获取颜色属性
        /// </summary>
        public static string GetColorStr(object content, string rgb)
        {
            if (content == null) return "";
            // rgb is inserted as given after the #, so it must not carry its own #.
            return string.Format("<color=#{0}>{1}</color>", rgb, content);
        }

        public static string GetColor(EColor type)
        {
            if (!colorDic.ContainsKey(type))
                return "ffffff";
            return colorDic[type];
        }

        /// <summary>
        /// 将十六进制字符串转换为UnityEngine.Color对象
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static UnityEngine.Color HexToColor(this string hex)
        {
            // Null or empty input yields white. Otherwise the first six characters are parsed as
            // RR, GG and BB, and any characters after them are ignored. "FF8000" gives 1, about
            // 0.502 and 0, and alpha stays at 1.
            if (string.IsNullOrEmpty(hex))
            {
                return UnityEngine.Color.white;
            }

            byte r = System.Byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = System.Byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = System.Byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            float rFloat = r / 255f;
            float gFloat = g / 255f;
            float bFloat = b / 255f;
            return new UnityEngine.Color(rFloat, gFloat, bFloat);
        }

        /// <summary>
        /// 将UnityEngine.Color对象转换为十六进制字符串
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ColorToHex(UnityEngine.Color color)
        {
            // Each channel is scaled to 0–255, rounded and written as two uppercase hex digits.
            // Alpha is dropped, which matches the six-digit format HexToColor reads.
            int r = UnityEngine.Mathf.RoundToInt(color.r * 255);
            int g = UnityEngine.Mathf.RoundToInt(color.g * 255);
            int b = UnityEngine.Mathf.RoundToInt(color.b * 255);
            return string.Format("{0:X2}{1:X2}{2:X2}", r, g, b);
        }
    }
}
