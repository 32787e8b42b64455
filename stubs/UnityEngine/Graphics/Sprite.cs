// Stand-in for Unity: Sprite, a rect of a texture.
namespace UnityEngine
{
    public enum SpriteMeshType
    {
        FullRect = 0,
        Tight = 1
    }

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
            rect = new Rect(0f, 0f, 2f, 2f);
            pivot = new Vector2(1f, 1f);
            pixelsPerUnit = 100f;
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Vector4 border { get; private set; }

        /// <summary>The texture coordinates of the sprite's rect corners (bottom-left, top-left, top-right, bottom-right).</summary>
        public Vector2[] uv
        {
            get
            {
                float w = texture != null && texture.width > 0 ? texture.width : rect.width;
                float h = texture != null && texture.height > 0 ? texture.height : rect.height;
                if (w == 0f || h == 0f)
                    return new Vector2[4];
                return new[]
                {
                    new Vector2(rect.xMin / w, rect.yMin / h), new Vector2(rect.xMin / w, rect.yMax / h),
                    new Vector2(rect.xMax / w, rect.yMax / h), new Vector2(rect.xMax / w, rect.yMin / h)
                };
            }
        }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);

        /// <summary>
        /// The extrude and meshType arguments are ignored and no sprite mesh is built. Unity uses
        /// them to shape the sprite's mesh.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border) =>
            new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border,
                name = texture != null ? texture.name : ""
            };
    }
}
