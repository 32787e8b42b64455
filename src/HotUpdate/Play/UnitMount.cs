/*
 * Manages a unit's mount model: it loads the mount prefab asynchronously, instantiates it under
 * Container.UnitRoot, binds its Animator, and plays model effects on it. It follows the owning
 * unit's body. It counts as active only while the unit is active and the body has an instance, and
 * UnitBody calls ValidateActive whenever that may change. Whenever the mount object appears or is
 * destroyed, it calls Body.ValidateTransform and replays the unit animator's current clip, so the
 * body is refreshed and its animation restarted. Effects requested before the mount loads are
 * stored and played by InitObject.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    using AOT;
    using HotUpdate.Asset;

    public class UnitMount : IUnitMount
    {
        public UnitBase Unit { get; private set; }
        public Transform Trans { get; private set; }
        public Transform MannedTrans { get; private set; }
        protected virtual Transform Parent => Container.UnitRoot;
        public bool Inited { get; private set; }

        private int assetSer = -1;
        private string controller;
        private float mScale = 1;
        /// <summary>
        /// The mount's own animator wrapper, created once and only cleared on destroy, so one
        /// UnitMount reuses it across loads.
        /// </summary>
        private readonly AnimatorWrapper animator;
        private int layer;
        private bool actived;
        /// <summary>
        /// True from instantiation until destruction; ShowModelEffect uses it to decide whether to
        /// defer.
        /// </summary>
        private bool loaded;
        private Effect[] modelEffects;
        private ModelEffectVO[] tempModelEffectData;

        private OcclusionEffect occlusionEffect;

        public float Scale
        {
            get
            {
                return mScale;
            }
            set
            {
                if(mScale != value)
                {
                    mScale = value;
                    if (Trans)
                    {
                        Trans.localScale = Vector3.one * value;
                    }
                }
            }
        }

        public UnitMount()
        {
            animator = new AnimatorWrapper();
        }
        /// <summary>
        /// The outcome mirrors the body's ReleaseAssetAtInactive. When that flag is set, going
        /// inactive frees the asset and the instance; otherwise the instance is only hidden or
        /// shown.
        /// </summary>
        public void ValidateActive()
        {
            bool active = CheckAcitve();
            if (actived != active)
            {
                actived = active;
                if (active == false && Unit.Body.ReleaseAssetAtInactive)
                {
                    if (assetSer != -1)
                    {
                        Singleton<AssetModule>.Ins.Release(assetSer);
                        assetSer = -1;
                    }
                    UnShowModelEffect();
                    DestroyObject();
                }
                else
                {
                    if (Trans) GameObjectUtil.SetActive(Trans, active);
                }
            }
        }
        public void SetLayer(int index)
        {
            if (layer != index)
            {
                layer = index;
                if (Trans) ValidateLayer();
            }
        }
        public void PlayAnima(string clipName, bool forceSet = false, float speed = 1.0f, float fadeTime = 0.05f)
        {
            this.animator.Play(clipName, forceSet, speed, fadeTime);
        }
        public void SetAnimaSpeed(float value)
        {
            this.animator.Speed = value;
        }
        public void SetAnimaEnabled(bool enabled)
        {
            this.animator.Enabled = enabled;
        }

        /// <summary>
        /// The old handle is released before the new load begins, and the old instance is destroyed
        /// only when the new load completes.
        /// </summary>
        public void Load(string path, string controller)
        {
            if (assetSer != -1)
            {
                Singleton<AssetModule>.Ins.Release(assetSer);
            }
            if (!path.EndsWith(".prefab"))
            {
                path += ".prefab";
            }
            // Resetting loaded makes effects requested during the load wait for the new instance.
            loaded = false;
            UnShowModelEffect();
            this.controller = controller;
            assetSer = Singleton<AssetModule>.Ins.LoadAsync<GameObject>(path, (int p, GameObject asset) =>
            {
                DestroyObject();
                if (asset != null)
                {
                    InitObject(asset);
                }
            });
        }
        public void UnLoad()
        {
            UnShowModelEffect();
            DestroyObject();
            if (assetSer != -1)
            {
                Singleton<AssetModule>.Ins.Release(assetSer);
                assetSer = -1;
            }
            this.controller = string.Empty;
        }
        /// <summary>
        /// The initial active state is taken from the unit at bind time, so the first
        /// ValidateActive only reacts to real changes.
        /// </summary>
        public void Init(UnitBase unit)
        {
            if (Unit != null) { LogUtil.LogError("此UnitComponent未进行释放"); }
            Unit = unit;
            this.actived = CheckAcitve();
        }
        /// <summary>
        /// Returns false when no unit is bound. The object is destroyed before Unit is cleared,
        /// because DestroyObject reads Unit.
        /// </summary>
        public bool Release()
        {
            if (Unit == null) { return false; }
            UnShowModelEffect();
            DestroyObject();
            if (assetSer != -1)
            {
                Singleton<AssetModule>.Ins.Release(assetSer);
                assetSer = -1;
            }
            mScale = 1;
            layer = 0;
            actived = false;
            controller = string.Empty;
            occlusionEffect = null;
            Unit = null;
            return true;
        }

        private void InitObject(GameObject asset)
        {
            this.loaded = true;
            Trans = GameObject.Instantiate(asset).transform;
            Trans.SetParent(Parent);
            Trans.localScale = Vector3.one * mScale;
            // Inited is true only when both the mount instance and its "BP_QICHENG" binder exist.
            MannedTrans = Trans.GetTransformBinder("BP_QICHENG");
            Inited = Trans && MannedTrans;
            if (Unit.IsSelf)
            {
                if (occlusionEffect == null)
                {
                    occlusionEffect = new OcclusionEffect();
                }
                occlusionEffect.AddOcclusionMat(Trans);
            }
            ValidateLayer();
            ValidateTrans();
            // When the Animator component is missing, the error is logged and the wrapper stays
            // unbound.
            if (Trans.TryGetComponent<Animator>(out Animator anima))
            {
                this.animator.Bind(anima, controller);
            }
            else
            {
                LogUtil.LogError("坐骑GameObject未找到动画组件");
            }
            controller = string.Empty;
            if (this.tempModelEffectData != null)
            {
                ShowModelEffect(tempModelEffectData);
            }
        }
        private void DestroyObject()
        {
            Inited = this.loaded = false;
            MannedTrans = null;
            if (Trans != null)
            {
                // Trans is cleared before the body refresh, so the body sees no mount while it
                // reparents and the clip replays.
                Transform temp = Trans;
                Trans = null;
                Unit.Body?.ValidateTransform();
                Unit.Animator?.Play(Unit.Animator.Clip, true, 1, 0.05f);
                occlusionEffect?.RemoveOcclusionMat(temp);
                GameObject.Destroy(temp.gameObject);
            }
            this.animator.Clear();
        }
        private void ValidateLayer()
        {
            Trans.SetLayer(layer);
        }
        /// <summary>
        /// The mount is reset to its parent's origin before the body is refreshed, and the current
        /// clip is forced to replay on the new setup.
        /// </summary>
        private void ValidateTrans()
        {
            GameObjectUtil.SetActive(Trans, actived);
            Trans.localPosition = Vector3.zero;
            Trans.localRotation = Quaternion.identity;
            Unit.Body.ValidateTransform();
            Unit.Animator?.Play(Unit.Animator.Clip, true, 1, 0.05f);
        }
        /// <summary>
        /// Relies on Transform's implicit bool, so a destroyed body instance also counts as
        /// inactive.
        /// </summary>
        private bool CheckAcitve()
        {
            return (Unit.Actived && Unit.Body.Trans);
        }

        /// <summary>
        /// Must be called after Load, because Load clears any stored effect list.
        /// </summary>
        public void ShowModelEffect(ModelEffectVO[] array)
        {
            if (this.loaded == false)
            {
                this.tempModelEffectData = array;
                return;
            }
            UnShowModelEffect();
            modelEffects = new Effect[array.Length];
            for (int i = array.Length - 1; i >= 0; i--)
            {
                Effect mod = Singleton<EffectModule>.Ins.Take();
                modelEffects[i] = mod;
                mod.Parent = this.Trans;
                mod.Rotation = Quaternion.Euler(array[i].rotX, array[i].rotY, array[i].rotZ);
                mod.SetLayer(this.layer);
                // The effect scale is set only when the mount is scaled. On layer 5 the value is
                // divided by 75, so mScale 1.5 gives 0.02; on other layers 1.5 stays 1.5.
                if (this.mScale != 1) { mod.SetScale(this.layer == 5 ? this.mScale / 75 : this.mScale); }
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
            tempModelEffectData = null;
        }
    }
}
