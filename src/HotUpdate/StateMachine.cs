/*
 * Tracks which state types a unit owns and which of them are currently in effect, with a count so
 * several sources can keep one state active. Subclasses fill possessed and set unit in Initialize.
 * Effective and Ineffective then move types into and out of effectived, calling the state's own
 * hooks only on the first activation and the final release. Queries and the skill check read only
 * effectived, and Reset clears it without calling any Ineffective hook.
 */
using System.Collections.Generic;

namespace HotUpdate
{
    public abstract class StateMachine
    {
        /// <summary>
        /// Owner passed to every IUnitState callback. The base class never assigns it, so it holds
        /// whatever Initialize stores.
        /// </summary>
        protected UnitBase unit;

        /// <summary>
        /// 按编号写名字的状态类型（名字前面的数就是 StateType 的值：10 收招，107 禁普攻，108 禁技能，110 混乱）
        /// </summary>
        public static class EffectiveCode
        {
            public const int _10_Special = 10;
            public const int _107_BeforePraisePowerSuit = 107;
            public const int _108_Unknown = 108;
            public const int _110_Death = 110;
        }

        /// <summary>
        /// 不可控状态
        /// </summary>
        public abstract bool IsUncontrolled { get; }

        /// <summary>
        /// 不可移动状态
        /// </summary>
        public abstract bool IsUnmovable { get; }

        /// <summary>
        /// 移动状态
        /// </summary>
        public abstract bool IsMoving { get; }

        /// <summary>
        /// 闲置状态
        /// </summary>
        public abstract bool IsIdling { get; }

        /// <summary>
        /// 施法状态
        /// </summary>
        public abstract bool IsCasting { get; }

        /// <summary>
        /// 死亡状态
        /// </summary>
        public abstract bool IsDead { get; }

        /// <summary>
        /// 记录单位所拥有的所有状态
        /// </summary>
        protected Dictionary<int, IUnitState> possessed = new Dictionary<int, IUnitState>();

        /// <summary>
        /// 存档单位当前己生效的状态，以及当前生效状态的计数
        /// 计数若大于1则说明多个生效因子设置了该状态为生效
        /// </summary>
        protected Dictionary<int, int> effectived = new Dictionary<int, int>();

        protected StateMachine()
        {
        }

        /// <summary>
        /// 初始化状态机
        /// </summary>
        public abstract void Initialize(UnitBase unit);

        /// <summary>
        /// 使目标状态生效
        /// </summary>
        public virtual bool Effective(int stateType)
        {
            // State types not registered in possessed are ignored and report false.
            if (possessed.TryGetValue(stateType, out IUnitState state))
            {
                if (false == effectived.ContainsKey(stateType))
                {
                    // A first activation stores a count of 1 and runs the state's Effective hook.
                    // A repeat call raises the count only when the state is Accrued, so a
                    // non-accruing state stays at 1 and a single Ineffective ends it. For an
                    // Accrued state, two calls give a count of 2 with one hook run, and only the
                    // second Ineffective runs the release hook.
                    effectived.Add(stateType, 1);
                    //状态的意义是在生效状态下的一段期间生效，而非只在挂上状态的那一刻生效
                    state.Effective(unit);
                }
                else if (state.Accrued)
                {
                    //实现多次拥有多次生效
                    effectived[stateType] += 1;
                }

                // Returns true even when a repeat call changed nothing.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 使目标状态失效
        /// </summary>
        public virtual bool Ineffective(int stateType)
        {
            // A type that is not in effect returns false, so extra calls cannot push the count
            // below zero.
            if (effectived.ContainsKey(stateType))
            {
                effectived[stateType]--;
                if (effectived[stateType] <= 0)
                {
                    effectived.Remove(stateType);
                    // Indexing possessed directly is sound because effectived only gains keys
                    // through Effective, which requires the key to be in possessed.
                    possessed[stateType].Ineffective(unit);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取状态信息
        /// </summary>
        public IUnitState GetState(int stateType)
        {
            if (effectived.ContainsKey(stateType))
            {
                // Non-null only while the state is in effect; a state that is owned but inactive
                // yields null.
                return possessed[stateType];
            }

            return null;
        }

        /// <summary>
        /// 是否存在目标状态
        /// </summary>
        public bool HasEffective(int stateType)
        {
            return effectived.ContainsKey(stateType);
        }

        /// <summary>
        /// 重置状态机
        /// </summary>
        public void Reset()
        {
            // Only the active counts are dropped. possessed keeps its registrations, and no
            // Ineffective hook runs.
            effectived.Clear();
        }

        /// <summary>
        /// 判断技能是否可执行
        /// </summary>
        public bool CanExecute(IBehaviorData data)
        {
            // Behaviours with a State of 0 or less skip the check. Otherwise every active state
            // must allow the behaviour, and the first refusal returns false.
            if (data.State <= 0)
            {
                return true;
            }

            foreach (var kv in effectived)
            {
                if (false == possessed[kv.Key].CanExecute(unit, data))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
