/*
 * Casting state with empty hooks. Its CanExecute is the most permissive of the cast states: it
 * lets another cast through, and it lets movement through when the unit's behaviour allows moving
 * during a cast.
 */
using System;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 释放技能 采集 中
    /// 可覆盖行为: 无
    /// </summary>
    public class CastingState : IUnitState
    {
        public bool Accrued => false;
        public int Type => StateType.CASTING;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            //可无视cast的移动
            if (data.Type == BehaviorType.MOVE)
            { 
                // Movement depends on a per-unit flag, so two units in this state can answer a
                // MOVE differently.
                return unit.Behavior.ThreadMoveInCasting;
            }
            
            //又要再放技能了
            if (data.Type == BehaviorType.CAST)
            {
                return true;
            }
            
            // The literal type 19 passes alongside dead, repel and idle behaviour, and so does
            // data with an INVALID State.
            return  data.Type == BehaviorType.DEAD || data.Type == BehaviorType.REPEL || data.Type == 19 || data.Type == BehaviorType.IDLE || data.State == StateType.INVALID;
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
