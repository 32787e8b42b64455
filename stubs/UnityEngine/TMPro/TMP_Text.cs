// Stand-in for Unity: TMPro.TMP_Text, the base of TextMesh Pro's texts: the string and its settings, measured for layout like the UI Text (rich-text tags take no room).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic, ILayoutElement
    {
        private string textValue = "";
        private TMP_FontAsset fontValue;
        private float fontSizeValue = 36f;
        private bool richTextValue = true;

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

        public TMP_FontAsset font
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

        public float fontSize
        {
            get => fontSizeValue;
            set
            {
                if (fontSizeValue == value)
                    return;
                fontSizeValue = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        /// <summary>The alpha of the text's colour.</summary>
        public float alpha
        {
            get => color.a;
            set
            {
                var c = color;
                c.a = value;
                color = c;
            }
        }

        public bool richText
        {
            get => richTextValue;
            set
            {
                richTextValue = value;
                SetLayoutDirty();
            }
        }

        private Material fontSharedMaterialValue;
        private Material fontMaterialInstance;

        /// <summary>The material of the font, shared by the texts using it.</summary>
        public Material fontSharedMaterial
        {
            get => fontSharedMaterialValue ??= material;
            set
            {
                fontSharedMaterialValue = value;
                fontMaterialInstance = null;
                SetMaterialDirty();
            }
        }

        /// <summary>This text's own copy of its font material (made on first use), so changes to it touch no other text.</summary>
        public Material fontMaterial
        {
            get => fontMaterialInstance ??= new Material(fontSharedMaterial) { name = fontSharedMaterial.name + " (Instance)" };
            set
            {
                fontMaterialInstance = value;
                SetMaterialDirty();
            }
        }

        public void SetText(string sourceText) => text = sourceText;

        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;

        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) => verticesDirty = false;

        // ---- layout: the shown characters at the font size (a wide character the full size, others half) ----

        private string ShownText => richTextValue ? RichText.Strip(textValue) : textValue;

        private float LineWidth(string line)
        {
            int size = Mathf.Max(1, Mathf.RoundToInt(fontSizeValue));
            float w = 0f;
            foreach (char c in line)
                w += Font.Advance(c, size);
            return w;
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public virtual float minWidth => 0f;

        public virtual float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (var line in ShownText.Split('\n'))
                    widest = Mathf.Max(widest, LineWidth(line));
                return widest;
            }
        }

        public virtual float flexibleWidth => -1f;

        public virtual float minHeight => 0f;

        /// <summary>The lines' height, lines wrapped at the rect's width.</summary>
        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform.rect.size.x;
                int lines = 0;
                foreach (var line in ShownText.Split('\n'))
                {
                    float w = LineWidth(line);
                    lines += width > 0f && w > width ? Mathf.CeilToInt(w / width) : 1;
                }
                return lines * fontSizeValue * 1.2f;
            }
        }

        public virtual float flexibleHeight => -1f;

        public virtual int layoutPriority => 0;
    }
}
