// Stand-in for Unity: TextGenerator and TextGenerationSettings (the text layout the UI's Text uses), measuring with the Font stand-in's advances.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public class TextGenerator
    {
        /// <summary>The width of the longest line, in pixels.</summary>
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float widest = 0f, line = 0f;
            int size = settings.fontSize > 0 ? settings.fontSize : 14;
            foreach (char c in str ?? "")
            {
                if (c == '\n')
                {
                    widest = System.Math.Max(widest, line);
                    line = 0f;
                    continue;
                }
                // Widths come from Font.Advance rather than from settings.font, and rich text tags
                // count as characters, unlike Unity, which measures the font's glyphs and skips
                // tags when richText is set.
                line += Font.Advance(c, size);
            }
            float scale = settings.scaleFactor > 0f ? settings.scaleFactor : 1f;
            return System.Math.Max(widest, line) / scale;
        }

        /// <summary>The height of the lines, in pixels.</summary>
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            int lines = 1;
            foreach (char c in str ?? "")
                if (c == '\n')
                    lines++;
            int size = settings.fontSize > 0 ? settings.fontSize : 14;
            float spacing = settings.lineSpacing > 0f ? settings.lineSpacing : 1f;
            float scale = settings.scaleFactor > 0f ? settings.scaleFactor : 1f;
            // Lines are counted only at newlines: unlike Unity, no text is wrapped to fit
            // generationExtents here.
            return lines * size * spacing / scale;
        }
    }
}
