/*
 * Behavior-tree action for spirit data. Entering stores the data, applies its state to the unit
 * and turns the hero's spiriting flag on. On exit the state is removed and the data released. The
 * flag is then cleared only for the self unit or unit data that is not released.
 */
using HotUpdate;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 精神控制行为
    /// </summary>
    public class SpiritAction : BehaviorAction
    {
        protected SpiritData data;

        public override int Type => BehaviorType.SPIRIT;

        protected override void DoEnter(IBehaviorData value)
        {
            // Re-entry releases the data held from the previous entry.
            data?.Release();
            data = value as SpiritData;
            unit.State.Effective(data.State);
            if (unit.Data != null)
                (unit.Data as HeroData).UpdateSpiriting(true);
            unit.HeadInfo?.ValidateHpActive();
        }

        protected override ActionStatus DoExecute()
        {
            // The action never completes by itself.
            return ActionStatus.Running;
        }
        protected override void DoExit()
        {
            unit.State.Ineffective(data.State);
            data.Release();
            data = null;
            //失效状态分为公屏玩家退出时的短暂失效和真实玩家下线失效
            //短暂失效时保留精神控制数据，公屏人员登录时继续使用此状态
            if (unit.Data != null)
            {
                if (unit.IsSelf || !unit.Data.Released)
                {
                    (unit.Data as HeroData).UpdateSpiriting(false);
                }
            }

        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null && data.Type == Type)
            {
                // New spirit data requests DoEnter again; otherwise the action stays selected only
                // while running.
                againDoEnter = true;
                return true;
            }
            return Status == ActionStatus.Running;
        }
    }
}
