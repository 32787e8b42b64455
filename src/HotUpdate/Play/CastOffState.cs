using System;
using static HotUpdate.Play.LogicConsts;



namespace HotUpdate.Play
{
    /// <summary>
    /// 施法结尾
    /// </summary>
    public class CastOffState : IUnitState
    {
        public bool Accrued => false;
        public int Type => StateType.CAST_OFF;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // Always allows the switch, so any behaviour can end the cast-off phase.
            return true;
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
