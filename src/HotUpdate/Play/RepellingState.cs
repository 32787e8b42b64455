/*
 * Cast-stiffness state with empty hooks. Its CanExecute accepts beat-back, dead and spirit
 * behaviour, data whose State is Nu, and cast-ready data whose skill is a counter skill.
 */
using System;
using static HotUpdate.Play.LogicConsts;



namespace HotUpdate.Play
{
    /// <summary>
    /// 施法硬直
    /// 可覆盖行为: 无
    /// </summary>
    public class RepellingState : IUnitState
    {
        public bool Accrued => false;
        public int Type => Type_Repelling;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // The short-circuit && means the cast to CastData is attempted only for Type_CastReady
            // data. Cast-ready data whose skill is not a counter skill is refused.
            return  data.Type == Type_BeatBack || data.State == Nu|| data.Type == Type_Dead ||
                   data.Type == Type_Spirit|| 
                   (data.Type == Type_CastReady && (data as CastData).data.skill.IsCounterSkill);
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
