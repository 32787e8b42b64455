/*
 * Plays a skill's attack clip and, while it runs, fires timed sub-animations, applies scheduled
 * playback speed changes and moves the unit along a dash toward a target point. DoEnter stores the
 * CastData, sets up the dash with InitRush and starts the clip with DoCast. After that, each
 * DoExecute reads the animator state, converts clip progress into elapsed seconds with
 * CalculateTime and runs DoCheck while any of the three checks is still pending. DoExit plays any
 * triggered animations that were not reached, puts an unfinished dash at its end point and clears
 * the per-cast state.
 */
namespace HotUpdate.Play
{
	public class CastAction : BehaviorAction
	{
		/// <summary>
		/// Animator state name for this cast; DoExecute only measures progress while the animator
		/// is in this state, and DoExit resets it to empty.
		/// </summary>
		protected string clip;
		/// <summary>
		/// True while a dash toward rushEPos is pending. Rush clears it when the dash ends; if it
		/// is still set at DoExit, the unit is placed at rushEPos.
		/// </summary>
		protected bool rushing;
		/// <summary>
		/// Distance per second along direction for a linear dash; 0 tells DoCheck to work it out
		/// from the clip length.
		/// </summary>
		protected float rushSpeed;
		/// <summary>
		/// Elapsed clip time to wait before the dash starts moving.
		/// </summary>
		protected float rushSTime;
		protected float rushTime;
		protected UnityEngine.Vector2 rushSPos;
		protected UnityEngine.Vector2 rushEPos;
		protected SkillAniDB aniDB;
		protected float clipSpeed;

		private SpellBaseDB spell;

		/// <summary>
		/// Next entry of aniDB.triggeredTime / triggeredType to fire.
		/// </summary>
		protected int triggeredIndex;
		protected bool checkingTriggered;
		protected int speedIndex;
		/// <summary>
		/// NONE means no speed schedule, and CalculateTime then uses absolute progress. RUNNING
		/// means entries remain, and COMPLETED means all have been applied.
		/// </summary>
		protected StateEnum speedCheckState;
		protected float clipStartTime;
		/// <summary>
		/// Elapsed clip time, scaled by the animator's FixedSpeed, that the triggered, speed and
		/// dash schedules are compared against.
		/// </summary>
		protected float time;
		/// <summary>
		/// Last normalized time seen, so CalculateTime can add only the progress since the previous
		/// tick.
		/// </summary>
		protected float normalizedTime;
		protected CastData data;
		/// <summary>
		/// Set by the composite when a new cast replaces this one; DoExit passes its negation to
		/// PlayAni when flushing triggered animations.
		/// </summary>
		protected bool innerTransition;
		/// <summary>
		/// Set when DoEnter gets null data, so the next DoExecute finishes at once.
		/// </summary>
		protected bool beBreak;
		/// <summary>
		/// Length and unit direction of the dash vector, used by the CROSS curve and the linear
		/// dash.
		/// </summary>
		protected float magnitude;
		protected UnityEngine.Vector2 direction;

		public override int Type
		{
			get
			{
				return TYPE_CAST;
			}
		}

		/// <summary>
		/// Cast speed multiplier from the unit's buffs. It is 1 when there is no spell, when the
		/// spell sets noChange, or when the unit has no buffer.
		/// </summary>
		private float BuffCastClipSpeed
		{
			get
			{
				if (this.spell == null || this.spell.noChange || (this.unit.Data as LivingData).Buffer == null)
				{
					return 1;
				}
				return (this.unit.Data as LivingData).Buffer.CastClipSpeed;
			}
		}

		/// <summary>
		/// Ignored unless this action is running, so the flag only affects a cast in progress;
		/// DoExit clears it again.
		/// </summary>
		public void SetTransitionType(bool inner)
		{
			if (Status == ActionStatus.Running)
			{
				this.innerTransition = inner;
			}
		}

		protected override void DoEnter(IBehaviorData value)
		{
			if (value == null)
			{
				this.beBreak = true;
				return;
			}
			this.beBreak = false;
			this.data = value as CastData;
			this.aniDB = this.data.data.aniDB;
			this.spell = this.data.data.spell;

			// InitRush runs before DoCast because it relies on aniDB, which was just assigned, and
			// not on anything DoCast sets.
			this.InitRush();
			this.DoCast();
		}

