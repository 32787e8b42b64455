/*
 * Plays the spell's off clip after the attack and holds the CAST_OFF state while it runs. It
 * finishes when the clip completes, when the unit becomes inactive, or when the clip has not
 * appeared 3 seconds after starting.
 */
namespace HotUpdate.Play
{
	public class CastOffAction : BehaviorAction
	{
		protected string clip;
		protected float clipStartTime;

		public override int Type
		{
			get
			{
				return 9;
			}
		}

		protected override void DoEnter(IBehaviorData value)
		{
			var data = value as CastData;
			this.clip = data.data.aniDB.offClip;
			// For the player's own unit, the leader behavior is notified unless the spell sets
			// ingoreMoveInterval.
			if (unit.IsSelf && !data.data.spell.ingoreMoveInterval)
			{
				((unit.Behavior as LeaderBehavior)).NoticeCastOff();
			}
			unit.State.Effective(StateType.CAST_OFF);
			unit.Animator.Play(this.clip, false);
			this.clipStartTime = UnityEngine.Time.time;
		}

		protected override ActionStatus DoExecute()
		{
			if (!unit.Actived)
			{
				return ActionStatus.Finish;
			}

			var info = this.unit.Animator.GetCurrentAnimatorStateInfo();
			if (info.IsName(this.clip))
			{
				if (info.normalizedTime >= 1)
				{
					return ActionStatus.Finish;
				}
			}
			else if (UnityEngine.Time.time - this.clipStartTime > 3)
			{
				return ActionStatus.Finish;
			}

			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			unit.State.Ineffective(StateType.CAST_OFF);
			this.clip = string.Empty;
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			// Skipped while the unit is moving; otherwise it requires an aniDB with a non-empty
			// offClip.
			if (unit.State.HasEffective(StateType.MOVING))
			{
				return false;
			}
			return (data as CastData).data.aniDB != null && !string.IsNullOrEmpty((data as CastData).data.aniDB.offClip);
		}
	}
}
