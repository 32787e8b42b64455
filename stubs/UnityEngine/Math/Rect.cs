// Stand-in for Unity: Rect, the 2D rectangle (x, y, width, height).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Rectangle stored as x, y, width and height. xMin, yMin, xMax and yMax give the true bounds
    /// even for a negative size, and setting a min keeps the opposite edge fixed. Contains counts
    /// points on the min edges as inside and points on the max edges as outside.
    /// </summary>
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float m_XMin;
        private float m_YMin;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
        {
        }

        public Rect(Rect source) : this(source.x, source.y, source.width, source.height)
        {
        }

        public static Rect zero => new Rect(0f, 0f, 0f, 0f);

        public float x { get => m_XMin; set => m_XMin = value; }
        public float y { get => m_YMin; set => m_YMin = value; }
        public float width { get => m_Width; set => m_Width = value; }
        public float height { get => m_Height; set => m_Height = value; }

        public Vector2 position
        {
            get => new Vector2(m_XMin, m_YMin);
            set { m_XMin = value.x; m_YMin = value.y; }
        }

        public Vector2 size
        {
            get => new Vector2(m_Width, m_Height);
            set { m_Width = value.x; m_Height = value.y; }
        }

        public Vector2 center
        {
            get => new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f);
            set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; }
        }

        public Vector2 min
        {
            get => new Vector2(xMin, yMin);
            set { xMin = value.x; yMin = value.y; }
        }

        public Vector2 max
        {
            get => new Vector2(xMax, yMax);
            set { xMax = value.x; yMax = value.y; }
        }

        public float xMin
        {
            get => Math.Min(m_XMin, m_XMin + m_Width);
            set { float old = xMax; m_XMin = value; m_Width = old - m_XMin; }
        }

        public float yMin
        {
            get => Math.Min(m_YMin, m_YMin + m_Height);
            set { float old = yMax; m_YMin = value; m_Height = old - m_YMin; }
        }

        public float xMax
        {
            get => Math.Max(m_XMin, m_XMin + m_Width);
            set => m_Width = value - m_XMin;
        }

        public float yMax
        {
            get => Math.Max(m_YMin, m_YMin + m_Height);
            set => m_Height = value - m_YMin;
        }

        public void Set(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

        public bool Contains(Vector3 point) => Contains((Vector2)point);

        public bool Overlaps(Rect other) => other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;

        public static bool operator ==(Rect a, Rect b) => a.Equals(b);
        public static bool operator !=(Rect a, Rect b) => !a.Equals(b);

        public bool Equals(Rect other) => m_XMin == other.m_XMin && m_YMin == other.m_YMin && m_Width == other.m_Width && m_Height == other.m_Height;
        public override bool Equals(object other) => other is Rect r && Equals(r);
        public override int GetHashCode() => m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
}
