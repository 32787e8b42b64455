// Stand-in for Unity: Matrix4x4 (TRS, products, inverse, point and vector transforms).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Column-major 4x4 float matrix: the flat index is row + 4 * column. Products, transpose and
    /// the Gauss-Jordan inverse (worked in double) all read and write through that indexer. TRS
    /// builds the rotation part from a normalized quaternion and scales each of its columns by the
    /// matching scale component.
    /// </summary>
    [Serializable]
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        // mRC: row R, column C (Unity's naming).
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
        {
            m00 = column0.x; m10 = column0.y; m20 = column0.z; m30 = column0.w;
            m01 = column1.x; m11 = column1.y; m21 = column1.z; m31 = column1.w;
            m02 = column2.x; m12 = column2.y; m22 = column2.z; m32 = column2.w;
            m03 = column3.x; m13 = column3.y; m23 = column3.z; m33 = column3.w;
        }

        public float this[int row, int column]
        {
            get => this[row + column * 4];
            set => this[row + column * 4] = value;
        }

        public float this[int index]
        {
            get => index switch
            {
                0 => m00, 1 => m10, 2 => m20, 3 => m30,
                4 => m01, 5 => m11, 6 => m21, 7 => m31,
                8 => m02, 9 => m12, 10 => m22, 11 => m32,
                12 => m03, 13 => m13, 14 => m23, 15 => m33,
                _ => throw new IndexOutOfRangeException("Invalid matrix index!")
            };
            set
            {
                switch (index)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public static Matrix4x4 zero => new Matrix4x4();

        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

        public Vector4 GetColumn(int index) => new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
        public Vector4 GetRow(int index) => new Vector4(this[index, 0], this[index, 1], this[index, 2], this[index, 3]);

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            q = q.Normalized();
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            var m = new Matrix4x4();
            m.m00 = (1f - 2f * (yy + zz)) * s.x; m.m01 = 2f * (xy - wz) * s.y; m.m02 = 2f * (xz + wy) * s.z; m.m03 = pos.x;
            m.m10 = 2f * (xy + wz) * s.x; m.m11 = (1f - 2f * (xx + zz)) * s.y; m.m12 = 2f * (yz - wx) * s.z; m.m13 = pos.y;
            m.m20 = 2f * (xz - wy) * s.x; m.m21 = 2f * (yz + wx) * s.y; m.m22 = (1f - 2f * (xx + yy)) * s.z; m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }

        public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) => this = TRS(pos, q, s);

        public static Matrix4x4 Translate(Vector3 vector) => TRS(vector, Quaternion.identity, Vector3.one);
        public static Matrix4x4 Rotate(Quaternion q) => TRS(Vector3.zero, q, Vector3.one);
        public static Matrix4x4 Scale(Vector3 vector) => TRS(Vector3.zero, Quaternion.identity, vector);

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var r = new Matrix4x4();
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                {
                    float sum = 0f;
                    for (int k = 0; k < 4; k++)
                        sum += a[row, k] * b[k, col];
                    r[row, col] = sum;
                }
            return r;
        }

        public static Vector4 operator *(Matrix4x4 m, Vector4 v) => new Vector4(
            m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
            m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
            m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
            m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);

        public Vector3 MultiplyPoint(Vector3 p)
        {
            var v = this * new Vector4(p.x, p.y, p.z, 1f);
            // A w of zero is treated as 1 here, so the product's x, y and z come back undivided.
            // Unity multiplies by 1 / w without that check, which gives infinities or NaN.
            float w = v.w == 0f ? 1f : v.w;
            return new Vector3(v.x / w, v.y / w, v.z / w);
        }

        public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
            m00 * p.x + m01 * p.y + m02 * p.z + m03,
            m10 * p.x + m11 * p.y + m12 * p.z + m13,
            m20 * p.x + m21 * p.y + m22 * p.z + m23);

        public Vector3 MultiplyVector(Vector3 v) => new Vector3(
            m00 * v.x + m01 * v.y + m02 * v.z,
            m10 * v.x + m11 * v.y + m12 * v.z,
            m20 * v.x + m21 * v.y + m22 * v.z);

        public Matrix4x4 transpose
        {
            get
            {
                var r = new Matrix4x4();
                for (int row = 0; row < 4; row++)
                    for (int col = 0; col < 4; col++)
                        r[row, col] = this[col, row];
                return r;
            }
        }

        public Matrix4x4 inverse => Inverse(this);

        /// <summary>Gauss-Jordan inverse; a singular matrix gives the zero matrix, as Unity does.</summary>
        public static Matrix4x4 Inverse(Matrix4x4 m)
        {
            var a = new double[4, 8];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                    a[r, c] = m[r, c];
                a[r, r + 4] = 1.0;
            }
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                if (Math.Abs(a[pivot, col]) < 1e-12)
                    return zero;
                if (pivot != col)
                    for (int c = 0; c < 8; c++)
                        (a[col, c], a[pivot, c]) = (a[pivot, c], a[col, c]);
                double d = a[col, col];
                for (int c = 0; c < 8; c++)
                    a[col, c] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == col)
                        continue;
                    double f = a[r, col];
                    if (f == 0.0)
                        continue;
                    for (int c = 0; c < 8; c++)
                        a[r, c] -= f * a[col, c];
                }
            }
            var inv = new Matrix4x4();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    inv[r, c] = (float)a[r, c + 4];
            return inv;
        }

        public Vector3 lossyScale => new Vector3(GetColumn(0).magnitude, GetColumn(1).magnitude, GetColumn(2).magnitude);

        public Quaternion rotation
        {
            get
            {
                var s = lossyScale;
                var r = new Vector3(m00, m10, m20) / (s.x == 0f ? 1f : s.x);
                var u = new Vector3(m01, m11, m21) / (s.y == 0f ? 1f : s.y);
                var f = new Vector3(m02, m12, m22) / (s.z == 0f ? 1f : s.z);
                return Quaternion.FromBasis(r, u, f);
            }
        }

        /// <summary>
        /// == here compares all sixteen floats exactly. Unity compares the columns with Vector4's
        /// ==, which lets tiny differences count as equal.
        /// </summary>
        public static bool operator ==(Matrix4x4 a, Matrix4x4 b) => a.Equals(b);
        public static bool operator !=(Matrix4x4 a, Matrix4x4 b) => !a.Equals(b);

        public bool Equals(Matrix4x4 other)
        {
            for (int i = 0; i < 16; i++)
                if (this[i] != other[i])
                    return false;
            return true;
        }

        public override bool Equals(object other) => other is Matrix4x4 m && Equals(m);

        public override int GetHashCode()
        {
            int h = 0;
            for (int i = 0; i < 16; i++)
                h = h * 31 + this[i].GetHashCode();
            return h;
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            for (int r = 0; r < 4; r++)
                sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}",
                    this[r, 0], this[r, 1], this[r, 2], this[r, 3]));
            return sb.ToString();
        }
    }
}
