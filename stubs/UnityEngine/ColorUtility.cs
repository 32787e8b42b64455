// Stand-in for Unity: ColorUtility, parsing HTML colour strings (#RGB, #RRGGBB, #RGBA, #RRGGBBAA and colour names).
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            if (string.IsNullOrEmpty(htmlString))
                return false;
            string s = htmlString.Trim();
            if (!s.StartsWith("#"))
            {
                switch (s.ToLowerInvariant())
                {
                    case "red": color = Color.red; return true;
                    case "cyan": color = Color.cyan; return true;
                    case "blue": color = Color.blue; return true;
                    case "darkblue": color = new Color(0f, 0f, 160f / 255f); return true;
                    case "lightblue": color = new Color(173f / 255f, 216f / 255f, 230f / 255f); return true;
                    case "purple": color = new Color(128f / 255f, 0f, 128f / 255f); return true;
                    case "yellow": color = new Color(1f, 1f, 0f); return true;
                    case "lime": color = Color.green; return true;
                    case "fuchsia":
                    case "magenta": color = Color.magenta; return true;
                    case "white": color = Color.white; return true;
                    case "silver": color = new Color(192f / 255f, 192f / 255f, 192f / 255f); return true;
                    case "grey":
                    case "gray": color = new Color(128f / 255f, 128f / 255f, 128f / 255f); return true;
                    case "black": color = Color.black; return true;
                    case "orange": color = new Color(1f, 165f / 255f, 0f); return true;
                    case "brown": color = new Color(165f / 255f, 42f / 255f, 42f / 255f); return true;
                    case "maroon": color = new Color(128f / 255f, 0f, 0f); return true;
                    case "green": color = new Color(0f, 128f / 255f, 0f); return true;
                    case "olive": color = new Color(128f / 255f, 128f / 255f, 0f); return true;
                    case "navy": color = new Color(0f, 0f, 128f / 255f); return true;
                    case "teal": color = new Color(0f, 128f / 255f, 128f / 255f); return true;
                    case "aqua": color = Color.cyan; return true;
                    default: return false;
                }
            }
            string hex = s.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = new System.Text.StringBuilder();
                foreach (char c in hex)
                    expanded.Append(c).Append(c);
                hex = expanded.ToString();
            }
            if (hex.Length != 6 && hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
                return false;
            if (hex.Length == 6)
                v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }
}
