/*
 * Holds per-cast state for skills whose casting spans several frames, and pools those objects by
 * cast type. CastDataFactory.Take pops a released instance for the spell's cast type and calls
 * Awake on it, or asks the spell to create a new one; the caller then fills the public fields, and
 * subclasses supply Cast, DoEnter, DoExecute and the warning-effect behaviour. Release clears the
 * shared fields, applies any pending rush offset to the caster, and hands the instance back
 * through CastDataFactory.Restore, so an instance must not be used after its Release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 施法数据，用于多帧施法的数据储存
    /// </summary>
    public abstract class BaseCastData
    {
        /// <summary>是否已释放</summary>
        public bool Released { get; private set; }
        /// <summary>
        /// The base Release leaves this field in place, so subclasses can still reach the caster
        /// after calling base.Release.
        /// </summary>
        public UnitBase caster;
        public SkillAniWrapper wrapper;
        public Skill skill;
        public SkillAniDB aniDB;
        public SpellBaseDB spell;
        public int spellIndex;
        /// <summary>
        /// Reset to 0 by Release; subclasses offer a ready clip only while it is still 0.
        /// </summary>
        public int tickTimes;
        /// <summary>对移动对象一些特殊上下位移操作</summary>
        public Vector2 rush = Vector2.zero;
        public bool debug;

        /// <summary>是否发动位移</summary>
        public virtual bool HasRush
        {
            // Vector2.zero doubles as "no rush", so a rush offset of exactly zero cannot be
            // expressed.
            get { return rush != Vector2.zero; }
        }

        public abstract int Type { get; }

        public virtual bool HasReadyClip
        {
            get { return false; }
        }

        public virtual bool HasIdleState
        {
            get { return false; }
        }

        public virtual void Awake()
        {
            // Only the flag is reset here; the other fields were already cleared by Release before
            // the instance went into the pool.
            Released = false;
        }

        public virtual void Release()
        {
            // Repeated calls do nothing, so the instance is pushed into the pool at most once per
            // use.
            if (Released)
            {
                return;
            }

            // Set before Restore below, which refuses instances whose Released flag is still
            // false.
            Released = true;
            wrapper = null;
            skill = null;
            aniDB = null;
            spell = null;
            spellIndex = 0;
            tickTimes = 0;
            // A pending rush is applied to the caster as its final position before the offset is
            // cleared, unless the caster is gone or already released.
            if (rush != Vector2.zero)
            {
                if (caster != null && !caster.Released)
                {
                    caster.Body.SetPostion(rush);
                }

                rush = Vector2.zero;
            }

            debug = false;
            // Called last so the instance reaches the pool with its shared fields already reset.
            CastDataFactory.Restore(this);
        }

        public virtual void SetAttackTarget(UnitData target, Vector3 position)
        {
        }

        /// <summary>
        /// 开始主动施放技能
        /// </summary>
        public virtual bool Cast()
        {
            // The default logs the cast-data class and spell id and reports failure; types that
            // support active casting override it.
            LogUtil.LogError($"此类型技能尚未实现主动施放逻辑：type={GetType().Name}，skillId={spell.id}");
            return false;
        }

        /// <summary>是否需要进行表演状态转换流程</summary>
        public virtual bool IsNeedTransition(BaseCastData casting)
        {
            return true;
        }

        /// <summary>
        /// 表演状态转换流程
        /// </summary>
        public virtual CastStatus DoReady()
        {
            return CastStatus.None;
        }

        /// <summary>进入此状态，进行临时需要处理的数据（如远程攻击进入此状态前播放动作）</summary>
        /// <returns>是否需要转换到下一个状态</returns>
        public virtual bool DoEnter()
        {
            return false;
        }

        /// <summary>
        /// 执行主体
        /// </summary>
        public virtual CastStatus DoExecute()
        {
            return CastStatus.None;
        }

        public abstract void ValidateForward();
        /// <summary>显示伤害目标框</summary>
        public abstract void ShowWarnEffect();
        /// <summary>移除伤害目标框</summary>
        public abstract void RemoveWarnEffect();
    }

    public static class CastDataFactory
    {
        /// <summary>
        /// One stack of released instances per cast-data type key; a key's stack is only created
        /// the first time Take sees that key.
        /// </summary>
        private static readonly Dictionary<int, Stack<BaseCastData>> pools = new Dictionary<int, Stack<BaseCastData>>();

        public static BaseCastData Take(SpellBaseDB spell)
        {
            BaseCastData data;
            // A pooled instance is used only when the stack for the spell's CastDataType has one;
            // otherwise the spell builds a fresh instance, which starts with Released false and so
            // needs no Awake.
            if (pools.TryGetValue(spell.CastDataType, out var stack))
            {
                if (stack.Count > 0)
                {
                    data = stack.Pop();
                    data.Awake();
                }
                else
                {
                    data = spell.CreateCastData();
                }
            }
            else
            {
                stack = new Stack<BaseCastData>();
                pools.Add(spell.CastDataType, stack);
                data = spell.CreateCastData();
            }

            return data;
        }

        /// <summary>
        /// Pushes onto the stack keyed by the instance's own Type; unreleased instances are logged
        /// and rejected, and if Take has never created that stack the instance is not kept.
        /// </summary>
        public static void Restore(BaseCastData data)
        {
            if (!data.Released)
            {
                LogUtil.LogError("BaseCastData尚未销毁，无法存入对象池中！");
                return;
            }

            if (pools.TryGetValue(data.Type, out var stack))
            {
                stack.Push(data);
            }
        }

        public static void Clear()
        {
            // Empties every stack but keeps the keys, so later Restore calls still find their
            // stacks.
            foreach (var kv in pools)
            {
                kv.Value.Clear();
            }
        }
    }
}
