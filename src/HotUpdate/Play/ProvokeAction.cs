/*
 * Turns the unit toward its provoke target, plays the PROVOKE clip once and finishes when the clip
 * completes or the unit becomes inactive; a new PROVOKE request restarts it.
 */
namespace HotUpdate.Play
{
	/// <summary>挑衅</summary>
	public class ProvokeAction : BehaviorAction
	{
		public override int Type { get => ActionType.PROVOKE; }

		protected override void DoEnter(IBehaviorData data)
		{
			UnitBase target = (unit.Data as ProvokeUnitData).Targeter;
			if(target != null)
				unit.Body.SetForward(target.Body.Position3D - unit.Body.Position3D);
			unit.Animator.Play(ClipType.PROVOKE);
			// Nothing from the request is kept, so it is released at once.
			data.Release();
		}

		protected override ActionStatus DoExecute()
		{
			if(unit.Actived == false)
				return ActionStatus.Finish;
			var state = unit.Animator.GetCurrentAnimatorStateInfo();
			if(state.IsName(ClipType.PROVOKE) && state.normalizedTime >= 1f)
				return ActionStatus.Finish;
			return ActionStatus.Running;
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
