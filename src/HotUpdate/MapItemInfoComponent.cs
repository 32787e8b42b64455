/*
 * A component holding three renderer and mesh-filter pairs labelled High, Middle and Low. It also
 * holds a MapItemInfoType flag that defaults to StaticGpuInstance, plus four distance and size
 * values clamped by inspector Range attributes.
 */
using System;
using UnityEngine;

namespace HotUpdate
{
    public class MapItemInfoComponent : FixComponentFixtureBase
    {
        public Renderer HighRenderer;
        public MeshFilter HighMeshFilter;

        public Renderer MiddleRenderer;
        public MeshFilter MiddleMeshFilter;

        public Renderer LowRenderer;
        public MeshFilter LowMeshFilter;

        public MapItemInfoType Flag = MapItemInfoType.StaticGpuInstance;

        [UnityEngine.Range(0, 1000)] public float EyeDistance = 30;

        [UnityEngine.Range(0, 10)] public float Size = 5;

        [UnityEngine.Range(0, 1000)] public float LodStart = 40;

        [UnityEngine.Range(0, 1000)] public float LodEnd = 120;
    }
}
