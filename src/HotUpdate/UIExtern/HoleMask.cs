/*
 * Mask subclass used as a click filter: raycasts hit it everywhere except inside enabled
 * CustomStencilImage rects, where clicks pass through to UI beneath. GetModifiedMaterial returns
 * null instead of the base material.
 */
using UnityEngine;
using UnityEngine.UI;
using Component = UnityEngine.Component;

namespace HotUpdate.UIExtern
{
    [AddComponentMenu("UI/Mask", 13)]
    [ExecuteAlways]
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class HoleMask : UnityEngine.UI.Mask
    {
        public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return true;
            //返回true为点击到mask，透漏到下层
            //返回flase点击不到下层mask
            CustomStencilImage[] stencils = GameObject.FindObjectsOfType<CustomStencilImage>();

            for (int i = 0; i < stencils.Length; i++)
            {
                // Any enabled stencil containing the point makes this mask miss, letting the click
                // through.
                if (stencils[i].enabled && RectTransformUtility.RectangleContainsScreenPoint(
                        stencils[i].transform as RectTransform,
                        sp, eventCamera))
                    return false;
            }

            return true;
        }

        public override Material GetModifiedMaterial(Material baseMaterial)
        {
            return null;
        }
    }
}
