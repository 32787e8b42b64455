/*
 * Hands out Effect instances and tracks them. Take pops a pooled instance or constructs one,
 * reopens it with Awaken and records it by Id as playing. Effect.DoRelease calls Recover to drop
 * it from that table and push it onto a capped stack. The two clear methods release auto-release
 * effects in bulk.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate
{
    public class EffectModule : Singleton<EffectModule>
    {
        /// <summary>
        /// Instances recovered beyond this count are not pooled and are left for garbage
        /// collection.
        /// </summary>
        const int POOL_UPPER_LIMIT = 100; //缓冲池容量上限

        private Stack<Effect> pools;

        private readonly Dictionary<int, Effect> playings;

        public EffectModule()
        {
            pools = new Stack<Effect>();
            playings = new Dictionary<int, Effect>();
        }

        /// <summary>
        /// 获取播放特效
        /// <para>请在使用完成后 Release 释放。</para>
        /// </summary>
        /// <returns>EffectItem</returns>
        public Effect Take()
        {
            var item = GetEffect();
            // Adding an Id already in the table throws; recovered instances were removed by
            // Recover, so a reused instance can be added again.
            playings.Add(item.Id, item);
            return item;
        }

        public void ClearEffectAtRoot()
        {
            if (playings.Count == 0) { return; }

            // Keys are copied first because Release calls Recover, which removes entries from
            // playings during the loop.
            var keys = new int[playings.Count];
            playings.Keys.CopyTo(keys, 0);
            Effect effect;
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                effect = playings[keys[i]];
                // Auto-release effects under EffectRoot or bound by a linker are released; all
                // others keep playing.
                if (effect.IsAddToEffectRoot || effect.Parent == Container.EffectRoot)
                {
                    if (effect.AutoRelease) effect.Release();
                }
                else if (effect.AutoRelease && !string.IsNullOrEmpty(effect.Linker))
                {
                    effect.Release();
                }
            }
        }

        public void ClearAutoReleaseEffect()
        {
            if (playings.Count == 0) { return; }

            var keys = new int[playings.Count];
            playings.Keys.CopyTo(keys, 0);
            Effect effect;
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                effect = playings[keys[i]];
                if (effect.AutoRelease) effect.Release();
            }
        }

        internal void Recover(Effect effect)
        {
            if (effect.Released && playings.ContainsKey(effect.Id))
            {
                playings.Remove(effect.Id);
                // With the stack already full, the instance is dropped from tracking but not kept.
                if (pools.Count < POOL_UPPER_LIMIT)
                {
                    pools.Push(effect);
                }
            }
        }

        private Effect GetEffect()
        {
            var effect = pools.Count > 0 ? pools.Pop() : new Effect();
            effect.Awaken();

            return effect;
        }
    }
}
