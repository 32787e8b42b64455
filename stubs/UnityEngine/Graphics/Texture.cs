// Stand-in for Unity: Texture, Texture2D and RenderTexture: their size and settings, and Texture2D's pixels kept in memory.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        R16 = 9
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Shadowmap = 3,
        RGB565 = 4,
        Default = 7,
        DefaultHDR = 9,
        R8 = 16
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        private Color32[] pixels;

        internal Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color32[Math.Max(0, width * height)];
        }

        public TextureFormat format { get; private set; }

        private static Texture2D Filled(Color c)
        {
            var t = new Texture2D(4, 4);
            for (int i = 0; i < t.pixels.Length; i++)
                t.pixels[i] = c;
            return t;
        }

        /// <summary>
        /// Coordinates outside the texture give clear here. Unity clamps or repeats them according
        /// to wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => InRange(x, y) ? (Color)pixels[y * width + x] : Color.clear;

        public void SetPixel(int x, int y, Color color)
        {
            if (InRange(x, y))
                pixels[y * width + x] = color;
        }

        /// <summary>
        /// Sampling always wraps through Mod, whatever wrapMode says. Unity clamps or repeats
        /// according to wrapMode.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            if (width == 0 || height == 0)
                return Color.clear;
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color At(int px, int py) => pixels[Mod(py, height) * width + Mod(px, width)];
            var bottom = Color.LerpUnclamped(At(x0, y0), At(x0 + 1, y0), fx);
            var top = Color.LerpUnclamped(At(x0, y0 + 1), At(x0 + 1, y0 + 1), fx);
            return Color.LerpUnclamped(bottom, top, fy);
        }

        private static int Mod(int a, int n) => ((a % n) + n) % n;

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();

        public bool Reinitialize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[Math.Max(0, width * height)];
            return true;
        }

        /// <summary>
        /// Both Apply overloads do nothing: the pixels live only in this array.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>Reads the pixels of the active RenderTexture: a render target here holds no image, so they stay clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        private bool InRange(int x, int y) => x >= 0 && y >= 0 && x < width && y < height;
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() : this(256, 256, 24)
        {
        }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;

        public static RenderTexture active { get; set; }

        /// <summary>
        /// Each call makes a new texture, and ReleaseTemporary does nothing. Unity reuses textures
        /// from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) =>
            new RenderTexture(width, height, depthBuffer, format);

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }

        public bool Create() => true;

        public void Release()
        {
        }

    }
}
