/*
 * Keeps at most one pendant per UnitPendantType for one unit. Pendants are taken from a shared
 * static pool capped at 60 and returned to it on removal. A static table, filled by Bind, maps
 * some types to a named binder transform on the body. Types in that table are linked under that
 * binder; other types fall back to the body root. Layer, scale, activity and model effects are
 * passed on to each pendant. Init and Release bracket the component's use for one unit.
 */
using System.Collections.Generic;
using UnityEngine;


namespace HotUpdate.Play
{

    /// <summary>
    /// 模型挂件组件
    /// </summary>
    public class UnitPendants : IUnitPendants, IUnitComponent
    {
        public UnitBase Unit { get; private set; }

        private int layer;

        #region 挂件
        /// <summary>
        /// An existing pendant of the type is returned unchanged. A new one is initialized with the
        /// current layer so it matches pendants added earlier.
        /// </summary>
        public IUnitPendant Add(UnitPendantType type)
        {
            IUnitPendant pendant;
            if (pendants.TryGetValue(type, out pendant))
            {
                return pendant;
            }
            pendant = Take();

            pendants.Add(type, pendant);
            pendant.Initialize(type, Unit, layer);

            //表示是需要绑定挂点的
            if (binders.ContainsKey(type) && Unit.Body.Trans != null)
            {
                // An immediate link is made only for types with a registered binder and only after
                // the body is instantiated; other pendants wait for an explicit Link call.
                Link(type);
            }

            return pendant;
        }

        public bool Remove(UnitPendantType type)
        {
            IUnitPendant pendant;
            if (pendants.TryGetValue(type, out pendant))
            {
                pendant.Release();
                // The pendant is released before it is pooled, so a reused instance starts with no
                // asset, motion or link.
                Recover((UnitPendant)pendant);

                pendants.Remove(type);
                return true;
            }
            return false;
        }

        public void Remove()
        {
            foreach (var item in pendants)
            {
                item.Value.Release();
                Recover((UnitPendant)item.Value);
            }
            pendants.Clear();
        }

        public IUnitPendant Get(UnitPendantType type)
        {
            pendants.TryGetValue(type, out var pendant);
            return pendant;
        }

        public bool Link(UnitPendantType type = UnitPendantType.None, Transform linkTrans = null)
        {
            // Without an explicit transform, linking needs the instantiated body, because every
            // link target is found under it.
            if (linkTrans == null && Unit.Body.Trans == null)
            {
                return false;
            }
            
            IUnitPendant pendant;
            if (type == UnitPendantType.None)
            {
                // With None, any passed transform is ignored and each pendant is linked to its own
                // binder, or to the body root when its type has none.
                foreach (var item in pendants)
                {
                    linkTrans = GetLinkTrans(item.Key);
                    if (linkTrans)
                    {
                        item.Value.Link(linkTrans);
                    }
                }

                return true;
            }
            else if (pendants.TryGetValue(type, out pendant))
            {
                // An explicit transform takes precedence over the binder lookup for a single type.
                if (!linkTrans)
                {
                    linkTrans = GetLinkTrans(type);
                }

                if (linkTrans)
                {
                    pendant.Link(linkTrans);
                    return true;
                }
            }
            return false;
        }

        public void UnLink(UnitPendantType type = UnitPendantType.None)
        {
            //全脱光
            if (type == UnitPendantType.None)
            {
                foreach (var item in pendants) item.Value.UnLink();
            }
            else if (pendants.TryGetValue(type, out var pendant))
            {
                pendant.UnLink();
            }
        }

        public void ValidateActive()
        {
            foreach (var pendant in pendants)
            {
                pendant.Value.ValidateActive();
            }
        }

        public void SetLayer(int value)
        {
            if (layer != value)
            {
                layer = value;
                foreach (var pendant in pendants)
                {
                    pendant.Value.SetLayer(value);
                }
            }
        }

