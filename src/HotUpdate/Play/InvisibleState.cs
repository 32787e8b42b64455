/*
 * Invisibility state that hides other units from the local player by moving their body to layer 31
 * and hiding their head info, then restores both on exit. Entry does nothing while the local unit
 * has the vision state, and EyesightState calls these two hooks directly to reveal units and hide
 * them again.
 */
using System;
using AOT;
using UnityEngine;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 隐身
    /// 可覆盖行为: 无
    /// </summary>
    public class InvisibleState : IUnitState
    {
        public bool Accrued => true;
        public int Type => State_Invisible_Active;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            return true;
        }

        /// <summary>
        /// 状态生效执行
        /// </summary>
        public void Effective(UnitBase unit)
        {
           
            // Effective leaves the local unit alone, and it hides no one while the local unit's
            // vision state is effective.
            if (!unit.IsSelf && !GlobalModule.SelfData.Unit.State.HasEffective(State_Vision_Active))
            {
                // A body already on layer 31 is not touched again, so a repeat entry does nothing
                // to it.
                if (unit.Body.Layer!=31)
                {
                    unit.Body.SetLayer(31);
                    unit.HeadInfo?.SetActive(false);
                }
                if (unit.Locked)
                {
                    //视角取消锁定
                    Singleton<CameraManager>.Ins.LockUnit(null,true);
                }
                
            }
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
            if (!unit.IsSelf)
            {
                // Only a body still on layer 31 goes back to its DefaultLayer, and head info is
                // shown again only for units that are Actived.
                if (unit.Body.Layer==31)
                {
                    unit.Body.SetLayer(unit.DefaultLayer);
                }
                if (unit.Actived)
                {
                    unit.HeadInfo?.SetActive(true);
                }
            }
        }
        

    }
}
