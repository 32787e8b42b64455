/*
 * Death for god-protect units: it releases the head info and waits for the "die" clip to finish,
 * or for the unit to become inactive, or for 3 seconds without the clip. It then schedules the
 * unit's removal once through a timer. It never finishes on its own; the exit clears the flag and
 * any pending removal.
 */
namespace HotUpdate.Play
{
	public class GodProtectDeadAction : DeadAction
	{
		private float deadTime;
		private bool triggeredRemove;

		protected override void DoEnter(IBehaviorData value)
		{
			base.DoEnter(value);

			this.deadTime = UnityEngine.Time.time;
			unit.ReleaseHeadInfo();
			if (unit.Locked)
			{
				CameraManager.Ins.LockUnit(null, true);
			}
		}

		protected override ActionStatus DoExecute()
		{
			// triggeredRemove makes the removal scheduling happen only once per death.
			if (!this.triggeredRemove)
			{
				if (!unit.Actived)
				{
					this.DealWithRemove();
					return ActionStatus.Running;
				}

				var info = this.unit.Animator.GetCurrentAnimatorStateInfo();
				if (info.IsName("die"))
				{
					if (info.normalizedTime >= 1)
					{
						this.DealWithRemove();
					}
				}
				else if (UnityEngine.Time.time - this.deadTime > 3.0f)
				{
					this.DealWithRemove();
				}
			}
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			base.DoExit();
			this.triggeredRemove = false;
			Timer.Clear(this.RemoveUnit);
		}

		private void DealWithRemove()
		{
			this.triggeredRemove = true;
			Timer.Once(1, RemoveUnit);
		}

		private void RemoveUnit()
		{
			UnitManager.Ins.RemoveUnit(unit.Guid, unit.Type);
		}
	}
}
