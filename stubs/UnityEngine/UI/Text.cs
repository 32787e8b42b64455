// Stand-in for Unity: UnityEngine.UI.Text, the legacy UI label: its string and font settings, measured by the TextGenerator stand-in for layout.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        private string textValue = "";
        // Serialized, as a prefab's label holds its font: a placeholder's label holds a blank one.
        [SerializeField] private Font fontValue;
        private int fontSizeValue = 14;
        private FontStyle fontStyleValue = FontStyle.Normal;
        private TextAnchor alignmentValue = TextAnchor.UpperLeft;
        private float lineSpacingValue = 1f;
        private bool richTextValue = true;
        private bool bestFitValue;
        private int minSizeValue = 10;
        private int maxSizeValue = 40;
        private HorizontalWrapMode horizontalOverflowValue = HorizontalWrapMode.Wrap;
        private VerticalWrapMode verticalOverflowValue = VerticalWrapMode.Truncate;
        private TextGenerator generator;
        private TextGenerator generatorForLayout;

        public virtual string text
        {
            get => textValue;
            set
            {
                value ??= "";
                if (textValue == value)
                    return;
                textValue = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public Font font
        {
            get => fontValue;
            set
            {
                if (ReferenceEquals(fontValue, value))
                    return;
                fontValue = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get => fontSizeValue;
            set => SetLayoutProperty(ref fontSizeValue, value);
        }

        public FontStyle fontStyle
        {
            get => fontStyleValue;
            set => SetLayoutProperty(ref fontStyleValue, value);
        }

        public TextAnchor alignment
        {
            get => alignmentValue;
            set => SetLayoutProperty(ref alignmentValue, value);
        }

        public float lineSpacing
        {
            get => lineSpacingValue;
            set => SetLayoutProperty(ref lineSpacingValue, value);
        }

        public bool supportRichText
        {
            get => richTextValue;
            set => SetLayoutProperty(ref richTextValue, value);
        }

        public bool resizeTextForBestFit
        {
            get => bestFitValue;
            set => SetLayoutProperty(ref bestFitValue, value);
        }

        public int resizeTextMinSize
        {
            get => minSizeValue;
            set => SetLayoutProperty(ref minSizeValue, value);
        }

        public int resizeTextMaxSize
        {
            get => maxSizeValue;
            set => SetLayoutProperty(ref maxSizeValue, value);
        }

        public HorizontalWrapMode horizontalOverflow
        {
            get => horizontalOverflowValue;
            set => SetLayoutProperty(ref horizontalOverflowValue, value);
        }

        public VerticalWrapMode verticalOverflow
        {
            get => verticalOverflowValue;
            set => SetLayoutProperty(ref verticalOverflowValue, value);
        }

        private void SetLayoutProperty<T>(ref T field, T value)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            SetVerticesDirty();
            SetLayoutDirty();
        }

        /// <summary>
        /// Always null in this stub, unlike Unity, whose Text takes the texture from its font's
        /// material when a font is set.
        /// </summary>
        public override Texture mainTexture => null;

        public TextGenerator cachedTextGenerator => generator ??= new TextGenerator();

        public TextGenerator cachedTextGeneratorForLayout => generatorForLayout ??= new TextGenerator();

        public float pixelsPerUnit
        {
            // Only the canvas scale factor here; Unity also works the value out from the font's
            // own size for a font that is not dynamic.
            get
            {
                var c = canvas;
                return c != null ? c.scaleFactor : 1f;
            }
        }

        /// <summary>
        /// The scale factor is fixed at 1 here, while Unity passes pixelsPerUnit and divides the
        /// preferred sizes by it; the stub's preferred sizes below are not divided.
        /// </summary>
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        {
            font = fontValue,
            color = color,
            fontSize = fontSizeValue,
            lineSpacing = lineSpacingValue,
            richText = richTextValue,
            scaleFactor = 1f,
            fontStyle = fontStyleValue,
            textAnchor = alignmentValue,
            resizeTextForBestFit = bestFitValue,
            resizeTextMinSize = minSizeValue,
            resizeTextMaxSize = maxSizeValue,
            horizontalOverflow = horizontalOverflowValue,
            verticalOverflow = verticalOverflowValue,
            generationExtents = extents,
            pivot = rectTransform.pivot,
            updateBounds = false
        };

        // The text as shown: rich-text tags don't take room.
        private string ShownText => richTextValue ? RichText.Strip(textValue) : textValue;

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public virtual float minWidth => 0f;

        public virtual float preferredWidth => cachedTextGeneratorForLayout.GetPreferredWidth(ShownText, GetGenerationSettings(Vector2.zero));

        public virtual float flexibleWidth => -1f;

        public virtual float minHeight => 0f;

        public virtual float preferredHeight
        {
            get
            {
                // Wrapped lines count at the rect's width.
                var settings = GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f));
                float height = cachedTextGeneratorForLayout.GetPreferredHeight(ShownText, settings);
                float width = rectTransform.rect.size.x;
                if (horizontalOverflowValue == HorizontalWrapMode.Wrap && width > 0f)
                {
                    int extraLines = 0;
                    foreach (var line in ShownText.Split('\n'))
                    {
                        float w = cachedTextGeneratorForLayout.GetPreferredWidth(line, settings);
                        if (w > width)
                            extraLines += Mathf.CeilToInt(w / width) - 1;
                    }
                    height += extraLines * fontSizeValue * lineSpacingValue;
                }
                return height;
            }
        }

        public virtual float flexibleHeight => -1f;

        public virtual int layoutPriority => 0;
    }

    /// <summary>Rich-text tags of the UI texts (&lt;color=...&gt;, &lt;b&gt;, &lt;size=..&gt;, ...), left out when text is measured.</summary>
    internal static class RichText
    {
        public static string Strip(string s)
        {
            if (string.IsNullOrEmpty(s) || s.IndexOf('<') < 0)
                return s ?? "";
            var sb = new System.Text.StringBuilder(s.Length);
            int i = 0;
            while (i < s.Length)
            {
                if (s[i] == '<')
                {
                    int close = s.IndexOf('>', i + 1);
                    if (close > i + 1 && IsTag(s.Substring(i + 1, close - i - 1)))
                    {
                        i = close + 1;
                        continue;
                    }
                }
                sb.Append(s[i]);
                i++;
            }
            return sb.ToString();
        }

        private static bool IsTag(string inner)
        {
            string t = inner.TrimStart('/');
            int end = 0;
            while (end < t.Length && (char.IsLetter(t[end]) || t[end] == '-'))
                end++;
            return end > 0 && (end == t.Length || t[end] == '=' || t[end] == ' ');
        }
    }
}
