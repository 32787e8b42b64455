// Stand-in for Unity: TextAsset, a data file's text and bytes (read from the repository's Assets/ folder).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal static TextAsset FromBytes(string name, byte[] bytes) => new TextAsset { data = bytes, name = name };

        public string text => DecodeText(data);

        public byte[] bytes => data;

        public override string ToString() => text;

        // UTF-8, with or without its byte-order mark (Unity drops it).
        private static string DecodeText(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
                return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            return Encoding.UTF8.GetString(b);
        }
    }
}
