/*
 * Clips particle and mesh effects to a UI rectangle by writing the rectangle's world-space bounds
 * into each child renderer's "_Area" shader vector. SetParm must be called with the clipping
 * RectTransform and its canvas transform. It gathers the materials, derives the half-size from
 * sizeDelta times the canvas scale, and writes the area once, so later movement of the rectangle
 * is not reflected.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.UIExtern
{

    public class EffectClip : MonoBehaviour
    {
        private RectTransform  rectTrans;
        private Transform canvas;

        private float halfWidth = 0;
        private float halfHeight = 0;

        private float canvasScale= 0;
        private readonly List<Material> materialList = new List<Material>();

        public void SetParm(RectTransform _rectTrans,Transform _cancas)
        {
            rectTrans = _rectTrans;
            canvas = _cancas;
            ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
            for (int i = 0, count = particleSystems.Length; i < count; i++)
            {
                // Renderer.material returns a per-renderer instance, so setting _Area does not
                // change the shared material asset.
                var m = particleSystems[i].GetComponent<Renderer>().material;
                
                // materialList is never cleared, so each SetParm call appends the materials again.
                materialList.Add(m);
            }

            MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();

            for (int i = 0, count = meshRenderers.Length; i < count; i++)
            {
                var m = meshRenderers[i].material;
                materialList.Add(m);
            }
            // Only the canvas x scale is used, for both width and height.
            canvasScale = canvas.localScale.x;
            // Example: sizeDelta 400x200 with canvas scale 0.01 gives half-sizes 2 and 1.
            halfWidth = rectTrans.sizeDelta.x * 0.5f * canvasScale;
            halfHeight = rectTrans.sizeDelta.y * 0.5f * canvasScale;
            var pos = CalculateArea(rectTrans.position);
            for (int i = 0, count = materialList.Count; i < count; i++)
            {
                var m = materialList[i];
                m.SetVector("_Area",pos);
            }
        }

        /// <summary>
        /// Packs (minX, minY, maxX, maxY) around the given position, treated as the centre.
        /// Example: position (1, 0) with half-sizes 2 and 1 gives (-1, -1, 3, 1).
        /// </summary>
        private Vector4 CalculateArea(Vector3 position)
        {
            Vector4 pos = new Vector4()
            {
                x = position.x - halfWidth,
                y = position.y - halfHeight,
                z = position.x + halfWidth,
                w = position.y + halfHeight
            };
            return pos;
        }
    }
}
