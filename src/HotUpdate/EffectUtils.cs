/*
 * Wraps the take, configure and play sequence for common cases. Each helper takes an Effect from
 * EffectModule and defaults a null parent to Container.EffectRoot. It sets parent, position and
 * init callback before calling Play, so those values are in place when the object arrives.
 */
using System;
using UnityEngine;

namespace HotUpdate
{
    public static class EffectUtils
    {
        public static Effect PlayEffect(string path, float duration, Transform parent, Vector3 position,
            Action<Effect> onInit = null, string linker = null,
            bool useUnscaledTime = false, Action playComplete = null)
        {
            var effect = EffectModule.Ins.Take();
            if (parent == null)
            {
                parent = Container.EffectRoot;
            }

            effect.Parent = parent;
            effect.Position = position;
            effect.OnInited = onInit;
            // autoRelease is passed as duration > 0, which satisfies Play's rule that timed
            // effects must auto-release.
            effect.Play(path, duration, linker, false, duration > 0, useUnscaledTime, playComplete);
            // A timed effect releases itself on timeout, so null is returned to stop callers
            // holding it. An untimed one is returned, and the caller must release it.
            return duration > 0 ? null : effect;
        }

        public static Effect PlayEffect(int id, float duration, Transform parent, Vector3 position = default,
            Action<Effect> onInit = null, string linker = null,
            bool useUnscaledTime = false, Action playComplete = null)
        {
            var effect = EffectModule.Ins.Take();
            if (parent == null)
            {
                parent = Container.EffectRoot;
            }

            effect.Parent = parent;
            effect.Position = position;
            effect.OnInited = onInit;
            // Same as the path overload, but the asset comes from the table row for id.
            effect.Play(id, duration, linker, false, duration > 0, useUnscaledTime, playComplete);
            return duration > 0 ? null : effect;
        }

        public static void PlayEffect(int id, Transform parent, Vector3 position = default,
            Action<Effect> onInit = null, string linker = null,
            bool useUnscaledTime = false, Action playComplete = null)
        {
            var effect = EffectModule.Ins.Take();
            // The layer is copied only from a given parent; a null parent leaves the default
            // layer.
            if (parent != null)
            {
                effect.SetLayer(parent.gameObject.layer);
            }
            else
            {
                parent = Container.EffectRoot;
            }

            effect.Parent = parent;
            effect.Position = position;
            effect.OnInited = onInit;
            // Always auto-released with the table duration; a non-positive duration falls back to
            // EFFECT_CACHE_TIME in InitObject, and no instance is returned.
            effect.Play(id, linker, false, true, useUnscaledTime, playComplete);
        }

        /// <summary>
        /// 播放循环特效
        /// </summary>
        public static Effect PlayEffecting(int id, Transform parent, Vector3 position = default,
            Action<Effect> onInit = null, string linker = null, bool useUnscaledTime = false, bool autoRelease = false)
        {
            var effect = EffectModule.Ins.Take();
            if (parent != null)
            {
                effect.SetLayer(parent.gameObject.layer);
            }
            else
            {
                parent = Container.EffectRoot;
            }

            effect.Parent = parent;
            effect.Position = position;
            effect.OnInited = onInit;
            // With autoRelease false, a table entry with a positive duration makes Play throw, so
            // this suits looping entries that the caller later releases.
            effect.Play(id, linker, false, autoRelease,
                useUnscaledTime);
            return effect;
        }
    }
}
