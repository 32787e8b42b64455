/*
 * Revival: puts the unit back on its idle clip, refreshes its head HP display and finishes on the
 * first execute; a new RELIVE request re-enters it.
 */
namespace HotUpdate.Play
{
	/// <summary>复活</summary>
	public class ReliveAction : BehaviorAction
	{
		public override int Type { get => ActionType.RELIVE; }

		protected override void DoEnter(IBehaviorData data)
		{
			data.Release();
			unit.Animator.Play(ClipType.IDLE);
			unit.HeadInfo?.ValidateHpActive();
		}

		protected override ActionStatus DoExecute()
		{
			return ActionStatus.Finish;
		}

		protected override void DoExit()
		{
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			if(data != null)
			{
				if(data.Type == Type)
				{
					againDoEnter = true;
					return true;
				}
                else if(Status != ActionStatus.Running)
					return false;
				return data.State == StateType.INVALID;
			}
			else
				return Status == ActionStatus.Running;
		}
	}
}
