/*
 * Plays "die", applies the state carried by the DeadData, and makes the unit unselectable,
 * clearing any selection or camera lock on it. It never finishes on its own. The exit reverts the
 * state and re-enables selection for units other than the player's own.
 */
namespace HotUpdate.Play
{
	public class DeadAction : BehaviorAction
	{
		protected DeadData data;

		public override int Type
		{
			get
			{
				return TYPE_DEAD;
			}
		}

		protected override void DoEnter(IBehaviorData value)
		{
			// Re-entry releases the previous DeadData before taking the new one.
			data?.Release();

			this.data = value as DeadData;
			unit.Animator.Play("die", false);
			unit.State.Effective(this.data.State);
			unit.Body.SelectEnabled = false;
			if (unit.Data.Selected)
			{
				SceneController.Ins.SelectedUnit = null;
			}
			unit.HeadInfo?.ValidateHpActive();
			if (unit.Locked)
			{
				CameraManager.Ins.LockUnit(null, true);
			}
		}

		protected override ActionStatus DoExecute()
		{
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			if (!unit.Released)
			{
				unit.State.Ineffective(this.data.State);
				if (!unit.IsSelf)
				{
					unit.Body.SelectEnabled = true;
				}
			}
			this.data?.Release();
			this.data = null;
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			if (data != null)
			{
				if (data.Type == Type)
				{
					this.againDoEnter = true;
					return true;
				}
				// Revive data is refused while dead; other data is refused only when the action is
				// not running.
				if (data.Type == TYPE_REVIVE && this.Status == ActionStatus.Running)
				{
					return false;
				}
			}
			return this.Status == ActionStatus.Running;
		}
	}
}
