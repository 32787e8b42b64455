/*
 * Plays hit effects on units struck by a skill, pooled and limited per struck unit. Take refuses a
 * new effect once MAX are registered for that unit; Play loads the effect asset onto the unit's
 * body and registers it in anis under the unit's Guid and the effect Id, and Release removes that
 * entry and returns the object to the pool. When the asset loads for an effect cast by the
 * player's own unit or a pet, the node's triggeredTime list is walked over time from the Update
 * event. The static Clear methods release effects for one unit or for all.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 技能受击动画（施放技能过程中期间，受击目标身上播放的动画）
    /// </summary>
    public class SkillHurtAni : Effect
    {
        /// <summary>同一目标身上最多播放几个受击动画（技能效果过多会造成渲染压力）</summary>
        private const int MAX = 5;

        private static readonly ObjectPool<SkillHurtAni> pool = new ObjectPool<SkillHurtAni>(() => new SkillHurtAni(),
            0, 60);

        /// <summary>
        /// Struck unit Guid to effect Id to live effect; Take counts these entries to enforce MAX.
        /// </summary>
        private static readonly Dictionary<long, Dictionary<int, SkillHurtAni>> anis =
            new Dictionary<long, Dictionary<int, SkillHurtAni>>();

        private SkillAniNodeDB node;
        private ShakeInfo shake;
        private UnitBase hurter;
        private UnitBase caster;
        private bool watchedEvent;
        private float currTime;
        /// <summary>
        /// Index of the next entry in node.triggeredTime and node.triggeredType still to be
        /// reached.
        /// </summary>
        private int triggeredIndex;

        public bool Play(SkillAniNodeDB node, ShakeInfo shake, UnitBase hurter, UnitBase caster)
        {
            doingPlay = true;
            EffectDB eDB = DB.Get<EffectDB>(node.effect);
            // A missing effect record or asset ends the play through OnError, which releases this
            // instance, and Play returns false.
            if (eDB == null || string.IsNullOrEmpty(eDB.asset))
            {
                OnError();
                return false;
            }

            // The effect hangs off the struck unit's body; a destroyed transform also fails the
            // play.
            mParent = hurter.Body.Trans;
            if (!mParent)
            {
                OnError();
                return false;
            }

            this.node = node;
            this.shake = shake;
            this.hurter = hurter;
            this.caster = caster;
            Duration = eDB.duration;
            if (eDB.scale > 0f)
            {
                SetScale(eDB.scale);
            }

            // Without a binder the effect attaches to BP_SPINE; link decides whether it is added
            // under the effect root.
            Linker = string.IsNullOrEmpty(node.binder) ? "BP_SPINE" : node.binder;
            IsAddToEffectRoot = !node.link;
            SetLayer(SceneLayer.LAYER_UNIT);
            Load(eDB.asset);
            // 加入管理
            if (!Released)
            {
                // Registered only if Load left it alive, so a failed load never counts towards
                // MAX.
                if (!anis.TryGetValue(hurter.Guid, out var dict))
                {
                    dict = new Dictionary<int, SkillHurtAni>();
                    anis.Add(hurter.Guid, dict);
                }

                dict.Add(Id, this);
            }

            // False tells the caller the instance was already released and must not be used.
            return !Released;
        }

        public override void Release()
        {
            if (Released)
            {
                return;
            }

            base.Release();
            // The entry is removed before hurter is cleared, since its Guid is the lookup key.
            if (hurter != null && anis.TryGetValue(hurter.Guid, out var dict))
            {
                dict.Remove(Id);
            }

            // Restores the values set in the constructor before the object goes back to the pool.
            AutoRelease = true;
            mReuse = 20;
            hurter = null;
            caster = null;
            node = null;
            shake = null;
            // Resets trigger progress for the next Play.
            triggeredIndex = 0;
            pool.Restore(this);
        }

        protected void PlaySound()
        {
            if (!string.IsNullOrEmpty(node.sound))
            {
                if (caster != null)
                {
                    if (caster.Type == UnitType.Monster || caster.IsSelf)
                    {
                        if (hurter.Body.Trans)
                        {
                            GameObject go = hurter.Body.Trans.gameObject;
                        }
                    }
                }

                // Skipped when caster is null, since the sound is keyed by the caster.
                if (caster != null)
                {
                    // Sound speed follows the caster's current clip speed unless the node asks for
                    // a fixed speed of 1.
                    ManagedSingleton<AudioModule>.Ins.PlayDynamicSound(
                        caster.Guid, node.sound, node.noSoundSpeed ? 1f : caster.Animator.ClipSpeed, node.noSoundSpeed);
                }
            }
        }

        protected override void InitObject(GameObject asset)
        {
            base.InitObject(asset);
            // Runs only when the asset arrives while the effect is still playing.
            if (Playing)
            {
                PlaySound();
                if (caster != null && !caster.Released)
                {
                    // 控制自己施放的技能才触发监听
                    if (caster.Data.IsOurSelf || caster.Type == UnitType.Pet)
                    {
                        if (node.triggeredTime != null && node.triggeredTime.Length > 0)
                        {
                            // currTime counts from the moment the asset is ready, not from Play.
                            currTime = 0;
                            // 0秒触发的直接施放
                            if (node.triggeredTime[0] == 0)
                            {
                                // Entries timed at 0 are consumed at once rather than waiting for
                                // the first Update.
                                CheckTriggered();
                            }

                            // 若为-1，则为中断，无需监听
                            if (triggeredIndex < node.triggeredType.Length &&
                                node.triggeredType[triggeredIndex] > TriggeredType.Destroy)
                            {
                                WatchUpdateEvent();
                            }
                        }
                    }
                }
            }
        }

        protected override void OnTimeOut()
        {
            // Marks the timer as already fired before releasing.
            isTimer = false;
            Release();
        }

        protected override void OnError()
        {
            Release();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Stops the per-frame trigger check once the effect stops.
            RemoveUpdateEvent();
        }

        /// <summary>
        /// Private so instances only come from the pool through Take.
        /// </summary>
        private SkillHurtAni()
        {
            AutoRelease = true;
            mReuse = 20;
        }

        protected void RemoveUpdateEvent()
        {
            // The flag keeps the Update handler registered at most once.
            if (watchedEvent)
            {
                watchedEvent = false;
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            }
        }

        protected void WatchUpdateEvent()
        {
            if (!watchedEvent)
            {
                watchedEvent = true;
                Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
            }
        }

        protected void OnUpdate()
        {
            currTime += Time.deltaTime;
            CheckTriggered();
        }

        protected virtual void CheckTriggered()
        {
            // Advances past every entry whose time is non-negative and already reached; a negative
            // time or the end of triggeredType stops the walk and unregisters Update. With times
            // {0, 0.2, -1}, the first call passes index 0 and waits; once currTime reaches 0.2 the
            // index moves to 2, sees -1 and stops.
            while (node.triggeredTime[triggeredIndex] >= 0f && node.triggeredTime[triggeredIndex] <= currTime)
            {
                triggeredIndex++;
                if (node.triggeredType.Length <= triggeredIndex || node.triggeredTime[triggeredIndex] < 0f)
                {
                    RemoveUpdateEvent();
                    break;
                }
            }
        }

        public static SkillHurtAni Take(long hurter)
        {
            // Returns null when the unit already has MAX effects registered, so callers must
            // handle a null result.
            if (anis.TryGetValue(hurter, out var dict) && dict.Count >= MAX)
            {
                return null;
            }

            SkillHurtAni ani = pool.Take();
            // Awaken prepares the pooled instance for reuse before Play.
            ani.Awaken();
            return ani;
        }

        public static void Clear(long hurter)
        {
            if (anis.TryGetValue(hurter, out var dict))
            {
                // The map entry is removed first, so each Release below finds no entry and leaves
                // the dictionary being enumerated untouched.
                anis.Remove(hurter);
                if (dict.Count > 0)
                {
                    foreach (var kv in dict)
                    {
                        kv.Value.Release();
                    }

                    dict.Clear();
                }
            }
        }

        public static void Clear()
        {
            if (anis.Count > 0)
            {
                // Values are copied and the map cleared before releasing, for the same reason:
                // Release then cannot modify a dictionary under enumeration.
                Dictionary<int, SkillHurtAni>[] dicts = new Dictionary<int, SkillHurtAni>[anis.Count];
                anis.Values.CopyTo(dicts, 0);
                anis.Clear();
                for (int i = 0; i < dicts.Length; i++)
                {
                    if (dicts[i].Count > 0)
                    {
                        foreach (var kv in dicts[i])
                        {
                            kv.Value.Release();
                        }

                        dicts[i].Clear();
                    }
                }
            }

            // Pooled instances are dropped last.
            pool.Clear();
        }
    }
}
