/*
 * Manages one model attached to a unit, such as a weapon or wing. Load fetches a prefab
 * asynchronously and instantiates it. ValidateLink parents the instance under the linked transform
 * with zero local offset and the stored scale. ValidateActive follows the owning unit's activity:
 * it destroys the instance and releases the asset handle on deactivation, and reloads from the
 * kept path on reactivation. Model effects requested before the load completes are held and
 * replayed in InitObject. The nested Motion can instead drive the instance around the unit every
 * frame while it is active and linked.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 模型挂点
    /// </summary>
    public class UnitPendant : IUnitPendant
    {
        /// <summary>
        /// Set by the pool in UnitPendants so that one instance is never pushed twice.
        /// </summary>
        internal bool Recovered { get; set; } = false;

        private string assetPath;
        private int layer;
        private bool actived;

        private UnitBase unit;
        private Motion motion;
        /// <summary>
        /// Handle from AssetModule.LoadAsync; -1 means no asset is held. The handle is released on
        /// reload, deactivation and Release.
        /// </summary>
        private int assetSer = -1;
        public bool Loaded { get; private set; }

        public Transform Trans { get; private set; }

        private float mScale = 1f;

        private Transform linkTransform;

        private Effect[] modelEffects;
        private ModelEffectVO[] tempModelEffectData;
        private OcclusionEffect occlusionEffect;
        /// <summary>
        /// Setting the scale before the model exists only stores it; ValidateLink applies it once
        /// the instance is parented.
        /// </summary>
        public float Scale
        {
            get => mScale;
            set
            {
                if (mScale != value)
                {
                    mScale = value;
                    if (Trans)
                    {
                        Trans.localScale = Vector3.one * value;
                    }
                }
            }
        }
        public void SetLayer(int value)
        {
            if (layer != value)
            {
                layer = value;
                if (Trans)
                {
                    ValidateLayer();
                }

                //特效
                if (modelEffects != null)
                {
                    for (int i = modelEffects.Length - 1; i >= 0; i--)
                    {
                        modelEffects[i].SetLayer(value);
                    }
                }
            }
        }

        public void ValidateActive()
        {
            // Works only on a change of activity. Release on deactivation applies only when the
            // unit's body releases assets while inactive; otherwise the instance is just shown or
            // hidden.
            bool akt = CheckActive();
            if (actived == akt) return;
            actived = akt;

            //非激活状态下做回收asset和实体处理
            if (!akt && unit.Body.ReleaseAssetAtInactive)
            {
                //先把特效放出来，不然父节点不激活会失败
                UnShowModelEffect();

                // Effects were detached first, so destroying the instance does not leave them
                // under an inactive parent.
                ReleaseObject();

                if (assetSer != -1)
                {
                    Asset.AssetModule.Ins.Release(assetSer, false);
                    assetSer = -1;
                }
                motion?.SetActive(false);
                return;
            }

            // A model released while inactive is requested again from the kept path.
            if (akt && assetSer == -1 && !string.IsNullOrEmpty(assetPath))
            {
                string path = assetPath;
                // assetPath is cleared first because Load returns early when the path equals the
                // stored one.
                assetPath = null;
                Load(path);
                return;
            }

            if (Trans)
            {
                GameObjectUtil.SetActive(Trans, akt);
                // Motion runs only while a link target exists; without one the pendant stays where
                // ValidateLink left it.
                motion?.SetActive(akt && linkTransform);
            }
        }

        /// <param name="offset">偏移</param>
        public void SetMotion(Vector3 offset, float radius, float speed, bool isClockwise)
        {
            if (motion != null)
            {
                // Releasing the old Motion removes its Update handler before it is replaced.
                motion.Release();
                motion = null;
            }
            motion = new Motion(this, offset, radius, speed, isClockwise);
            motion.SetActive(Trans != null && linkTransform != null && actived);
        }
        public void Initialize(UnitPendantType type, UnitBase unit, int layer = 0)
        {
            this.unit = unit;
            this.layer = layer;

            actived = CheckActive();
        }
        public void Link(Transform trans)
        {
            if (!trans) return;

            if (trans != linkTransform)
            {
                linkTransform = trans;
                ValidateLink();
            }
        }
        public void UnLink()
        {
            if (linkTransform)
            {
                linkTransform = null;
                ValidateLink();
            }
        }
        public void Load(string path)
        {
            // The same path loads nothing twice. The path is stored without the suffix, for
            // example "Model/Wing" becomes "Model/Wing.prefab" only for the request.
            if (string.IsNullOrEmpty(path) || assetPath == path) return;

            assetPath = path;

            if (assetSer != -1)
            {
                Asset.AssetModule.Ins.Release(assetSer, false);
            }

            if (!path.EndsWith(".prefab")) path += ".prefab";
            Loaded = false;
            // Any effects, pending or shown, are dropped here. So ShowModelEffect must be called
            // after Load for its effects to survive until InitObject.
            UnShowModelEffect();    //先把效果放出来
            assetSer = Asset.AssetModule.Ins.LoadAsync<GameObject>(path,
                (p, asset) =>
                {
                    // The previous instance is destroyed only when the new asset arrives, so the
                    // old model stays visible during the load.
                    ReleaseObject();

                    if (asset != null)
                    {
                        InitObject(asset);
                    }
                });
        }
        public void Release()
        {
            UnShowModelEffect();
            ReleaseObject();

            unit = null;

            if (motion != null)
            {
                motion.Release();
                motion = null;
            }

            if (assetSer != -1)
            {
                Asset.AssetModule.Ins.Release(assetSer, false);
                assetSer = -1;
            }

            mScale = 1f;
            linkTransform = null;
            actived = false;
            assetPath = null;

            occlusionEffect = null;
        }
        private void InitObject(GameObject asset)
        {
            Loaded = true;
            Trans = Object.Instantiate(asset).transform;
            // The occlusion material is added only for the unit flagged IsSelf, and the
            // OcclusionEffect is created once and then reused across loads.
            if (unit.IsSelf)
            {
                if (occlusionEffect == null)
                {
                    occlusionEffect = new OcclusionEffect();
                }
                occlusionEffect.AddOcclusionMat(Trans);
            }
            ValidateLayer();
            ValidateLink();

            if (tempModelEffectData != null)
            {
                ShowModelEffect(tempModelEffectData);
            }
        }
        private void ReleaseObject()
        {
            if (Trans)
            {
                occlusionEffect?.RemoveOcclusionMat(Trans);
                Object.Destroy(Trans.gameObject);
            }
            Trans = null;
        }

        private void ValidateLink()
        {
            if (!Trans) return;

            Trans.SetParent(linkTransform);
            // Local position, rotation and scale are reset after parenting, so the model sits
            // exactly on the binder point.
            Trans.localPosition = Vector3.zero;
            Trans.localRotation = Quaternion.identity;
            Trans.localScale = Vector3.one * mScale;
            GameObjectUtil.SetActive(Trans, actived);

            motion?.SetActive(actived && linkTransform != null);
        }
        private void ValidateLayer()
        {
            Trans.SetLayer(layer);
        }
        private bool CheckActive()
        {
            // Unity's implicit bool on Trans makes a destroyed or missing body count as inactive.
            return unit.Actived && unit.Body.Trans;
        }

        /// <summary>
        /// 模型特效挂载
        /// </summary>
        /// <param name="array"></param>
        public void ShowModelEffect(ModelEffectVO[] array)
        {
            // The pending array is kept only until the next UnShowModelEffect or Load, which both
            // clear it.
            if (!Loaded)
            {
                //如果这个时候,模型还没loaded,挂载的话可能会报找不到挂载点的错误
                tempModelEffectData = array;
                return;
            }
            UnShowModelEffect();

            // Every entry gets its own pooled effect, parented to the instance and played on the
            // entry's binder with its Euler rotation.
            modelEffects = new Effect[array.Length];
            for (int i = array.Length - 1; i >= 0; i--)
            {
                var effect = EffectModule.Ins.Take();
                modelEffects[i] = effect;
                effect.Parent = Trans;
                effect.Rotation = Quaternion.Euler(array[i].rotX, array[i].rotY, array[i].rotZ);
                effect.SetLayer(layer);
                effect.Play("Effect/Prefab/Model/" + array[i].effect, 0, array[i].binder);
            }
        }
        /// <summary>
        /// 移除模型特效
        /// </summary>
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

        #region Motion
        /// <summary>
        /// 自我围绕单位旋转
        /// </summary>
        class Motion
        {
            /// <summary>
            /// The owning pendant gives the instance to move and the unit whose position is the
            /// centre of the circle.
            /// </summary>
            private readonly UnitPendant pendant;
            private Vector3 centerOffset;
            private readonly float radius;
            private readonly float speed;
            private readonly bool isClockwise;
            private float curAngle;

            private bool isActive = false;

            public Motion(UnitPendant pendant, Vector3 offset, float radius, float speed, bool isClockwise)
            {
                this.pendant = pendant;
                centerOffset = offset;
                this.radius = radius;
                this.speed = speed;
                this.isClockwise = isClockwise;
            }
            public void SetActive(bool value)
            {
                if (value != isActive)
                {
                    isActive = value;
                    if (value)
                    {
                        // Registering only on a state change keeps exactly one Update handler per
                        // active Motion.
                        Event.EventModule.Ins.WatchEvent(Event.EventUnityType.Update, OnUpdate);
                    }
                    else
                    {
                        Event.EventModule.Ins.RemoveEvent(Event.EventUnityType.Update, OnUpdate);
                    }
                }
            }

            public void Release()
            {
                SetActive(false);
            }

            private void OnUpdate()
            {
                if (pendant.Trans != null)
                {
                    // The angle is in radians and decreases when clockwise. For example, with
                    // radius 2 and angle 0 the model sits 2 units along +x from centre plus
                    // offset; at speed π/2, one second later it is 2 units along +z.
                    curAngle += Time.deltaTime * speed * (isClockwise ? -1 : 1);
                    Vector3 position = pendant.unit.Body.Position3D +
                        centerOffset +
                        new Vector3(radius * Mathf.Cos(curAngle), 0, radius * Mathf.Sin(curAngle));

                    pendant.Trans.position = position;
                }
            }
        }
        #endregion
    }
}
