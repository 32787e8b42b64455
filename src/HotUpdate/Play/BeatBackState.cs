/*
 * Knock-back state whose Effective and Ineffective hooks do nothing. All of its logic sits in
 * CanExecute, which accepts repel, dead and spirit behaviour, data whose State is INVALID, and
 * casts whose spell has no rush.
 */
using System;
using UnityEngine;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 被击退
    /// 可覆盖行为: 无
    /// </summary>
    public class BeatBackState : IUnitState
    {
        public bool Accrued => false;
        public int Type => StateType.BEAT_BACK;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            //被击退可能触发读条技能， 此时需要判断这个技能的特殊性
            if (data.Type == BehaviorType.CAST)
            {
                // Data typed CAST is expected to be a CastData. Only a rush value of zero passes,
                // so a spell with rush 1 is refused.
                var do_cast= data as HotUpdate.Play.CastData;
                return do_cast.data.spell.rush == 0;
            }
            return data.Type == BehaviorType.REPEL || data.State == StateType.INVALID || data.Type == BehaviorType.DEAD || data.Type == BehaviorType.SPIRIT;
        }

        /// <summary>
        /// 状态生效执行
        /// </summary>
        public void Effective(UnitBase unit)
        {
                
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
        }

    }
}
