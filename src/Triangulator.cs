/*
 * Splits a simple polygon, given as ordered 2D points, into triangles by ear clipping and returns
 * vertex indices in groups of three. Triangulate uses the signed Area to order the working index
 * list counter-clockwise, then walks that ring. Snip accepts a corner as an ear when it is convex
 * and contains no other remaining vertex, which it tests with InsideTriangle.
 */
using System.Collections.Generic;
using UnityEngine;

public class Triangulator
{
    private List<Vector2> m_points = new List<Vector2>();

    public Triangulator(Vector2[] points)
    {
        m_points = new List<Vector2>(points);
    }

    public int[] Triangulate()
    {
        List<int> indices = new List<int>();

        int n = m_points.Count;
        if (n < 3)
            return indices.ToArray();

        // V holds the remaining polygon indices in counter-clockwise order; with a negative or
        // zero area, the input order is reversed.
        int[] V = new int[n];
        if (Area() > 0f)
        {
            for (int v = 0; v < n; v++)
                V[v] = v;
        }
        else
        {
            for (int v = 0; v < n; v++)
                V[v] = (n - 1) - v;
        }

        int count = n;
        // nv counts tries without finding an ear. After 2*count misses, the triangles found so far
        // are returned.
        int nv = 2 * count;
        int v1 = count - 1;
        while (count > 2)
        {
            if ((nv--) <= 0)
                return indices.ToArray();

            // u, v1 and w are three consecutive ring positions, wrapping at count, and they
            // advance by one each pass.
            int u = v1;
            if (count <= u)
                u = 0;

            v1 = u + 1;
            if (count <= v1)
                v1 = 0;

            int w = v1 + 1;
            if (count <= w)
                w = 0;

            if (Snip(u, v1, w, count, V))
            {
                int a = V[u];
                int b = V[v1];
                int c = V[w];

                indices.Add(a);
                indices.Add(b);
                indices.Add(c);

                // Removing the ear tip shifts the rest of V down. A polygon of n points yields n-2
                // triangles, so a square gives 6 indices.
                for (int s = v1, t = v1 + 1; t < count; s++, t++)
                    V[s] = V[t];
                count--;

                nv = 2 * count;
            }
        }

        // Reversing the list flips each triangle's winding, from (a,b,c) to (c,b,a), as well as
        // the order of the triangles.
        indices.Reverse();
        return indices.ToArray();
    }

    private float Area()
    {
        int n = m_points.Count;
        float A = 0f;
        // Shoelace formula, which is positive for counter-clockwise points in a y-up plane.
        for (int p = n - 1, q = 0; q < n; p = q++)
        {
            Vector2 pVal = m_points[p];
            Vector2 qVal = m_points[q];
            A += pVal.x * qVal.y - qVal.x * pVal.y;
        }

        return A * 0.5f;
    }

    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector2 A = m_points[V[u]];
        Vector2 B = m_points[V[v]];
        Vector2 C = m_points[V[w]];

        // Cross product of AB and AC. Values below Epsilon mean a reflex or collinear corner,
        // which cannot be an ear.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;

        for (p = 0; p < n; p++)
        {
            if (p == u || p == v || p == w)
                continue;

            Vector2 P = m_points[V[p]];

            if (InsideTriangle(A, B, C, P))
                return false;
        }

        return true;
    }

    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float abx = C.x - B.x;
        float aby = C.y - B.y;
        float bcx = A.x - C.x;
        float bcy = A.y - C.y;
        float cax = B.x - A.x;
        float cay = B.y - A.y;

        float apx = P.x - A.x;
        float apy = P.y - A.y;

        float bpx = P.x - B.x;
        float bpy = P.y - B.y;

        float cpx = P.x - C.x;
        float cpy = P.y - C.y;

        float bcpCross = abx * bpy - aby * bpx;
        float caaCross = cax * apy - cay * apx;
        float abpCross = bcx * cpy - bcy * cpx;

        // With ABC counter-clockwise, P is inside or on an edge when all three edge cross products
        // are non-negative.
        return (bcpCross >= 0f && abpCross >= 0f && caaCross >= 0f);
    }
}
