/*
 * Plays the charge clip and holds CAST_READYING, the state under which the composite accepts abort
 * and next messages. It fires the CAST_READYING animation once at castReadying.triggerTime. It
 * does not end when the clip loops; it keeps running until the composite resets it, a debug cast
 * passes 3 normalized plays, or 5 seconds go by without the clip appearing.
 */
namespace HotUpdate.Play
{
	public class CastReadyingAction : BehaviorAction
	{
		protected string clip;
		protected SkillAniDB aniDB;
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
			if (this.aniDB != null)
			{
				this.clip = this.aniDB.readyingClip;
				// The trigger is only armed when the clip config has a castReadying entry.
				this.checkingTriggered = this.aniDB.castReadying != null;
			}
			else
			{
				this.checkingTriggered = false;
			}
			this.clipStartTime = UnityEngine.Time.time;
			unit.State.Effective(StateType.CAST_READYING);

			if (string.IsNullOrEmpty(this.clip))
			{
				this.clip = "idle";
			}
			unit.Animator.Play(this.clip, unit.Animator.Clip == this.clip);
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
				// Same seconds comparison as the ready action: normalized time × clip length
				// against triggerTime.
				if (this.checkingTriggered && (this.aniDB.castReadying.triggerTime <= info.normalizedTime * info.length))
				{
					this.checkingTriggered = false;
					this.data.data.wrapper.PlayAni(SkillAniType.CAST_READYING);
				}
				if (this.data.data.debug && info.normalizedTime > 3)
				{
					return ActionStatus.Finish;
				}
			}
			else if (UnityEngine.Time.time - this.clipStartTime > 5)
			{
				return ActionStatus.Finish;
			}

			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			unit.State.Ineffective(StateType.CAST_READYING);
			// Releases the charge animation started by the trigger.
			this.data.data.wrapper.ReleaseAni(SkillAniType.CAST_READYING);
			this.checkingTriggered = false;
			this.clip = string.Empty;
			this.data = null;
			this.aniDB = null;
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			// Only spells marked as ready skills have a charge step.
			return (data as CastData).data.spell.IsReadySkill;
		}
	}
}
