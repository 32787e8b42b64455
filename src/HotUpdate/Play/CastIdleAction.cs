/*
 * Cast-type action that plays "idle" and stays running while the unit is active, accepted only
 * when the cast data reports an idle state.
 */
namespace HotUpdate.Play
{
	public class CastIdleAction : BehaviorAction
	{
		public override int Type
		{
			get
			{
				return TYPE_CAST;
			}
		}

		protected override void DoEnter(IBehaviorData value)
		{
			unit.Animator.Play("idle", false);
		}

		protected override ActionStatus DoExecute()
		{
			if (!unit.Actived)
			{
				return ActionStatus.Finish;
			}
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			return (data as CastData).data.HasIdleState;
		}
	}
}
