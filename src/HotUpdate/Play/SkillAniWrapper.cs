/*
 * Runs every visual part of one skill cast on this client and turns its animation events into hurt
 * display through SkillModule. Cast, ready and readying effects are kept in a dictionary keyed by
 * type, and hit-area and fly effects are kept in two lists. The caster starts a wrapper with
 * Initialize(caster, spell) and stays unsynced until SyncSkillCastInfo brings the server CastInfo.
 * Other clients start with Initialize(CastInfo), which is synced at once. Events that arrive
 * before any CastInfo wait in waitAnis. Every path that ends an effect or the cast action
 * re-checks CanRelease, and Release resets all state so the instance can be pooled again.
 */
#pragma warning disable 0169
using AOT;
using HotUpdate.Event;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillAniWrapper
    {
        #region static
        /// <summary>
        /// The four cast types that accept a speed other than 1 and that ChangeCastAniSpeed,
        /// TakeCastAniToRoot and ReleaseCastAni walk; CAST_READY and CAST_READYING are not in this
        /// list.
        /// </summary>
        private static readonly SkillAniType[] castAni = new SkillAniType[]
        {
            SkillAniType.CAST,
            SkillAniType.OTHER_CAST,
            SkillAniType.OTHER_CAST1,
            SkillAniType.OTHER_CAST2,
        };

        private static ObjectPool<SkillAniWrapper> pool = new ObjectPool<SkillAniWrapper>(() =>
        {
            return new SkillAniWrapper();
        });

        /// <summary>
        /// Released is cleared on take so the Released guards in PlayAni and the other methods
        /// treat the instance as live; Release has already reset the other fields.
        /// </summary>
        public static SkillAniWrapper Take()
        {
            var item = pool.Take();
            item.Released = false;
            return item;
        }

        /// <summary>
        /// Returns false and keeps a live wrapper out of the pool, so only instances that went
        /// through Release are reused.
        /// </summary>
        public static bool Restore(SkillAniWrapper wrapper)
        {
            if (!wrapper.Released)
            {
                return false;
            }
            return pool.Restore(wrapper);
        }

        public static void Clear()
        {
            pool.Clear(null);
        }
        #endregion

        /// <summary>
        /// These singletons are captured once at construction, so a pooled instance keeps the same
        /// references across every reuse.
        /// </summary>
        private readonly SkillModule module = ManagedSingleton<SkillModule>.Ins;
        private ActiveManager activeManager = Singleton<ActiveManager>.Ins;
        private readonly SceneController scene = Singleton<SceneController>.Ins;
        private SelfData selfData = GlobalModule.SelfData;
        /// <summary>
        /// Set only by the caster-side Initialize; when it is non-null, EffectiveCaster passes at
        /// once and PlayAni attaches cast effects to this unit while unsynced.
        /// </summary>
        private UnitBase focuser;
        private CastInfo castInfo;
        /// <summary>
        /// CastInfo of the second tick of an area SCAN spell; HURT_2ND shows its hurts, and so do
        /// its replacement and Release.
        /// </summary>
        private CastInfo castInfo2nd;
        private SkillAniDB aniDB;
        private bool castActionFinished;
        private bool hurt2ndTriggered;
        private readonly Dictionary<SkillAniType, SkillAnimation> animations = new Dictionary<SkillAniType, SkillAnimation>();
        /// <summary>
        /// Non-cast events received before any CastInfo exists; being a stack, they are replayed in
        /// reverse order of arrival.
        /// </summary>
        private readonly Stack<SkillAniType> waitAnis = new Stack<SkillAniType>();

        public bool SyncedCastAni { get; private set; }
        public SpellBaseDB Spell { get; private set; }
        public bool Released { get; private set; } = true;
        public bool HurtTriggered { get; set; } = false;
        public bool FlyTriggered { get; private set; } = false;
        public bool IsDebug
        {
            get
            {
                return castInfo != null && castInfo.debug;
            }
        }
        public bool CanRelease
        {
            get
            {
                // Release needs a synced info, a finished cast action and no running effect in any
                // of the three collections; castInfo is only read after SyncedCastAni passes, and
                // both sync paths assign it.
                if (Released || !SyncedCastAni || !castActionFinished || animations.Count > 0 || HitAreaAnis.Count > 0 || FlyAnis.Count > 0)
                {
                    return false;
                }
                // Hurts still held by castInfo keep the wrapper alive until that list is empty.
                if (castInfo.hurts.Count > 0)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 检查施法者有效性，是否具备有效关联来源标识
        /// </summary>
        private bool EffectiveCaster
        {
            get
            {
                // The local caster path is always accepted; otherwise the caster from castInfo
                // must be live, active and have a unit with a loaded body, because cast effects
                // are attached to that unit.
                if (focuser != null) return true;
                if (castInfo == null ||
                    castInfo.caster == null ||
                    castInfo.caster.Released ||
                    !castInfo.caster.Actived ||
                    castInfo.caster.Unit == null ||
                    !castInfo.caster.Unit.Body.IsLoaded)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 仅施法方可以初始化
        /// </summary>
        public void Initialize(UnitBase caster, SpellBaseDB spell)
        {
            this.focuser = caster;
            this.Spell = spell;
            // The animation row is chosen by the caster's asset id, so one spell can use different
            // rows for different models; a null aniDB makes SyncSkillCastInfo and
            // CastActionFinished show hurts without waiting for an event.
            aniDB = DB.Get<SkillAniDB>(spell.GetAnimation(CommonUtil.GetAssetId(caster)));
        }

        public void Initialize(CastInfo info)
        {
            this.castInfo = info;
            Spell = info.spell;
            aniDB = info.aniDB;
            // Remote casts have the server info from the start, so they begin synced and their
            // events skip waitAnis.
            SyncedCastAni = true;
            info.DoInitOnOther(this);
        }

        public bool CheckAdaptive(CastInfo info)
        {
            // Matches an incoming info to this wrapper: same spell id, not released, and
            // playCastAni must differ from SyncedCastAni, e.g. an unsynced local wrapper (false)
            // accepts an info with playCastAni true. It then accepts the first info or only the
            // next tick, e.g. current tickTimes 1 accepts 2 but not 3.
            if (Released || Spell == null || info.spell.id != Spell.id || SyncedCastAni == info.playCastAni)
            {
                return false;
            }
            if (castInfo == null || info.tickTimes == castInfo.tickTimes + 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 同步技能信息
        /// </summary>
        public void SyncSkillCastInfo(CastInfo info)
        {
            if (!SyncedCastAni)
            {
                SyncedCastAni = true;
                // castInfo is assigned before the replay because the default branch of PlayAni
                // would push events back onto waitAnis while castInfo is null.
                castInfo = info;
                while (waitAnis.Count > 0) PlayAni(waitAnis.Pop());
                // If the cast action already ended and the hurt was already triggered or no animation
                // event will trigger it, the hurt is shown here, otherwise it would wait until Release.
                if (castActionFinished && (HurtTriggered || aniDB == null || aniDB.hurt == null || aniDB.hurt.trigger == SkillAniType.NONE && !Spell.IsFlySkill))
                {
                    module.ShowHurt(castInfo.hurts);
                }
            }
            else if (Spell.Type == SpellType.SCAN && Spell.areaType > 0 && info.tickTimes == 2)
            {
                // Second tick of an area SCAN spell: an earlier second-tick info is flushed (hurts
                // shown, then released) before it is replaced, and if HURT_2ND has already fired
                // the new hurts are shown at once, since no later event will show them.
                if (castInfo2nd != null)
                {
                    module.ShowHurt(castInfo2nd.hurts);
                    castInfo2nd.Release(false);
                }
                castInfo2nd = info;
                if (hurt2ndTriggered)
                {
                    module.ShowHurt(info.hurts);
                }
            }
            else
            {
                // Later ticks: Synchronous merges the new info into the current one and may
                // release this wrapper; the return stops before castInfo, which Release has set to
                // null, is touched.
                info.Synchronous(this, castInfo);
                if (Released) return;
                // The old info is released and the new one becomes current, so later hurt events
                // read the latest tick.
                castInfo.Release(false);
                castInfo = info;
            }
            // Any branch above can clear the last condition, so release is re-checked here.
            if (!Released && CanRelease)
            {
                Release();
            }
        }

        public void PlayAni(SkillAniType type, float speed = 1f, bool excludeCastAni = false, SpellBaseDB triggerSpell = null)
        {
            if (Released) return;
            // An event tagged with another spell id is logged and dropped; a null triggerSpell or
            // Spell skips the check.
            if (triggerSpell != null && Spell != null && triggerSpell.id != Spell.id)
            {
                LogUtil.LogError($"skillani not is the same spell:{triggerSpell.Type}");
                return;
            }
            // Cast-family types create a SkillCastAni tracked in animations; all other types are
            // events that show hurts or start fly and hit-area effects.
            switch (type)
            {
                case SkillAniType.CAST:
                case SkillAniType.OTHER_CAST:
                case SkillAniType.OTHER_CAST1:
                case SkillAniType.OTHER_CAST2:
                case SkillAniType.CAST_READY:
                case SkillAniType.CAST_READYING:
                    var node = SkillAniDB.GetNode(aniDB, type);
                    if (node == null)
                    {
                        if (triggerSpell != null) LogUtil.LogError($"skillani node is null:{type},triggerSpell:{triggerSpell.Type},{triggerSpell.id}");
                        else LogUtil.LogError($"skillani node is null:{type}");
                        break;
                    }
                    // Only one effect per type may run; a duplicate is logged and ignored.
                    if (animations.ContainsKey(type))
                    {
                        if (triggerSpell != null) LogUtil.LogError($"animations had ths same type:{type},triggerSpell:{triggerSpell.Type},{triggerSpell.id}");
                        else LogUtil.LogError($"animations had ths same type:{type}");
                        break;
                    }
                    // When the caster can't host the effect, the caller excludes it, or teammate
                    // animations are hidden and this is a remote teammate's cast, no effect is
                    // made but the node's follow-up events still fire through TriggerNode, so
                    // hurts are not lost. The focuser check makes castInfo non-null whenever the
                    // teammate test runs.
                    if (!EffectiveCaster || excludeCastAni ||
                        (focuser == null && !activeManager.ShowTeammatesAni && selfData.IsTeammates(castInfo.caster)))
                    {
                        TriggerNode(node);
                        break;
                    }
                    // Only the four castAni types take the speed override; ready and readying
                    // effects always play at 1.
                    if (speed != 1 && Array.IndexOf(castAni, type) == -1)
                    {
                        speed = 1;
                    }
                    var ani = SkillCastAni.Take();
                    // A synced wrapper uses the unit from castInfo and an unsynced one uses
                    // focuser; the effect is tracked only if Play returns true, meaning it was not
                    // released during setup.
                    if (ani.Play(this, node, SyncedCastAni ? castInfo.caster.Unit : focuser, speed, aniDB, Spell))
                    {
                        animations.Add(type, ani);
                    }
                    break;
                default:
                    // Until server info arrives, events are queued and later replayed by
                    // SyncSkillCastInfo.
                    if (castInfo == null)
                    {
                        waitAnis.Push(type);
                        break;
                    }
                    if (type == SkillAniType.HURT)
                    {
                        // The flag lets CastActionFinished and SyncSkillCastInfo know the hurt
                        // event already fired and show later hurts at once.
                        HurtTriggered = true;
                        module.ShowHurt(castInfo.hurts);
                    }
                    else if (type == SkillAniType.HURT_2ND)
                    {
                        // The flag is kept so a second-tick info arriving later in
                        // SyncSkillCastInfo shows its hurts at once.
                        hurt2ndTriggered = true;
                        if (castInfo2nd != null)
                            module.ShowHurt(castInfo2nd.hurts);
                    }
                    else if (type == SkillAniType.FLY)
                    {
                        FlyTriggered = true;
                        // Falls back to the fly node's follow-up events when the caster is
                        // invalid, the teammate filter hides it, or castInfo reports it did not
                        // handle the fly effect; for fly skills TriggerNode then also shows the
                        // hurts.
                        if (!EffectiveCaster || ((!activeManager.ShowTeammatesAni && selfData.IsTeammates(castInfo.caster)) || !castInfo.DealwithFlyAni(this)))
                        {
                            TriggerNode(aniDB.fly);
                        }
                    }
                    else if (type == SkillAniType.HIT_AREA)
                    {
                        if (!activeManager.ShowTeammatesAni && selfData.IsTeammates(castInfo.caster))
                        {
                            TriggerNode(aniDB.hitArea);
                            break;
                        }
                        bool m;
                        // When a second-tick info exists, it handles the hit-area effect in place
                        // of the first one.
                        if (castInfo2nd != null)
                        {
                            m = castInfo2nd.DealwithHitareaAni(this);
                        }
                        else
                        {
                            m = castInfo.DealwithHitareaAni(this);
                        }
                        if (!m)
                        {
                            TriggerNode(aniDB.hitArea);
                        }
                    }
                    break;
            }
        }

        public void ChangeCastAniSpeed(float speed)
        {
            if (Released) return;
            // The cast to SkillCastAni holds because PlayAni only ever adds SkillCastAni instances
            // to animations.
            foreach (var y in castAni)
            {
                if (animations.TryGetValue(y, out SkillAnimation s))
                {
                    (s as SkillCastAni).SetSpeed(speed);
                }
            }
        }

        public void TakeCastAniToRoot()
        {
            if (Released) return;
            // Called by CastActionFinished when the wrapper can't be released yet, so cast effects
            // still running are moved under the effect root.
            foreach (var y in castAni)
            {
                if (animations.TryGetValue(y, out SkillAnimation s))
                {
                    (s as SkillCastAni).TakeToRoot();
                }
            }
        }

        public void ReleaseCastAni()
        {
            if (Released) return;
            // Walks the fixed castAni array instead of enumerating animations, so entries removed
            // from the dictionary while effects are released don't break the loop.
            foreach (var y in castAni)
            {
                if (animations.TryGetValue(y, out SkillAnimation s))
                {
                    s.Release(true);
                }
            }
            if (animations.TryGetValue(SkillAniType.CAST_READY, out SkillAnimation aniReady))
            {
                aniReady.Release(true);
            }
            if (animations.TryGetValue(SkillAniType.CAST_READYING, out SkillAnimation aniReading))
            {
                aniReading.Release(true);
            }
        }

        public void ReleaseAni(SkillAniType type)
        {
            if (Released) return;
            if (type == SkillAniType.HIT_AREA)
            {
                // Backward loop because releasing an effect can remove it from the list; only
                // effects with Duration of at least 30 end here, which includes the 30-second
                // fallback SkillHitAreaAni uses when no duration is set.
                for (int l = HitAreaAnis.Count - 1; l >= 0; l--)
                {
                    if (HitAreaAnis[l].Duration >= 30)
                    {
                        HitAreaAnis[l].Release(true);
                    }
                }
            }
            else if (type == SkillAniType.FLY)
            {
                for (int l = FlyAnis.Count - 1; l >= 0; l--)
                {
                    FlyAnis[l].Release(true);
                }
            }
            else
            {
                if (animations.TryGetValue(type, out SkillAnimation ani))
                {
                    ani.Release(true);
                }
            }
            if (CanRelease)
            {
                Release();
            }
        }

        public void ReleaseAnisAtReleaseCaster(bool castActionFinished)
        {
            // Used when the caster goes away: cast effects end at once, and the cast action is
            // marked finished only if the caller asks for it.
            if (Released) return;
            ReleaseCastAni();
            if (castActionFinished)
            {
                CastActionFinished();
            }
            if (CanRelease)
            {
                Release();
            }
        }

        public void OnReleaseAni(SkillAnimation ani)
        {
            // Callback from a child effect ending; hit-area and fly effects are matched by
            // instance, cast-family ones by type, and each removal may satisfy CanRelease.
            if (!Released)
            {
                if (ani.Type == SkillAniType.HIT_AREA)
                {
                    if (HitAreaAnis.Remove(ani) && CanRelease)
                    {
                        Release();
                    }
                }
                else if (ani.Type == SkillAniType.FLY)
                {
                    if (FlyAnis.Remove(ani) && CanRelease)
                    {
                        Release();
                    }
                }
                else if (animations.ContainsKey(ani.Type))
                {
                    animations.Remove(ani.Type);
                    if (CanRelease)
                    {
                        Release();
                    }
                }
            }
        }

        public void CastActionFinished()
        {
            // Runs once per cast; later calls return early.
            if (Released || castActionFinished) return;
            castActionFinished = true;
            // A hurt set to trigger on CLIP counts as fired when the cast clip ends.
            if (!HurtTriggered && aniDB != null && aniDB.hurt != null && aniDB.hurt.trigger == SkillAniType.CLIP)
            {
                HurtTriggered = true;
            }
            // Shows hurts now if the hurt event fired, none is configured, the trigger is NONE on
            // a non-fly spell, or no child effect is left that could still fire it; for example a
            // FLY-triggered hurt with a fly effect still running waits for that effect.
            if (castInfo != null && (HurtTriggered || aniDB == null || aniDB.hurt == null ||
                ((aniDB.hurt.trigger == SkillAniType.NONE && !Spell.IsFlySkill) || (HitAreaAnis.Count == 0 && FlyAnis.Count == 0 && animations.Count == 0))))
            {
                module.ShowHurt(castInfo.hurts);
            }
            if (CanRelease)
            {
                Release();
            }
            else
            {
                // While other effects or hurts are still pending, cast effects are moved under the
                // effect root and the wrapper stays live.
                TakeCastAniToRoot();
            }
        }

        public void Release()
        {
            if (Released) return;
            // Released is set before any child is released so OnReleaseAni calls made during this
            // method return early; hurts still held by both infos are shown before the infos are
            // released.
            Released = true;
            focuser = null;
            Spell = null;
            aniDB = null;
            this.SyncedCastAni = false;
            castActionFinished = false;
            waitAnis.Clear();
            HurtTriggered = false;
            hurt2ndTriggered = false;
            FlyTriggered = false;
            if (castInfo != null)
            {
                module.ShowHurt(castInfo.hurts);
                castInfo.Release(false);
                castInfo = null;
            }
            if (castInfo2nd != null)
            {
                module.ShowHurt(castInfo2nd.hurts);
                castInfo2nd.Release(false);
                castInfo2nd = null;
            }
            if (animations.Count > 0)
            {
                // Enumerating the dictionary is fine here because OnReleaseAni no longer removes
                // entries once Released is set.
                foreach (var item in animations)
                {
                    item.Value.Release(false);
                }
                animations.Clear();
            }
            if (HitAreaAnis.Count > 0)
            {
                for (int i = HitAreaAnis.Count - 1; i >= 0; i--)
                {
                    HitAreaAnis[i].Release(false);
                }
                HitAreaAnis.Clear();
            }
            if (FlyAnis.Count > 0)
            {
                for (int i = FlyAnis.Count - 1; i >= 0; i--)
                {
                    FlyAnis[i].Release(false);
                }
                FlyAnis.Clear();
            }
        }

        public List<SkillAnimation> HitAreaAnis { get; } = new List<SkillAnimation>();
        public List<SkillAnimation> FlyAnis { get; } = new List<SkillAnimation>();

        /// <summary>
        /// Private so that instances only come from the pool through Take.
        /// </summary>
        private SkillAniWrapper()
        {
        }
        /// <summary>
        /// Fires the node's follow-up events at once, ignoring their timing, when its effect is not
        /// shown; for the fly node of a fly skill it also shows castInfo's hurts, since no flying
        /// effect will show them.
        /// </summary>
        private void TriggerNode(SkillAniNodeDB node)
        {
            if (node == null) return;
            if (node.triggeredType != null && node.triggeredType.Length > 0)
            {
                for (int i = 0, il = node.triggeredType.Length; i < il; i++)
                {
                    PlayAni(node.triggeredType[i]);
                }
            }
            if (aniDB.fly == node && castInfo != null && castInfo.spell.IsFlySkill)
            {
                module.ShowHurt(castInfo.hurts);
            }
        }
    }
}
