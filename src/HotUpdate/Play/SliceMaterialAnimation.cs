/*
 * Extends SliceAnimation by adding two material copies to a skinned mesh while it runs. Run saves
 * the renderer's shared materials and appends fresh copies of inOutMaterial and loopMaterial, and
 * Update feeds the copies the renderer's position, size and fresnel colours each frame. OnDisable
 * puts the saved array back. In edit mode, enabling reads both colours from the source materials
 * into the hidden fields.
 */
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    [ExecuteInEditMode]
    public class SliceMaterialAnimation : SliceAnimation
    {
        private static readonly int WORLD_OFFSET = Shader.PropertyToID("_WorldOffset");
        private static readonly int FRESNEL_COLOR = Shader.PropertyToID("_FresnelColor");
        private static readonly int SIZE = Shader.PropertyToID("_Size");
        public SkinnedMeshRenderer mRenderer;
        public Material inOutMaterial;
        public Material loopMaterial;


        [HideInInspector]
        public float size = 1.0f;

        [HideInInspector]
        public Color inOutFresnelColor;
        [HideInInspector]
        public Color LoopFresnelColor;

        private Material[] originalMaterial;
        private Material curInOutMaterial;
        private Material curLoopMaterial;

        protected override void OnEnable()
        {
            base.OnEnable();
            if(!Application.isPlaying)
            {
                if(inOutMaterial && loopMaterial)
                {
                    inOutFresnelColor = inOutMaterial.GetColor(FRESNEL_COLOR);
                    LoopFresnelColor = loopMaterial.GetColor(FRESNEL_COLOR);
                }
            }
        }
        protected override void Update()
        {
            base.Update();
            if (running && isActiveAndEnabled)
            {
                // Only the in-out copy is checked, because Run creates both copies together.
                if(curInOutMaterial)
                {
                    curInOutMaterial.SetVector(WORLD_OFFSET, mRenderer.gameObject.transform.position);
                    curInOutMaterial.SetFloat(SIZE, size);
                    curInOutMaterial.SetColor(FRESNEL_COLOR, inOutFresnelColor);
                    curLoopMaterial.SetColor(FRESNEL_COLOR, LoopFresnelColor);
                }
            }     
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (originalMaterial != null && mRenderer)
            {
                mRenderer.sharedMaterials = originalMaterial;
                // Clearing the saved array lets the next Run attach new copies.
                originalMaterial = null;
            }
        }

        public override void Run()
        {
            base.Run();
            // A saved array means the extra materials are already attached, so a second Run before
            // OnDisable does not stack more copies.
            if(originalMaterial != null)
            {
                return;
            }
            if(!mRenderer)
            {
                return;
            }
            // Samples time zero before swapping materials so the mesh starts at the clip's first
            // pose.
            Sample(0);
            originalMaterial = mRenderer.sharedMaterials;
            int originalMaterialNum = originalMaterial.Length;
            Material[] sharedMaterials = new Material[originalMaterialNum + 2];
            Array.Copy(originalMaterial, sharedMaterials, originalMaterial.Length);
            curInOutMaterial = new Material(inOutMaterial);
            curLoopMaterial = new Material(loopMaterial);
            sharedMaterials[originalMaterialNum] = curInOutMaterial;
            sharedMaterials[originalMaterialNum + 1] = curLoopMaterial;
            mRenderer.sharedMaterials = sharedMaterials;
        }
    }
}
