/*
 * Manages a unit's visual model: it loads a prefab asynchronously, instantiates it, places and
 * orients it, and tears it down again. A load goes from LoadEx to the asset callback, then to
 * InitObject, and when the animator reports back it ends in OnAnimatorLoaded. InitObject applies
 * the stored layer, scale, facing, position, selection collider, shadow and deferred model
 * effects, and it tells the unit's mount, pendants and animator that a model exists. Position,
 * facing and layer are cached in fields, so they can be set before a model arrives and are
 * reapplied once it does. Release clears the body's state so it can be given to another unit
 * through Init.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System;
using UnityEngine.Rendering;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;
using Transform = UnityEngine.Transform;
using HotUpdate.Asset;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// Position and facing setters always update the cached vectors, and they write to a Transform
    /// only when one exists. IsLoaded turns true only after both the model has been instantiated
    /// and the animator binding has completed.
    /// </summary>
    public class UnitBody : IUnitBody
    {
        public UnitBase Unit { get; private set; }
        public virtual Transform EffectiveMoveTrans { get { return transform; } }
        protected virtual Transform Parent => Container.UnitRoot;

        public bool ReleaseAssetAtInactive { get; private set; } = true;
        public string AssetPath { get; private set; } = string.Empty;

        public bool IsSpine { get; private set; }
        public Transform SpineTrans { get; private set; }
        public int Layer { get; private set; }

        public Action<IUnitBody> OnValiateForward { get; set; }
        public Action<IUnitBody> OnValidatePosition { get; set; }

        public Vector3 Forward3D => forward3d;
        public Vector2 Forward2D => forward2d;
        public float Angle
        {
            get
            {
                // Reads the model's yaw in degrees, and returns 0 while no model is instantiated.
                return transform ? transform.rotation.eulerAngles.y : 0;
            }
        }
        public Vector2 Position2D => position2d;
        public Vector3 Position3D => position3d;

        public Transform Trans { get { return transform; } }
        /// <summary>
        /// loadedCount is incremented once in InitObject and once in OnAnimatorLoaded, so a value
        /// of 2 means both stages are done.
        /// </summary>
        public bool IsLoaded => loadedCount > 1;
        public bool Actived { get; private set; }

        public Renderer Render { get; private set; }
        /// <summary>
        /// Scale is applied uniformly to the root's localScale. ValidateTransform and the UI Spine
        /// facing flip both read mScale again, so a later refresh keeps this value.
        /// </summary>
        public float Scale
        {
            get { return mScale; }
            set
            {
                if (mScale != value)
                {
                    mScale = value;
                    if (transform)
                    {
                        transform.localScale = Vector3.one * value;
                    }
                }
            }
        }
        public bool SelectEnabled
        {
            get { return mSelectEnabled; }
            set { mSelectEnabled = value; ValidateSelectEnabled(); }
        }
        public bool StaticShadow
        {
            get { return shadowActive; }
            set
            {
                if (value != shadowActive)
                {
                    shadowActive = value;
                    // Turning the shadow off always takes effect at once. Turning it on only loads
                    // the shadow while a model exists and the body is active; otherwise InitObject
                    // loads it later because shadowActive stays true.
                    if (!value || (transform != null && Actived))
                    {
                        ValidateStaticShadow(value);
                    }
                }
            }
        }
        public float StaticShadowScale
        {
            get { return shadowScale; }
            set
            {
                if (value != shadowScale)
                {
                    shadowScale = value;
                    if (shadow != null)
                    {
                        // The scale affects only X and Z and keeps Y at 1. For example, 1.5 gives
                        // (1.5, 1, 1.5), and exactly 1 gives Vector3.one.
                        if (shadowScale == 1)
                        {
                            shadow.localScale = Vector3.one;
                        }
                        else
                        {
                            shadow.localScale = new Vector3(shadowScale, 1, shadowScale);
                        }
                    }
                }
            }
        }

        private System.Action onAssetLoaded;
        /// <summary>
        /// Animator controller name, kept from LoadEx until InitObject passes it to the animator
        /// bind and then clears it.
        /// </summary>
        private string controller;
        private int loadedCount;
        /// <summary>
        /// Handle of the loaded model asset in AssetModule; -1 means no asset is held.
        /// </summary>
        private int assetSer = -1;
        protected float mScale = 1;
        protected Vector2 forward2d = Vector2.right;
        protected Vector3 forward3d = Vector3.right;
        protected Vector2 position2d = Vector2.zero;
        protected Vector3 position3d = Vector3.zero;

        protected bool mSelectEnabled;
        protected Transform transform;
        protected Effect[] modelEffects;
        /// <summary>
        /// Effects requested before any model was instantiated. InitObject plays them once the
        /// model exists.
        /// </summary>
        protected ModelEffectVO[] tempModelEffectData;
        protected Transform shadow;
        protected float shadowScale = 1;
        protected int shadowSer = -1;
        protected bool shadowActive;

        private OcclusionEffect occlusionEffect;
        private bool isUI = false;

        /// <summary>
        /// 设置Unit的激活状态
        ///   releaseAssetAtInactive 表示状态关闭(false)，是否需要释放资源
        /// </summary>
        public virtual void SetActive(bool active, bool releaseAssetAtInactive)
        {
            // The whole method does nothing when the state is unchanged, so repeated calls with
            // the same value cost nothing.
            if (Actived != active)
            {
                if (!active) { ReleaseAssetAtInactive = releaseAssetAtInactive; }
                Actived = active;
                // Actived is updated before these calls so the animator, mount and pendants read
                // the new state. The mount's ValidateActive also checks ReleaseAssetAtInactive,
                // which is set just above.
                Unit.Animator?.ValidateActive();
                Unit.Mount?.ValidateActive();
                Unit.Pendants?.ValidateActive();
                if (active == false)
                {
                    if (releaseAssetAtInactive)
                    {
                        // With release requested, the asset handle, shadow, effects and instance
                        // are all freed. This method does not reload anything when the body is
                        // activated again.
                        if (assetSer != -1)
                        {
                            Singleton<AssetModule>.Ins.Release(assetSer);
                            assetSer = -1;
                        }
                        AssetPath = string.Empty;
                        ValidateStaticShadow(false);
                        UnShowModelEffect();
                        ReleaseObject();
                    }
                    else
                    {
                        // Without release, the instances are only hidden, so they can be shown
                        // again without a new load.
                        if (transform) GameObjectUtil.SetActive(transform, false);
                        if (shadow) GameObjectUtil.SetActive(shadow, false);
                    }
                }
                else
                {
                    if (transform) GameObjectUtil.SetActive(transform, true);
                    if (shadow) GameObjectUtil.SetActive(shadow, true);
                }
            }
        }
        /// <summary>
        /// The layer is pushed to the mount, model, shadow, pendants and every model effect, so
        /// everything tied to the unit renders on the same layer.
        /// </summary>
        public void SetLayer(int value)
        {
            if (Layer != value)
            {
                Layer = value;
                Unit.Mount?.SetLayer(value);
                if (transform) ValidateLayer(transform);
                if (shadow) ValidateLayer(shadow);
                Unit.Pendants?.SetLayer(value);
                if (modelEffects != null)
                {
                    for (int i = modelEffects.Length - 1; i >= 0; i--)
                    {
                        modelEffects[i].SetLayer(value);
                    }
                }
            }
        }
        /// <summary>
        /// Reattaches the model to Parent and resets its local pose, then reapplies the cached
        /// scale, facing and position. UnitMount calls it when its own object appears or is
        /// destroyed, so the body is refreshed at those points.
        /// </summary>
        public void ValidateTransform()
        {
            if (!transform) { return; }
            transform.SetParent(Parent);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one * mScale;
            EffectiveMoveTrans.forward = forward3d;
            ValidatePosition(true);
        }
        public void SetStaticShadowPosition(Vector3 pos)
        {
            if (shadow)
            {
                // Only X and Z of the given point are used, and MapTools turns them into the 3D
                // shadow position.
                shadow.position = MapTools.ToPosition3D(pos.x, pos.z);
            }
        }
        public virtual void Init(UnitBase unit)
        {
            // A unit that was not released is only logged; the new unit replaces it anyway.
            if (Unit != null) { LogUtil.LogError("此UnitComponent未进行释放"); }
            Unit = unit;
        }
        /// <summary>
        /// Returns false when no unit is bound, which makes a second Release a no-op.
        /// </summary>
        public virtual bool Release()
        {
            if (Unit == null) { return false; }

            if (assetSer != -1)
            {
                Singleton<AssetModule>.Ins.Release(assetSer);
                assetSer = -1;
            }
            AssetPath = string.Empty;
            controller = string.Empty;
            ValidateStaticShadow(false);
            UnShowModelEffect();
            ReleaseObject();

            Layer = 0;
            mScale = 1;
            Actived = false;
            loadedCount = 0;
            mSelectEnabled = false;
            onAssetLoaded = null;
            ReleaseAssetAtInactive = true;
            shadowActive = false;
            forward3d = Vector3.right;
            forward2d = Vector2.right;
            OnValiateForward = null;
            OnValidatePosition = null;
            occlusionEffect = null;
            // Unit is cleared last because ReleaseObject above still reads Unit.Pendants and
            // Unit.Animator.
            Unit = null;
            return true;
        }

        protected virtual void InitObject(GameObject asset)
        {
            // This is the first of the two loadedCount increments, so ShowModelEffect stops
            // deferring from here on.
            loadedCount++;
            transform = GameObject.Instantiate(asset).transform;
            GameObjectUtil.SetActive(transform, Actived);
            transform.gameObject.name = $"{Unit.Type}_{Unit.Guid}";
            transform.SetIncludeChildrenInSearchBinder(true);
            // A UI Spine prefab is driven from its root. A non-UI one uses its first child, which
            // ValidateForward turns and mirrors separately from the root.
            if (IsSpine)
            {
                if (isUI)
                {
                    SpineTrans = transform;
                }
                else
                {
                    SpineTrans = transform.GetChild(0);
                }
            }
            else
            {
                SpineTrans = null;
            }

            // Only the unit flagged IsSelf gets the occlusion material. The OcclusionEffect
            // instance is created once and reused across reloads.
            if (Unit.IsSelf)
            {
                if (occlusionEffect == null)
                {
                    occlusionEffect = new OcclusionEffect();
                }
                occlusionEffect.AddOcclusionMat(transform);
            }
            // Render holds the first Renderer found in the hierarchy, or null when there is none.
            Render = transform.GetComponentInChildren<Renderer>();
            ValidateLayer(transform);
            ValidateTransform();
            ValidateSelectEnabled();
            if (shadowActive)
            {
                ValidateStaticShadow(true);
            }
            // These run after transform is set because the mount's active check requires
            // Body.Trans.
            Unit.Mount?.ValidateActive();
            Unit.Pendants?.Link(UnitPendantType.None);
            Unit.Pendants?.ValidateActive();
            // Without an animator, OnAnimatorLoaded runs at once, so loadedCount still reaches 2
            // and onAssetLoaded still fires.
            if (Unit.Animator != null)
            {
                Unit.Animator.Bind(transform, controller, OnAnimatorLoaded, IsSpine, isUI);
            }
            else
            {
                OnAnimatorLoaded();
            }
            controller = string.Empty;
            // Deferred effects are played last. At that point transform and Layer are final, and
            // loadedCount is already above 0.
            if (tempModelEffectData != null)
            {
                ShowModelEffect(tempModelEffectData);
            }
        }
        /// <summary>
        /// Writes the cached position to the moving transform, refreshes head info and the camera
        /// lock, and then notifies the OnValidatePosition listener.
        /// </summary>
        protected virtual void ValidatePosition(bool transChanged)
        {
            if (EffectiveMoveTrans != null) { EffectiveMoveTrans.position = position3d = Position3D; }
            // After a transform change on an active body, only the head info is refreshed. For
            // ordinary moves, the locker and head-info update run only when the unit is not
            // focused and HeadInfo is not already validating.
            if (transChanged && Actived)
            {
                Unit.HeadInfo?.ValidatePosition(true);
            }
            else if (!Unit.Focused && !HeadInfo.Validating)
            {
                if (Unit.Locked) Singleton<CameraManager>.Ins.UpdateLockerPosition();
                Unit.Data?.ValidateHeadInfo(Singleton<SceneController>.Ins.FocusedPosition);
            }
            OnValidatePosition?.Invoke(this);
        }
        /// <summary>
        /// Detaches pendants, the animator and the occlusion material before destroying the
        /// instance. The fields are cleared even when no instance existed.
        /// </summary>
        protected virtual void ReleaseObject()
        {
            if (transform)
            {
                Unit.Pendants?.UnLink(UnitPendantType.None);
                Unit.Animator?.UnBind();
                occlusionEffect?.RemoveOcclusionMat(transform);
                GameObject.Destroy(transform.gameObject);
            }
            transform = null;
            // SpineTrans is only set for Spine models, so it only needs clearing then.
            if (IsSpine)
            {
                SpineTrans = null;
            }
            Render = null;
        }

        protected void ValidateLayer(Transform transform)
        {
            transform.SetLayer(Layer);
        }
        /// <summary>
        /// Adds a capsule collider on first use, centered at local (0,1,0) with height 2, so it
        /// spans local Y from 0 to 2. Disabling selection keeps the collider and only switches it
        /// off.
        /// </summary>
        protected void ValidateSelectEnabled()
        {
            if (transform != null)
            {
                CapsuleCollider collider = transform.GetComponent<CapsuleCollider>();
                if (mSelectEnabled)
                {
                    if (collider == null)
                    {
                        collider = transform.gameObject.AddComponent<CapsuleCollider>();
                        collider.center = new Vector3(0, 1, 0);
                        collider.height = 2;
                    }
                    collider.enabled = true;
                }
                else
                {
                    if (collider != null) { collider.enabled = false; }
                }
            }
        }
        /// <summary>
        /// Loads, repositions or destroys the shared shadow prefab under Container.EffectRoot.
        /// </summary>
        protected void ValidateStaticShadow(bool show)
        {
            if (show)
            {
                // A handle of 0 or below, including the -1 "none" marker, starts a new load. Any
                // other value means a load was already requested, so only the existing instance is
                // repositioned.
                if(shadowSer <= 0)
                {
                    shadowSer = Singleton<AssetModule>.Ins.LoadAsync<GameObject>("Effect/Prefab/prefab/scene/effect_yingzi_tongyong.prefab",
                    (int ser,GameObject asset)=>{
                        if (asset != null)
                        {
                            shadow = GameObject.Instantiate(asset, Container.EffectRoot).transform;
                            shadow.position = position3d;
                            if (shadowScale == 1)
                            {
                                shadow.localScale = Vector3.one;
                            }
                            else
                            {
                                shadow.localScale = new Vector3(shadowScale, 1, shadowScale);
                            }
                            ValidateLayer(shadow);
                        }
                    });
                }
                else
                {
                    // While an earlier load is still pending, shadow is null and nothing happens
                    // here; the load callback places the shadow itself.
                    if(shadow != null)
                    {
                        shadow.SetParent(Container.EffectRoot);
                        shadow.position = position3d;
                        if (shadowScale == 1)
                        {
                            shadow.localScale = Vector3.one;
                        }
                        else
                        {
                            shadow.localScale = new Vector3(shadowScale, 1, shadowScale);
                        }
                    }
                }
            }
            else
            {
                // Hiding releases the asset handle and destroys the instance separately, because
                // either may exist without the other.
                if(shadowSer != -1)
                {
                    Singleton<AssetModule>.Ins.Release(shadowSer);
                    shadowSer = -1;
                }
                if (shadow != null && shadow.gameObject != null)
                {
                    GameObject.Destroy(shadow.gameObject);
                    shadow = null;
                }
            }
        }
        /// <summary>
        /// This is the second loadedCount increment. onAssetLoaded is called at most once per load,
        /// and the facing is applied after the animator is bound.
        /// </summary>
        private void OnAnimatorLoaded()
        {
            loadedCount++;
            if (onAssetLoaded != null)
            {
                onAssetLoaded();
                onAssetLoaded = null;
            }
            ValidateForward();
        }

        //position=================================
        public void SetCoord(Point coord)
        {
            // Converts the grid coordinate with MapTools and never uses the floated shadow
            // placement.
            SetPostion(MapTools.CoordToPosition3D(coord), false);
        }
        public void SetPostion(Vector3 position, bool floated = false)
        {
            // A position with any NaN component is ignored, so the cached position and the shadow
            // keep their last valid values.
            if (float.IsNaN(position.x) || float.IsNaN(position.y) || float.IsNaN(position.z)) { return; }
            position2d = new Vector2(position.x, position.z);
            position3d = position;
            // With floated set, the shadow is placed at MapTools.ToPosition3D of the X/Z pair
            // instead of the raw 3D point.
            if (shadow != null) shadow.position = floated ? MapTools.ToPosition3D(position2d) : position;
            ValidatePosition(false);
        }
        /// <summary>
        /// The 3D position is derived from the 2D one through MapTools, and the shadow uses that
        /// same point.
        /// </summary>
        public void SetPostion(Vector2 position)
        {
            this.position2d = position;
            position3d = MapTools.ToPosition3D(position);
            if (shadow != null) shadow.position = position3d;
            ValidatePosition(false);
        }
        //forward==================================
        public void SetForward(Vector3 forward)
        {
            // The facing is flattened onto the XZ plane. An input that becomes zero, such as
            // (0,5,0), is ignored and the previous facing is kept.
            forward.y = 0;
            Vector3 temp = forward.normalized;
            if (temp != Vector3.zero)
            {
                forward3d = temp;
                ValidateForward();
            }
        }
        public void SetForward(Vector2 forward)
        {
            SetForward(new Vector3(forward.x, 0, forward.y));
        }
        public void SetForward(float angle)
        {
            // This rotates Vector3.forward around Y. An angle of 0 gives (0,0,1), and 90 gives
            // (1,0,0).
            forward3d = (Quaternion.Euler(0, angle, 0) * Vector3.forward).normalized;
            ValidateForward();
        }
        protected virtual void ValidateForward()
        {
            forward2d.x = forward3d.x;
            forward2d.y = forward3d.z;
            if (EffectiveMoveTrans != null)
            {
                // A UI Spine model is never rotated; it only flips through its scale.
                if (!IsSpine || (IsSpine && !isUI))EffectiveMoveTrans.forward = forward3d;
                if (IsSpine && SpineTrans != null)
                {
                    // A Spine child always faces Vector3.back, and its left or right facing comes
                    // only from the sign of the X scale.
                    SpineTrans.forward = Vector3.back;
                    if (isUI)
                    {
                        // In the UI case SpineTrans is the root that also carries Scale, so the
                        // flip keeps that scale. For example, Scale 2 facing left gives (-2,2,2).
                        if (forward3d.x >= 0)
                        {
                            SpineTrans.localScale = Vector3.one * Scale;
                        }
                        else
                        {
                            SpineTrans.transform.localScale = new Vector3(-Scale, Scale, Scale);
                        }
                    }
                    else
                    {
                        // Here SpineTrans is a child of the scaled root, so a unit scale with X
                        // negated is enough to mirror it.
                        if (forward3d.x >= 0)
                        {
                            SpineTrans.localScale = Vector3.one;
                        }
                        else
                        {
                            SpineTrans.transform.localScale = new Vector3(-1, 1, 1);
                        }
                    }
                    
                }

            }
            OnValiateForward?.Invoke(this);
        }

        /// <summary>
        /// Loads without a separate model-instantiated callback.
        /// </summary>
        public void Load(string path, string controller, System.Action onLoaded = null, bool isSpine = false, bool isUI = false)
        {
            LoadEx(path, controller, onLoaded, null, isSpine, isUI);
        }
        /// <summary>
        /// onLoaded fires after the animator binding completes, while onModelLoaded fires right
        /// after the instance is created.
        /// </summary>
        public void LoadEx(string path, string controller, System.Action onLoaded = null, System.Action onModelLoaded = null, bool isSpine = false, bool isUI = false)
        {
            onAssetLoaded = onLoaded;
            IsSpine = isSpine;
            this.isUI = isUI;
            // The callback and the Spine/UI flags are stored even for an empty path, but no load
            // starts and the current model stays.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // The UI suffix is added before the extension. For example, "hero" with isSpine and
            // isUI becomes "hero_ui.prefab".
            if (isSpine & isUI)
            {
                path = path + "_ui";
            }
            if (assetSer != -1)
            {
                Singleton<AssetModule>.Ins.Release(assetSer);
                assetSer = -1;
            }
            AssetPath = string.Empty;
            this.controller = controller;
            UnShowModelEffect();
            if (!path.EndsWith(".prefab"))
            {
                path += ".prefab";
            }
            // Resetting the count makes IsLoaded false and makes ShowModelEffect defer until the
            // new instance exists.
            loadedCount = 0;
            assetSer = Singleton<AssetModule>.Ins.LoadAsync<GameObject>(path, (int p, GameObject asset) =>
            {
                // The previous instance is destroyed when the load completes, even if the new
                // asset is null.
                ReleaseObject();
                if (asset != null)
                {
                    InitObject(asset);
                    onModelLoaded?.Invoke();
                }
            });
        }
        /// <summary>
        /// Call this after LoadEx, because LoadEx clears both the active effects and the deferred
        /// ones.
        /// </summary>
        public void ShowModelEffect(ModelEffectVO[] array)
        {
            // Before the first instantiation the array is only stored, and a later call replaces
            // it.
            if (loadedCount <= 0)
            {
                tempModelEffectData = array;
                return;
            }
            UnShowModelEffect();
            modelEffects = new Effect[array.Length];
            for (int i = array.Length - 1; i >= 0; i--)
            {
                Effect mod = Singleton<EffectModule>.Ins.Take();
                modelEffects[i] = mod;
                mod.Parent = transform;
                mod.Rotation = Quaternion.Euler(array[i].rotX, array[i].rotY, array[i].rotZ);
                mod.SetLayer(Layer);
                mod.Play("Effect/Prefab/Model/" + array[i].effect, 0, array[i].binder, false);
            }
        }
        public void UnShowModelEffect()
        {
            if (modelEffects != null)
            {
                for (int i = modelEffects.Length - 1; i >= 0; i--)
                {
                    modelEffects[i].Release();
                }
                modelEffects = null;
            }
            // Also drops any deferred effect list, so those effects will not be played when the
            // model arrives.
            tempModelEffectData = null;
        }
    }
}
