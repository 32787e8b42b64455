/*
 * Flashes a rim highlight on the skinned meshes under a character. Play collects the matching
 * materials with one property block per slot, enables the rim keyword and subscribes Update.
 * Update drives the rim strength over Duration through the blocks, then Revert unsubscribes and
 * disables the keyword. Collected lists are kept after a timeout so the same parent can replay
 * without rescanning. Release clears them and returns the instance to a static ObjectPool that
 * Take draws from.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 方法 <see cref="Effect.Play"/> 仅为强化效果匹配，切勿使用。
    /// </summary>
    public class HitRimEffect : IEffect
    {
        #region Shader Property Keys

        /// <summary>
        /// 是否启用rim
        /// </summary>
        static readonly string RIM_HIT_ENABLE = "_USE_RIM_HIT";

        /// <summary>
        /// rim颜色强度
        /// </summary>
        static readonly int RIM_HIT_STRENGTH = Shader.PropertyToID("_RimHitStrength");

        #endregion

        /// <summary>
        /// Parallel lists: entry i of each belongs to one matching material slot, so a renderer
        /// with several matching materials appears several times.
        /// </summary>
        List<Material> hitMaterials;

        List<MaterialPropertyBlock> hitMaterialBlocks;

        List<SkinnedMeshRenderer> hitRenderers;

        float time;

        Transform parent;

        bool running;

        /// <summary>
        /// Set by Release. While it is set and no pulse is running, the instance counts as Released
        /// and refuses Play; Take clears it.
        /// </summary>
        bool clearList;

        static ObjectPool<HitRimEffect> pool;

        #region Implementation of IEffect

        public int Id { get; private set; }

        public bool Playing => running;

        public bool Released => !running && clearList;


        public float Duration { get; private set; }
        public Quaternion Rotation { get; set; }
        public Transform Parent { get; set; }
        public Vector3 Position { get; set; }

        public void Play(Transform parent, float duration = 0.3f)
        {
            if (Released) return;
            // Length of the pulse in seconds, replaced on every call.
            Duration = duration;

            // A call during a pulse restarts the timer without rescanning, whatever parent is
            // passed.
            if (running)
            {
                //重新计时
                time = 0;
                return;
            }

            // The same live parent as last time reuses the collected lists.
            if (this.parent == parent && parent)
            {
                //重播
                WatchUpdate();
                return;
            }

            //新角色
            if (hitMaterials == null)
            {
                hitMaterials = new List<Material>();
                hitMaterialBlocks = new List<MaterialPropertyBlock>();
                hitRenderers = new List<SkinnedMeshRenderer>();
            }

            hitMaterials.Clear();
            hitMaterialBlocks.Clear();
            hitRenderers.Clear();

            // Only materials whose shader name carries the role prefix are collected. Each gets a
            // fresh block seeded from the renderer's current block, so existing per-renderer
            // overrides survive when the rim value is added.
            var renderers = parent.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var renderer in renderers)
            {
                foreach (var material in renderer.sharedMaterials)
                {
                    if (material && material.shader.name.StartsWith("BF_SRP/Role/"))
                    {
                        var block = new MaterialPropertyBlock();
                        if (renderer.HasPropertyBlock())
                        {
                            renderer.GetPropertyBlock(block);
                        }

                        renderer.SetPropertyBlock(block);

                        hitMaterials.Add(material);
                        hitMaterialBlocks.Add(block);
                        hitRenderers.Add(renderer);
                    }
                }
            }

            // If nothing matched, no update starts and the stored parent stays unchanged, so the
            // next call rescans.
            if (hitMaterials.Count > 0)
            {
                WatchUpdate();
                this.parent = parent;
            }
        }

        public void SetScale(Vector3 value)
        {
            //do nothing
        }

        public void SetScale(float value)
        {
            //do nothing
        }

        public bool Play(string url, float time, string linker = null, bool addToEffectRoot = false,
            bool autoRelease = false, bool useUnscaledTime = false, Action playComplete = null)
        {
            //do nothing
            return false;
        }

        public bool Play(int id, string linker = null, bool addToEffectRoot = false, bool autoRelease = false)
        {
            //do nothing
            return false;
        }

        public void Stop()
        {
            //do nothing
        }

        private void WatchUpdate()
        {
            foreach (var material in hitMaterials)
            {
                if (material)
                {
                    // These are shared materials, so the keyword and the zero strength reach every
                    // renderer that uses them until Revert disables the keyword. Per-renderer
                    // strength then comes from the blocks in Update.
                    material.EnableKeyword(RIM_HIT_ENABLE);
                    material.SetFloat(RIM_HIT_STRENGTH, 0);
                }
            }

            EventModule.Ins.WatchEvent(EventUnityType.Update, Update);
            running = true;
            time = 0;
            clearList = false;
        }

        /// <summary>
        /// Strength curve: t = time / Duration, clamped by Lerp, gives 1 - |lerp(-0.5, 1, t)|. With
        /// Duration 0.3 the strength is 0.5 at 0 s, peaks at 1 at 0.1 s and reaches 0 at 0.3 s.
        /// </summary>
        void Update()
        {
            time += Time.deltaTime;
            var t = time / Duration;
            t = 1 - Mathf.Abs(Mathf.Lerp(-0.5f, 1f, t));

            for (var i = 0; i < hitMaterialBlocks.Count; i++)
            {
                var renderer = hitRenderers[i];
                var block = hitMaterialBlocks[i];
                if (renderer && block != null)
                {
                    block.SetFloat(RIM_HIT_STRENGTH, t);
                    renderer.SetPropertyBlock(block);
                }
            }

            // The pulse ends on the first frame past Duration.
            if (time > Duration)
            {
                Revert();
            }
        }

        private void Revert()
        {
            EventModule.Ins.RemoveEvent(EventUnityType.Update, Update);
            running = false;


            // The null-coalesced loop covers a Release on an instance that never collected
            // materials.
            foreach (var material in hitMaterials ?? (IEnumerable<Material>)Array.Empty<Material>())
            {
                if (material)
                {
                    material.DisableKeyword(RIM_HIT_ENABLE);
                }
            }

            // After a timeout the lists are kept for replay; only a Release clears them and
            // returns the instance to the pool.
            if (clearList)
            {
                hitMaterials?.Clear();
                hitMaterialBlocks?.Clear();
                hitRenderers?.Clear();

                Restore(this);
            }
        }

        public void Release()
        {
            // Repeated calls are ignored until Take clears clearList again.
            if (clearList) return;

            parent = null;
            clearList = true;
            Revert();
        }

        #endregion

        public static HitRimEffect Take(int id)
        {
            // The pool is created on first use.
            if (pool == null)
            {
                pool = new ObjectPool<HitRimEffect>(() => new HitRimEffect());
            }

            var effect = pool.Take();
            // Resetting clearList makes the taken instance no longer Released, so Play accepts it.
            effect.clearList = false;
            effect.Id = id;
            return effect;
        }

        public static void Clear()
        {
            pool?.Clear();
        }

        private static void Restore(HitRimEffect effect)
        {
            pool.Restore(effect);
        }
    }
}