		protected override ActionStatus DoExecute()
		{
			if (!unit.Actived || this.beBreak)
			{
				return ActionStatus.Finish;
			}

			var info = this.unit.Animator.GetCurrentAnimatorStateInfo();
			// Progress-based checks run only while the animator is in the cast clip; a normalized
			// time of 1 means one full play, which ends the action.
			if (info.IsName(this.clip))
			{
				if (info.normalizedTime >= 1)
				{
					return ActionStatus.Finish;
				}
				if (this.Checking)
				{
					this.CalculateTime(info);
					this.DoCheck(info);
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
			// Removes the CASTING state that the composite set on entry.
			unit.State.Ineffective(StateType.CASTING);

			// Plays every triggered animation not yet reached, at speed 1, so a cast that is cut
			// short still fires all of them. This is skipped while the map is not initialised.
			if (this.checkingTriggered && SceneController.Ins.MapInited)
			{
				while (this.triggeredIndex < this.aniDB.triggeredType.Length)
				{
					this.data.data.wrapper.PlayAni(this.aniDB.triggeredType[this.triggeredIndex], 1, !this.innerTransition, this.spell);
					++this.triggeredIndex;
				}
			}

			this.checkingTriggered = false;
			this.speedCheckState = StateEnum.NONE;
			// A dash that did not finish is completed instantly, unless a scene transition is in
			// progress. If the unit is focused, the camera view is refreshed afterwards.
			if (!unit.Released && this.rushing)
			{
				if (!LeaderUtils.SceneTransiting)
				{
					unit.Body.SetPostion(this.rushEPos);
				}
				if (unit.Focused)
				{
					SceneController.Ins.ValidateView(false, MoveState.NONE, default);
				}
			}
			this.rushing = false;

			this.clip = string.Empty;
			this.data = null;
			this.innerTransition = false;
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			// Always accepts, and sets againDoEnter so that new cast data re-runs DoEnter on this
			// action.
			this.againDoEnter = true;
			return true;
		}

		private void DoCast()
		{
			if (this.aniDB != null)
			{
				// Clip speed is the product of the clip speed, the buff multiplier and the spell's
				// AnimationSpeed. For example, 1.2 × 1.5 × 0.5 gives 0.9. Without aniDB, the speed
				// is just AnimationSpeed.
				this.clipSpeed = this.aniDB.speed * this.BuffCastClipSpeed;
				this.clip = this.aniDB.clip;
				this.InitCheckParam();
			}
			else
			{
				this.clipSpeed = 1;
			}
			this.clipSpeed *= this.data.data.spell.AnimationSpeed;

			// Falls back to "attack01" when there is no aniDB or its clip is empty.
			if (string.IsNullOrEmpty(this.clip))
			{
				this.clip = "attack01";
			}
			this.unit.Animator.Play(this.clip, true, this.clipSpeed, 0, 0, 0, false, true);

			// Resets the time counters so that CalculateTime and the schedules start from the
			// beginning of the new clip.
			this.time = 0;
			this.normalizedTime = 0;
			this.clipStartTime = UnityEngine.Time.time;
		}

		protected void InitRush()
		{
			// A dash only starts when data.rush is non-zero and more than 0.1 away from the unit.
			if (this.data.data.rush != UnityEngine.Vector2.zero && UnityEngine.Vector2.Distance(this.data.data.rush, this.unit.Body.Position2D) > 0.1f)
			{
				// A re-entry with the same end point keeps the dash already in progress instead of
				// restarting it from the current position.
				if (this.rushing && this.rushEPos == this.data.data.rush)
				{
					return;
				}

				this.rushing = true;

				this.rushSPos = unit.Body.Position2D;
				this.rushEPos = this.data.data.rush;
				this.magnitude = (this.rushEPos - this.rushSPos).magnitude;
				this.direction = (this.rushEPos - this.rushSPos).normalized;
				// With valid timing in aniDB, speed is distance ÷ rushTime; for example, 6 units
				// over 0.5 gives 12 per second. Otherwise rushSpeed is set to 0, so DoCheck
				// derives it from the clip, and the dash starts immediately.
				if (this.aniDB != null && this.aniDB.rushSTime >= 0 && this.aniDB.rushTime > 0)
				{
					this.rushSTime = this.aniDB.rushSTime;
					this.rushTime = this.aniDB.rushTime;
					this.rushSpeed = (this.rushEPos - this.rushSPos).magnitude / this.rushTime;
				}
				else
				{
					this.rushSTime = 0;
					this.rushSpeed = 0;
				}
				// Clears the target in the shared data so the same dash is not started again from
				// it.
				this.data.data.rush = UnityEngine.Vector2.zero;
			}
		}

		/// <summary>
		/// Places the unit as a function of the time since rushSTime. Once that time reaches
		/// rushTime, the unit is snapped to the end point and OnEndRush runs.
		/// </summary>
		protected void Rush()
		{
			if (this.time <= this.rushSTime)
			{
				return;
			}

			var passTime = this.time - this.rushSTime;
			if (passTime >= this.rushTime)
			{
				this.rushing = false;
				this.unit.Body.SetPostion(this.rushEPos);
				this.OnEndRush();
				return;
			}
			else
			{
				// CROSS scales the full dash vector by a curve evaluated at the fraction
				// completed. Otherwise the move is linear: from (0,0) to (6,0) at 12 per second,
				// 0.25 into the dash gives (3,0).
				if (this.spell.rushType == RushType.CROSS)
				{
					var speed = AnimationCurveUtil.CustomAnimationCurve.crossSkillCurve.Evaluate(passTime / this.rushTime);
					this.unit.Body.SetPostion(rushSPos + direction * magnitude * speed);
				}
				else
				{
					this.unit.Body.SetPostion(this.rushSPos + this.rushSpeed * passTime * this.direction);
				}
			}

			// While the dash is moving, a focused unit's camera view follows it, using the dash
			// end point as its target.
			if (unit.Focused)
			{
				SceneController.Ins.ValidateView(false, MoveState.SKILL_MOVE, MapTools.ToPosition3D(this.rushEPos));
			}
		}

		protected virtual void OnEndRush()
		{
			// A spell with blinkType 1 re-validates the facing direction after the dash lands.
			if (this.data != null && this.data.data.spell.blinkType == 1)
			{
				this.data.data.ValidateForward();
			}

			if (unit.Focused)
			{
				SceneController.Ins.ValidateView(false, MoveState.NONE, default);
			}
		}

		protected virtual bool Checking
		{
			get
			{
				// True while any schedule is still pending; once all are done, DoExecute stops
				// computing time and only waits for the clip to end.
				return this.checkingTriggered || this.speedCheckState == StateEnum.RUNNING || this.rushing;
			}
		}

		protected virtual void InitCheckParam()
		{
			// Each check is armed only when its array has entries.
			if (this.aniDB.triggeredTime != null && this.aniDB.triggeredTime.Length > 0)
			{
				this.triggeredIndex = 0;
				this.checkingTriggered = true;
			}
			if (this.aniDB.speedChange != null && this.aniDB.speedChange.Length > 0)
			{
				this.speedIndex = 0;
				this.speedCheckState = StateEnum.RUNNING;
			}
		}

		protected virtual void DoCheck(UnityEngine.AnimatorStateInfo info)
		{
			if (this.checkingTriggered)
			{
				this.CheckTriggered();
			}
			if (this.speedCheckState == StateEnum.RUNNING)
			{
				this.CheckSpeed();
			}
			if (this.rushing)
			{
				// A dash without its own timing spans one play of the clip scaled by FixedSpeed;
				// for example, length 1.0 with FixedSpeed 0.8 gives rushTime 0.8. Because the
				// distance is over 0.1, this runs only once.
				if (this.rushSpeed == 0)
				{
					rushTime = info.length * this.unit.Animator.FixedSpeed;
					rushSpeed = (this.rushEPos - this.rushSPos).magnitude / this.rushTime;
				}

				this.Rush();
			}
		}

		protected void CheckTriggered()
		{
			float Speed = this.unit.Animator.FixedSpeed;
			// Fires every entry whose time has passed in a single call, so a long frame catches up
			// on several. A negative time stops the loop, leaving that entry and later ones for
			// DoExit to flush.
			while (this.aniDB.triggeredTime[this.triggeredIndex] >= 0 && this.aniDB.triggeredTime[this.triggeredIndex] <= this.time)
			{
				this.data.data.wrapper.PlayAni(this.aniDB.triggeredType[this.triggeredIndex], Speed, false, this.spell);
				++this.triggeredIndex;
				if (this.aniDB.triggeredTime.Length <= this.triggeredIndex)
				{
					this.checkingTriggered = false;
					break;
				}
			}
		}

		protected void CheckSpeed()
		{
			var changeSpeed = 0f;
			// Consumes every entry whose time has passed and keeps only the last value. For
			// example, times [0.2, 0.5] and speeds [2, 1] at time 0.6 give 1 and set COMPLETED.
			while (this.aniDB.speedChangeTime[this.speedIndex] <= this.time)
			{
				changeSpeed = this.aniDB.speedChange[this.speedIndex];
				++this.speedIndex;
				if (this.aniDB.speedChange.Length <= this.speedIndex)
				{
					this.speedCheckState = StateEnum.COMPLETED;
					break;
				}
			}

			// A resulting value of 0 means no entry was reached this tick, so the speed is left
			// unchanged.
			if (changeSpeed == 0)
			{
				return;
			}
			// The new speed is scaled like the starting speed and is only pushed to the animator
			// and the sound when it differs. It also goes to the wrapper when speedChangeAffectAni
			// is set.
			changeSpeed *= this.data.data.spell.AnimationSpeed * this.BuffCastClipSpeed;
			if (changeSpeed != this.clipSpeed)
			{
				this.clipSpeed = changeSpeed;
				this.unit.Animator.ClipSpeed = this.clipSpeed;
				ManagedSingleton<AudioModule>.Ins.ModifyDynamicSoundPlaySpeed(unit.Guid, clipSpeed);
				if (this.aniDB.speedChangeAffectAni)
				{
					this.data.data.wrapper.ChangeCastAniSpeed(unit.Animator.FixedSpeed);
				}
			}
		}

		protected void CalculateTime(UnityEngine.AnimatorStateInfo info)
		{
			// With a speed schedule, time grows by the normalized delta × length × FixedSpeed, so
			// a speed change only affects later progress. For example, length 2, speed 1 and
			// progress 0.3→0.5 adds 0.4. Without a schedule, the time is computed absolutely.
			if (this.speedCheckState != StateEnum.NONE)
			{
				time += (info.normalizedTime - normalizedTime) * info.length * unit.Animator.FixedSpeed;
				normalizedTime = info.normalizedTime;
			}
			else
			{
				time = info.normalizedTime * info.length * unit.Animator.FixedSpeed;
			}
		}

	}
}
