/*
 * Plays one cast-family effect for a SkillAniWrapper. Play picks the friendly or default effect
 * config and a parent, either the scene UI canvas or the caster's body, then sets speed, duration,
 * layer, binder and scale and loads the asset. While it runs, CheckTriggered fires the node's
 * timed events on the wrapper, with times scaled by Speed. Instances come from a pool through
 * Take, which calls Awaken, and Release returns them.
 */
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillCastAni : SkillAnimation
    {
        private static readonly ObjectPool<SkillCastAni> pool = new ObjectPool<SkillCastAni>(() =>
        {
            return new SkillCastAni();
        });

        private SkillAniDB aniDB;

        public bool Play(SkillAniWrapper wrapper, SkillAniNodeDB node, UnitBase caster, float speed, SkillAniDB aniDB, SpellBaseDB sepll)
        {
            this.wrapper = wrapper;
            this.node = node;
            Type = node.type;
            doingPlay = true;
            EffectDB effectDB;
            // The friendly effect is used only when one is configured (id above zero) and the
            // caster is friendly to the local player.
            if (node.friendlyEffect > 0 && GlobalModule.SelfData.IsFriendly(caster.Data))
            {
                effectDB = DB.Get<EffectDB>(node.friendlyEffect);
            }
            else
            {
                effectDB = DB.Get<EffectDB>(node.effect);
            }
            // Each failed setup step calls OnError and returns false, so PlayAni does not track
            // the effect.
            if (effectDB == null)
            {
                OnError();
                return false;
            }
            if (string.IsNullOrEmpty(effectDB.asset))
            {
                OnError();
                return false;
            }
            if (node.IsSceneUIBinder())
            {
                mParent = Container.GetCanvas(UIRootType.SceneUI);
            }
            else
            {
                // A caster without a body leaves mParent null, which fails the play below.
                mParent = caster.Body?.Trans;
            }
            if (mParent == null)
            {
                OnError();
                return false;
            }
            this.caster = caster;
            this.aniDB = aniDB;
            // With speedChangeAffectAni the caller's speed applies, which ChangeCastAniSpeed can
            // later change; otherwise the config's fixed speed is used and the caller's value is
            // ignored.
            if (aniDB.speedChangeAffectAni)
            {
                SetSpeed(speed);
            }
            else
            {
                SetSpeed(aniDB.speed);
            }
            Duration = GetDuration(aniDB, effectDB.duration, sepll);
            // Scene UI effects use the SCENE_UI layer and no linker; others bind to node.binder,
            // defaulting to BP_STEP.
            if (node.IsSceneUIBinder())
            {
                SetLayer(GameLayer.SCENE_UI);
                Linker = string.Empty;
            }
            else
            {
                SetLayer(GameLayer.DEFAULT);
                Linker = string.IsNullOrEmpty(node.binder) ? "BP_STEP" : node.binder;
            }
            IsAddToEffectRoot = !node.link;
            if (effectDB.scale > 0) SetScale(effectDB.scale);
            Load(effectDB.asset);
            // Load can end the effect before it returns, so success is reported as not Released.
            return !Released;
        }

        public void TakeToRoot()
        {
            if (IsAddToEffectRoot) return;
            IsAddToEffectRoot = false;
            // Position and facing are saved and restored around SetParent, so the effect stays
            // where it is in the world when it moves to Container.EffectRoot.
            if (transform)
            {
                var position = transform.position;
                var forward = transform.forward;
                transform.SetParent(Container.EffectRoot);
                transform.position = position;
                transform.forward = forward;
            }
        }

        public override void Release(bool triggered)
        {
            // The guard keeps a second call from putting the same instance into the pool twice.
            if (!Released)
            {
                base.Release(triggered);
                aniDB = null;
                pool.Restore(this);
            }
        }

        protected override void CheckTriggered()
        {
            // triggeredTime is in unscaled seconds, so dividing by Speed brings events forward
            // when playback is faster: 0.6 at Speed 2 fires once currTime reaches 0.3. The while
            // loop fires several events in one frame if needed; a negative time or the end of the
            // list removes the update hook.
            while (node.triggeredTime[triggeredIndex] >= 0 && node.triggeredTime[triggeredIndex] / Speed <= currTime)
            {
                wrapper.PlayAni(node.triggeredType[triggeredIndex], triggerSpell: null);
                triggeredIndex++;
                if (node.triggeredType.Length <= triggeredIndex ||
                    node.triggeredTime[triggeredIndex] < 0)
                {
                    RemoveUpdateEvent();
                    return;
                }
            }
        }

        /// <summary>
        /// For the four cast types, turns clip length into real playback time; other types use the
        /// config duration as it is. A duration of zero or less becomes 2 seconds, and without
        /// speed-change data or with a negative triggerTime the result is duration / aniDB.speed,
        /// e.g. 2 / 1.5 ≈ 1.33.
        /// </summary>
        private float GetDuration(SkillAniDB aniDB, float duration, SpellBaseDB spell)
        {
            if (node.type == SkillAniType.CAST || node.type == SkillAniType.OTHER_CAST ||
                node.type == SkillAniType.OTHER_CAST1 || node.type == SkillAniType.OTHER_CAST2)
            {
                if (duration <= 0)
                {
                    duration = 2;
                }
                float speed = aniDB.speed;
                if (!aniDB.speedChangeAffectAni ||
                    aniDB.speedChange == null || aniDB.speedChange.Length == 0 || node.triggerTime < 0)
                {
                    return duration / aniDB.speed;
                }
                // Time is counted from node.triggerTime; each span between speedChangeTime points
                // is divided by the speed in effect before it, scaled by the spell's
                // AnimationSpeed.
                speed *= spell.AnimationSpeed;
                duration += node.triggerTime;
                var changeSpeed = aniDB.speedChange;
                var changeTime = aniDB.speedChangeTime;
                float result = 0;
                // One change point, e.g. triggerTime 0, duration 2, change at 1 to speed 2, base
                // speed 1, AnimationSpeed 1: result = 1 / 1 + (2 - 1) / 2 = 1.5.
                if (changeTime.Length == 1)
                {
                    result = changeTime[0] - node.triggerTime;
                    if (changeTime[0] >= node.triggerTime)
                    {
                        result /= speed;
                    }
                    else
                    {
                        result /= (changeSpeed[0] * spell.AnimationSpeed);
                    }
                    result += (duration - changeTime[0]) / (changeSpeed[0] * spell.AnimationSpeed);
                    return result;
                }
                int i;
                int il = changeTime.Length;
                // Skips points at or before triggerTime, stops at the first point past the end and
                // steps i back to the last one inside, and adds each span at the speed of the
                // point before it.
                for (i = 0; i < il; i++)
                {
                    if (changeTime[i] <= node.triggerTime)
                    {
                        continue;
                    }
                    if (changeTime[i] > duration)
                    {
                        i--;
                        break;
                    }
                    if (i == 0)
                    {
                        result = (changeTime[i] - node.triggerTime) / speed;
                    }
                    else
                    {
                        int il2 = i - 1;
                        if (result == 0)
                        {
                            result = (changeTime[il2]
                                - node.triggerTime) / (changeSpeed[il2] * spell.AnimationSpeed);
                        }
                        result += (changeTime[i]
                            - changeTime[il2]) / (changeSpeed[il2] * spell.AnimationSpeed);
                    }
                }
                if (i >= changeTime.Length)
                {
                    i--;
                }
                // A negative i means the first point lies past the end, so the whole span runs at
                // the base speed.
                if (i < 0)
                {
                    result = (duration - node.triggerTime) / speed;
                }
                else
                {
                    result += (duration - changeTime[i]) / (changeSpeed[i] * spell.AnimationSpeed);
                }
                return result;
            }
            return duration;
        }

        public static SkillCastAni Take()
        {
            var item = pool.Take();
            // Awaken prepares a pooled instance before Play sets it up.
            item.Awaken();
            return item;
        }

        public static void Clear()
        {
            pool.Clear(null);
        }
    }
}
