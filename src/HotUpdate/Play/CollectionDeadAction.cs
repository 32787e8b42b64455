/*
 * Collection death: it releases the entry data, deactivates the unit data and holds DEAD for TIME
 * seconds, counted with deltaTime. Then it finishes, and the exit reactivates the unit unless it
 * was released.
 */
namespace HotUpdate.Play
{
	public class CollectionDeadAction : BehaviorAction
	{
		const float TIME = 2;

		private float duration;

		public override int Type
		{
			get
			{
				return TYPE_DEAD;
			}
		}

		protected override void DoEnter(IBehaviorData data)
		{
			data.Release();

			this.duration = 0;
			unit.Data.SetActive(false);
			unit.State.Effective(StateType.DEAD);
		}

		protected override ActionStatus DoExecute()
		{
			this.duration += UnityEngine.Time.deltaTime;
			if (this.duration >= TIME)
			{
				return ActionStatus.Finish;
			}
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			if (!this.unit.Released)
			{
				unit.State.Ineffective(StateType.DEAD);
				unit.Data.SetActive(true);
			}
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			// New dead data re-enters and restarts the timer.
			if (data != null && data.Type == Type)
			{
				this.againDoEnter = true;
				return true;
			}

			return this.Status == ActionStatus.Running;
		}
	}
}
