/*
 * Plays the spell's ready clip and holds CAST_READY_START, which the composite checks when a next
 * message arrives. Each tick it calls data.DoReady. A Finish result ends the action, and while the
 * result is Running the action keeps going regardless of the clip. Otherwise it waits for the clip
 * to end, or 3 seconds if the clip never appears. The CAST_READY animation fires once when the
 * clip reaches castReady.triggerTime.
 */
namespace HotUpdate.Play
{
	public class CastReadyAction : BehaviorAction
	{
		protected string clip;
		protected SkillAniDB aniDB;
		protected SkillAniWrapper wrapper;
		protected bool checkingTriggered;
		protected float clipStartTime;

		protected CastData data;

		public override int Type
		{
			get
			{
				return TYPE_CAST;
			}
		}

		protected override void DoEnter(IBehaviorData value)
		{
			this.data = value as CastData;
			this.aniDB = this.data.data.aniDB;
			this.wrapper = this.data.data.wrapper;
			if (this.aniDB != null)
			{
				this.clip = this.aniDB.readyClip;
				// The trigger is only armed when the clip config has a castReady entry.
				this.checkingTriggered = this.aniDB.castReady != null;
			}
			else
			{
				this.checkingTriggered = false;
			}
			unit.State.Effective(StateType.CAST_READY_START);

			if (string.IsNullOrEmpty(this.clip))
			{
				// Falls back to "idle" when there is no aniDB or no ready clip.
				this.clip = "idle";
			}
			unit.Animator.Play(this.clip, unit.Animator.Clip == this.clip);
			this.clipStartTime = UnityEngine.Time.time;
		}

		protected override ActionStatus DoExecute()
		{
			if (!unit.Actived)
			{
				return ActionStatus.Finish;
			}

			var status = this.data.data.DoReady();
			if (status == CastStatus.Finish)
			{
				return ActionStatus.Finish;
			}

			var info = this.unit.Animator.GetCurrentAnimatorStateInfo();
			if (status == CastStatus.Running)
			{
				if (info.IsName(this.clip))
				{
					this.CheckTrigger(info);
				}
				return ActionStatus.Running;
			}

			if (info.IsName(this.clip))
			{
				if (info.normalizedTime >= 1)
				{
					return ActionStatus.Finish;
				}
				this.CheckTrigger(info);
			}
			else if (UnityEngine.Time.time - this.clipStartTime > 3)
			{
				return ActionStatus.Finish;
			}

			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			unit.State.Ineffective(StateType.CAST_READY_START);
			this.checkingTriggered = false;
			this.clip = string.Empty;

			this.wrapper = null;
			this.aniDB = null;
			this.data = null;
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			return (data as CastData).data.HasReadyClip;
		}

		private void CheckTrigger(UnityEngine.AnimatorStateInfo info)
		{
			// triggerTime is in seconds and is compared with normalized time × clip length; for
			// example, 0.4 of a 2-second clip gives 0.8. The flag is cleared so it fires only
			// once.
			if (this.checkingTriggered && (this.aniDB.castReady.triggerTime <= info.normalizedTime * info.length))
			{
				this.checkingTriggered = false;
				this.wrapper.PlayAni(SkillAniType.CAST_READY);
			}
		}
	}
}
