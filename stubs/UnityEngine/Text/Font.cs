// Stand-in for Unity: Font and CharacterInfo; no glyphs here: a character is half the font size wide, a wide (CJK) one the full size.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance { get; set; }
    }

    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public int fontSize { get; set; } = 16;
        public bool dynamic => true;

        internal static int Advance(char c, int size) => c >= 0x1100 ? size : (size + 1) / 2;

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0)
                size = fontSize;
            info = new CharacterInfo { index = ch, size = size, style = style, advance = Advance(ch, size) };
            // Always true in this stub, unlike Unity, which returns false for a character not yet
            // requested into the font's texture.
            return true;
        }
    }
}
