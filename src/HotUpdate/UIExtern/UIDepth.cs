/*
 * Places the particle systems and meshes under a UI prefab either inside the Canvas or above it.
 * At Depth 0, SetDepth adds UIParticle and UIMesh components so they draw as UI, and records the
 * ones it added. Above 0, it disables those components and gives every child Renderer the parent
 * Canvas's sorting order plus Depth and the Canvas's layer. As an IClippable it registers with a
 * parent RectMask2D and writes the mask rect into copied materials. Awake makes the copies, the
 * first Update after each enable applies the depth, OnDisable removes the added components, and
 * OnDestroy destroys the copies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AOT;
using Coffee.UIExtensions;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 脚本挂载在UI的预制体上, depth范围0-100
    /// Depth=0时粒子和模型内嵌到Canvas中, Depth>0时按值显示在当前Canvas上层
    /// </summary>
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class UIDepth : MonoBehaviour, IClippable
    {
        /// <summary>
        /// The Range limits only inspector edits; Depth is read by CheckMaterials, Update, ReBuild
        /// and SetClipToMaterial.
        /// </summary>
        [Tooltip("Depth=0内嵌到Canvas中, Depth>0显示在当前Canvas上层")] [Range(0, 100)]
        public int Depth = DEFAULT;

        /// <summary>
        /// Holds only the UIParticle components this script added at Depth 0; OnDisable destroys
        /// these together with their CanvasRenderers.
        /// </summary>
        private readonly List<UIParticle> particlesList = new List<UIParticle>();

        /// <summary>
        /// Holds the UIMesh components added to mesh renderers at Depth 0, handled in the same way.
        /// </summary>
        private readonly List<UIMesh> meshList = new List<UIMesh>();

        //是否设置层级成功
        private bool isSetDepth = false;
        /// <summary>
        /// The RectMask2D this component is registered with; UpdateClipParent compares against it
        /// to unregister when the mask changes.
        /// </summary>
        private RectMask2D parentMask;
        public RectTransform rectTransform
        {
            // The RectTransform is cached on first access, so GetComponent runs only while the
            // cache is null.
            get { return mRectTransform != null ? mRectTransform : mRectTransform = GetComponent<RectTransform>(); }
        }
        GameObject IClippable.gameObject
        {
            get { return gameObject; }
        }

        private RectTransform mRectTransform;
        /// <summary>
        /// Last mask rect pushed to the materials, kept in canvas space; an equal incoming rect
        /// skips the material update.
        /// </summary>
        private Rect clipRect;
        
        private static readonly int _CLIPRECT = Shader.PropertyToID("_ClipRect");
        /// <summary>
        /// Shader keyword enabled on every material copy and switched off in Update when no mask is
        /// found.
        /// </summary>
        private static readonly string _UNITY_UI_CLIP_RECT = "DEPTH_UNITY_UI_CLIP_RECT";
        
        /// <summary>
        /// Copies of renderer materials made by SetMaterials; this component owns them and destroys
        /// them in OnDestroy.
        /// </summary>
        private List<Material> materials;
        private Renderer[] renderers;
        /// <summary>
        /// Never reset, so material copies are made at most once per component.
        /// </summary>
        private bool setMaterialComplete = false;
        /// <summary>
        /// Starting Depth for newly added components.
        /// </summary>
        public static readonly int DEFAULT = 10;

        /// <summary>
        /// 只调用一次
        /// </summary>
        private void Awake()
        {
            // Copies the materials early when Depth > 0, before a mask can send a clip rect.
            CheckMaterials();
        }

        private void OnEnable()
        {
            // Check counts this component too, so it fails only when another UIDepth exists below
            // this one; the component then disables itself.
            if (!Check())
            {
                LogUtil.LogError("不允许嵌套UIDepth");
                this.enabled = false;
            }
        }

        private void OnDisable()
        {
            // Removes only the components this script recorded; Clear below also removes any other
            // UIParticle or UIMesh in the subtree.
            foreach (var particle in particlesList)
            {
                if (particle)
                {
                    CanvasRenderer canvasRenderer = particle.GetComponent<CanvasRenderer>();
                    DisposeObject(particle);
                    DisposeObject(canvasRenderer);
                }
            }

            foreach (var mesh in meshList)
            {
                if (mesh)
                {
                    CanvasRenderer canvasRenderer = mesh.GetComponent<CanvasRenderer>();
                    DisposeObject(mesh);
                    DisposeObject(canvasRenderer);
                }
            }

            particlesList.Clear();
            meshList.Clear();
            Clear();
            // Clearing the flag makes the first Update after re-enabling apply the depth again.
            isSetDepth = false;

            // Unregisters from the enclosing mask so it stops sending clip rects to a disabled
            // component.
            RectMask2D rectMask2D = MaskUtilities.GetRectMaskForClippable(this);
            if (rectMask2D)
            {
                rectMask2D.RemoveClippable(this);
            }
        }

        private Canvas canvas;

        private void OnDestroy()
        {
            if (materials != null)
            {
                foreach (var m in materials)
                {
                    // Destroys only the copies SetMaterials made, not the shared originals they
                    // were cloned from.
                    DisposeObject(m);
                }
            }

            materials?.Clear();
            renderers = null;
            parentMask = null;
            canvas = null;
        }

        /// <summary>
        /// 尚未设置层级时设置一次Depth
        /// </summary>
        void Update()
        {
            if (!isSetDepth)
            {
                CheckMaterials();
                SetDepth(Depth);
                // Without a RectMask2D parent, the clip keyword is turned off on the copies so
                // nothing is clipped; with one, RecalculateClipping registers this component so
                // the mask starts sending rects.
                if (MaskUtilities.GetRectMaskForClippable(this) == null)
                {
                    if (materials != null)
                    {
                        foreach (var t in materials)
                        {
                            t.DisableKeyword(_UNITY_UI_CLIP_RECT);
                        }
                    }
                }
                else
                {
                    RecalculateClipping();
                }

                isSetDepth = true;
            }
        }

        /// <summary>
        /// 重新设置Depth
        /// </summary>
        public void ReBuild()
        {
            // Unlike Update, ReBuild makes no material copies and leaves clipping alone; it only
            // clears the added components and applies Depth again.
            isSetDepth = false;
            Clear();
            SetDepth(Depth);
            isSetDepth = true;
        }

        //清除脚本
        public void Clear()
        {
            // Inactive children are searched too, and every UIParticle and UIMesh found is removed
            // with the CanvasRenderer on its object, whether or not this script added it.
            UIParticle[] addParticles = gameObject.GetComponentsInChildren<UIParticle>(true);
            UIMesh[] addMeshes = gameObject.GetComponentsInChildren<UIMesh>(true);

            foreach (var item in addParticles)
            {
                CanvasRenderer canvasRenderer = item.GetComponent<CanvasRenderer>();
                DisposeObject(item);
                DisposeObject(canvasRenderer);
            }

            foreach (var item in addMeshes)
            {
                CanvasRenderer canvasRenderer = item.GetComponent<CanvasRenderer>();
                DisposeObject(item);
                DisposeObject(canvasRenderer);
            }

            particlesList.Clear();
            meshList.Clear();
        }

        //检查嵌套
        public bool Check()
        {
            // The array includes this component, so a length of 1 means no UIDepth sits below it.
            UIDepth[] uiParticle = gameObject.GetComponentsInChildren<UIDepth>(true);
            return uiParticle.Length <= 1;
        }

        /// <summary>
        /// 根据传入的值设置深度
        /// </summary>
        public void SetDepth(int depth)
        {
            bool enable = true;
            // Inactive children are included, so disabled particle systems are prepared as well.
            ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            UIParticle addParticle = null;

            if (depth == 0)
            {
                foreach (var item in particleSystems)
                {
                    addParticle = item.GetComponent<UIParticle>();
                    if (!addParticle)
                    {
                        addParticle = item.gameObject.AddComponent<UIParticle>();
                        // An existing CanvasRenderer is reused; one is added only when missing.
                        if (!item.gameObject.TryGetComponent(out CanvasRenderer canvasRenderer))
                        {
                            canvasRenderer = item.gameObject.AddComponent<CanvasRenderer>();
                        }

                        addParticle.raycastTarget = false;
                        // These flags keep the components added at runtime out of saved scenes and
                        // builds, which matters because the class also runs in edit mode.
                        canvasRenderer.hideFlags = addParticle.hideFlags =
                            HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild;
                        if (!enable)
                        {
                            addParticle.enabled = false;
                        }

                        // Only newly added components are recorded, so OnDisable leaves
                        // pre-existing UIParticle components in place.
                        particlesList.Add(addParticle);
                    }
                    else
                    {
                        // Existing components are re-enabled because a previous pass with Depth >
                        // 0 disables them.
                        addParticle.enabled = true;
                    }
                }

                MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>(true);
                if (meshRenderers != null && meshRenderers.Length > 0)
                {
                    foreach (var item in meshRenderers)
                    {
                        UIMesh uiMesh = item.GetComponent<UIMesh>();

                        if (!uiMesh)
                        {
                            uiMesh = item.gameObject.AddComponent<UIMesh>();
                            // The mesh object's CanvasRenderer gets the same save-suppressing
                            // flags as the new UIMesh.
                            item.gameObject.GetComponent<CanvasRenderer>().hideFlags =
                                uiMesh.hideFlags = HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild;
                            uiMesh.raycastTarget = false;
                            if (!enable)
                            {
                                uiMesh.enabled = false;
                            }

                            meshList.Add(uiMesh);
                        }
                        else
                        {
                            uiMesh.enabled = true;
                        }
                    }
                }
            }
            else
            {
                foreach (var item in particleSystems)
                {
                    addParticle = item.GetComponent<UIParticle>();
                    if (addParticle)
                    {
                        // Above the canvas, the particles must not also draw as UI, so existing
                        // UIParticle components are disabled but kept for a later return to Depth
                        // 0.
                        addParticle.enabled = false;
                    }
                }

                // The parent canvas is cached on first use, and SetClipRect checks this cache
                // before applying any clipping.
                Canvas parentCanvas = canvas != null ? canvas : canvas = GetParentCanvas();
                if (parentCanvas)
                {
                    int layer = parentCanvas.gameObject.layer;
                    // For example, a canvas sortingOrder of 100 with Depth 10 gives every child
                    // renderer order 110 and the canvas's layer.
                    int orderLayer = parentCanvas.sortingOrder + depth;

                    // 设置层级动态加载模型与粒子
                    Renderer[] allRenderers = gameObject.GetComponentsInChildren<Renderer>(true);
                    if (allRenderers != null && allRenderers.Length > 0)
                    {
                        foreach (var item in allRenderers)
                        {
                            item.sortingOrder = orderLayer;
                            item.gameObject.layer = layer;

                            // UIMesh is disabled so the mesh is drawn by its own Renderer at the
                            // new order, not as UI.
                            var tempMesh = item.GetComponent<UIMesh>();
                            if (tempMesh)
                            {
                                tempMesh.enabled = false;
                            }
                        }
                    }
                }
            }
        }

        public void RecalculateClipping()
        {
            UpdateClipParent();
            CheckMaterials();
        }

        public void Cull(Rect clipRect, bool validRect)
        {
        }

        public void SetClipRect(Rect value, bool validRect)
        {
            // The canvas is first cached by SetDepth's Depth > 0 branch, so clip rects that arrive
            // before that pass are ignored.
            if (this.canvas == null)
            {
                return;
            }
            
            SetClipToMaterial(value, validRect);
        }

        public void SetClipSoftness(Vector2 clipSoftness)
        {
        }

        private void CheckMaterials()
        {
            // Copies are made only when Depth > 0 and only once; at Depth 0 the renderers keep
            // their shared materials.
            if (!setMaterialComplete && Depth > 0)
            {
                SetMaterials();
            }
        }

        private void SetMaterials()
        {
            renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            materials = new List<Material>(renderers.Length);
            if (renderers != null && renderers.Length > 0)
            {
                foreach (var item in renderers)
                {
                    if (item.sharedMaterial)
                    {
                        // Each renderer gets its own copy so the clip values never change the
                        // shared material asset; HideAndDontSave keeps the copy hidden and
                        // unsaved.
                        Material material = new Material(item.sharedMaterial)
                        {
                            hideFlags = HideFlags.HideAndDontSave
                        };
                        material.EnableKeyword(_UNITY_UI_CLIP_RECT);
                        materials.Add(material);
                        // Renderers with no material are skipped and get no copy.
                        item.sharedMaterial = material;
                    }
                }
            }

            setMaterialComplete = true;
        }

        private Canvas GetParentCanvas()
        {
            // The walk starts at this object, so a Canvas on the same object wins over any
            // parent's Canvas.
            for (Transform trans = transform; trans; trans = trans.parent)
            {
                var canvas = trans.GetComponent<Canvas>();
                if (canvas)
                {
                    return canvas;
                }
            }

            return null;
        }
        
        private void DisposeObject(Object obj)
        {
            Destroy(obj);
        }

        private void SetClipToMaterial(Rect clipRect, bool validRect)
        {
            if (Depth > 0)
            {
                // Repeated rects are skipped, so the materials are rewritten only when the mask
                // moves or resizes.
                if (this.clipRect.Equals(clipRect))
                {
                    return;
                }

                this.clipRect.Set(clipRect.x, clipRect.y, clipRect.width, clipRect.height);
                Canvas parentCanvas = canvas != null ? canvas : canvas = GetParentCanvas();
                // 这一段是为了区分UI的提示是否显示, 以免canvas被隐藏时报错
                if (!parentCanvas)
                {
                    return;
                }

                // The mask rect is in the canvas's local space, and the canvas matrix turns its
                // corners into world space. For example, a canvas at the origin scaled by 0.01
                // turns x -100, y -50, width 200, height 100 into (-1, -0.5) and (1, 0.5).
                Matrix4x4 localToWorldMatrix = parentCanvas.transform.localToWorldMatrix;
                Vector3 bl = localToWorldMatrix.MultiplyPoint(new Vector2(clipRect.x, clipRect.y));
                Vector3 tr = localToWorldMatrix.MultiplyPoint(new Vector2(clipRect.xMax, clipRect.yMax));
                // Copies may not exist yet if Depth was 0 in Awake and was raised later.
                if (!setMaterialComplete)
                {
                    SetMaterials();
                }

                foreach (var t in materials)
                {
                    // Packed as (minX, minY, maxX, maxY) in world space.
                    t.SetVector(_CLIPRECT, new Vector4(bl.x, bl.y, tr.x, tr.y));
                }
            }
        }

        private void UpdateClipParent()
        {
            // When inactive the new parent is null, which also removes the registration with the
            // old mask.
            var newParent = !isActiveAndEnabled ? null : MaskUtilities.GetRectMaskForClippable(this);

            // if the parent has changed unregister from the old parent
            if (parentMask != null)
            {
                // Also unregisters when the same mask is still the parent but has become inactive.
                if (newParent != parentMask || !newParent.IsActive())
                {
                    parentMask.RemoveClippable(this);
                }
            }

            if (newParent != null && newParent.IsActive())
            {
                newParent.AddClippable(this);
            }

            // Stored even when it is null or inactive, so the next call compares against it.
            parentMask = newParent;
        }
    }
}