        public void SetScale(float value, UnitPendantType type = UnitPendantType.None)
        {
            if (type == UnitPendantType.None)
            {
                foreach (var item in pendants)
                {
                    item.Value.Scale = value;
                }
            }
            else if (pendants.TryGetValue(type, out var pendant))
            {
                pendant.Scale = value;
            }
        }
        #endregion

        /// <summary>
        /// An empty path does nothing. A missing pendant is created only when autoCreat is set and
        /// the type has a registered binder; otherwise the call has no effect.
        /// </summary>
        public void Update(UnitPendantType type, string assetPath, bool autoCreat = false)
        {
            if (string.IsNullOrEmpty(assetPath))
            {
                return;
            }

            IUnitPendant pendant;
            if (pendants.TryGetValue(type, out pendant))
            {
                pendant = pendants[type];
            }
            else if (autoCreat && binders.ContainsKey(type))
            {
                pendant = Add(type);
            }
            pendant?.Load(assetPath);
        }

        #region 模型效果挂载

        public void ShowModelEffect(UnitPendantType type, ModelEffectVO[] effects)
        {
            if (pendants.TryGetValue(type, out var pendant))
            {
                pendant.ShowModelEffect(effects);
            }
        }

        public void UnShowModelEffect(UnitPendantType type)
        {
            if (pendants.TryGetValue(type, out var pendant))
            {
                pendant.UnShowModelEffect();
            }
        }
        #endregion

        #region System Interface
        public void Init(UnitBase unit)
        {
            // The error is logged but the new unit still replaces the old one.
            if (Unit != null)
            {
                AOT.LogUtil.LogError("此UnitComponent未进行释放");
            }
            Unit = unit;
        }

        public bool Release()
        {
            if (Unit == null) return false;

            Remove();

            layer = 0;
            Unit = null;
            return true;
        }
        #endregion

        #region 挂载点
        private readonly Dictionary<UnitPendantType, IUnitPendant> pendants = new Dictionary<UnitPendantType, IUnitPendant>();

        private Transform GetLinkTrans(UnitPendantType type)
        {
            Transform trans = Unit.Body.Trans;
            // A type with no binder, or a body not yet instantiated, returns the body root
            // (possibly null) unchanged.
            if (binders.ContainsKey(type) && trans)
            {
                trans = BinderExtension.GetTransformBinder(trans, binders[type]);
            }
            return trans;
        }

        /// <summary>
        /// Static and shared by every unit; Bind overwrites an existing name for a type.
        /// </summary>
        private static readonly Dictionary<UnitPendantType, string> binders = new Dictionary<UnitPendantType, string>();

        public static void Bind(UnitPendantType type, string binder)
        {
            if (binders.ContainsKey(type))
            {
                binders[type] = binder;
            }
            else
            {
                binders.Add(type, binder);
            }
        }

        public static void Bind()
        {
            Bind(UnitPendantType.WeaponR, "BIP001 PROP1");
            Bind(UnitPendantType.WeaponL, "BIP001 PROP2");
            Bind(UnitPendantType.Wing, "BP_CHIBANG");
            Bind(UnitPendantType.Cloak, "BP_PIFENG");
        }
        #endregion

        /// <summary>
        /// Created lazily by Take and dropped by CleanPools.
        /// </summary>
        static Stack<UnitPendant> pools;
        static UnitPendant Take()
        {
            pools ??= new Stack<UnitPendant>();
            if (pools.Count > 0)
            {
                var pendant = pools.Pop();
                pendant.Recovered = false;
                return pendant;
            }
            return new UnitPendant();
        }

        static void Recover(UnitPendant pendant)
        {
            // The Recovered flag makes a second Recover of the same instance a no-op, and Take
            // clears it again.
            if (pendant.Recovered) return;
            pendant.Recovered = true;
            // Pendants returned while 60 are already pooled are not kept.
            if (pools.Count < 60)
            {
                pools.Push(pendant);
            }
        }
        public static void CleanPools()
        {
            pools?.Clear();
            pools = null;
        }
    }
}
