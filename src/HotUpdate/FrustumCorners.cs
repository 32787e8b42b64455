/*
 * Holds a frustum's near-plane and far-plane corner points as two arrays.
 */
using AOT;
using UnityEngine;

namespace HotUpdate
{
    public struct FrustumCorners
    {
        public Vector3[] NearCorners;
        public Vector3[] FarCorners;
    }
}
