/*
 * Knockback for a unit. DoEnter tweens the body to the server's end position; for a knockdown on a
 * unit with a fall clip it times the fall against the imprisonment end, and a plain repel plays
 * HIT. DoExecute chains the lying, hit and get-up clips on the upStartTime/upEndTime schedule and
 * finishes at overTime. DoExit snaps the unit to the end position and clears state. For the own
 * unit, Skill_Repel events report the current display type, and -1 when it ends.
 */
using System;
using AOT;
using DG.Tweening;
using HotUpdate;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
	public class RepelAction : BehaviorAction
	{
		private RepelData data;
		/// <summary>
		/// Tween target; DoExit puts the unit here even if the tween was cut short.
		/// </summary>
		private Vector3 endPosition;
		/// <summary>动作名称</summary>
		private string clip;
		private float startTime;
		/// <summary>结束时间</summary>
		private float overTime;
		/// <summary>起身开始时间</summary>
		private float upStartTime;
		/// <summary>起身结束时间</summary>
		private float upEndTime;
		/// <summary>倒地持续时间</summary>
		private float knockBackDownDuration;
		/// <summary>击退表现类型</summary>
		private int repelType = -1;

		public override int Type { get => ActionType.REPEL; }

		protected override void DoEnter(IBehaviorData value)
		{
			// A hit during the repel adds a hit reaction only while lying down; the timing is
			// unchanged.
			if(value.Type == ActionType.HIT)
			{
				if (clip == ClipType.JIDAO_IDLE || clip == ClipType.JIDAO_FLOOR)
				{
					clip = ClipType.JIDAO_HIT;
					unit.Animator.Play(clip, true, 1f);
				}
				return;
			}
			ManagedSingleton<AudioModule>.Ins.StopDynamicSound(unit.Guid, string.Empty);
			RepelData data = value as RepelData;
			startTime = Time.time;
			endPosition = MapTools.ToPosition3D(data.position);
			unit.State.Effective(UnitStateType.HIT);
			// 处理前次的动画
			if (this.data != null)
			{
				// Chained repel: stop the old tween and keep the later imprisonment end.
				unit.Body.EffectiveMoveTrans?.DOKill();
				data.imprisonmentEndTime = Math.Max(this.data.imprisonmentEndTime, data.imprisonmentEndTime);
			}
			// Units without a fall clip are treated as plain hits.
			if(!unit.Animator.HasClip(ClipType.JIDAO_DOWN))
				data.repelType = HitType.HIT;
			int showType = HitType.REPEL;
			float animSpeed = 1;
			float duration;
			if(data.repelType == HitType.REPEL)
			{ // 击退倒地
				float clipLength = 1;
				if (unit.Animator.HasClip(ClipType.GROUND_UP))
					clipLength = unit.Animator.GetClipLength(ClipType.GROUND_UP);
				knockBackDownDuration = data.spell.knockBackDownDuration / 1000f;
				// Server times are in milliseconds; overTime adds the lying time after the push.
				duration = (data.imprisonmentEndTime - Singleton<ServerTime>.Ins.Time) / 1000f;
				overTime = startTime + duration + knockBackDownDuration;
				// Still down from an earlier knockdown: play JIDAO_HIT instead of falling again,
				// cap the slide at 6 units per second, and start the get-up no more than one
				// get-up clip before overTime.
				if(clip != ClipType.JIDAO_DOWN && startTime < upStartTime)
				{ // 免疫击倒状态下不播放击倒动作
					clip = ClipType.JIDAO_HIT;
					float duration2 = Vector3.Distance(endPosition, unit.Body.Position3D) / 6f; // 实际位移时间
					if(duration2 < duration)
						duration = duration2;
					upStartTime = overTime - Mathf.Min(overTime - upStartTime, clipLength);
				}
				else
				{
					clip = ClipType.JIDAO_DOWN;
					float downTime = knockBackDownDuration;
					float clipLength2 = unit.Animator.GetClipLength(ClipType.JIDAO_DOWN);
					// A fall clip longer than the push is stretched by moving lying time into it,
					// keeping at least half a get-up clip of lying. A 0.5 s push, 1.0 s lying, 1.2
					// s fall clip and 0.8 s get-up give a 1.1 s fall at speed 1.2/1.1 and 0.4 s of
					// lying, with the get-up starting at overTime - 0.4.
					if(clipLength2 > duration)
					{
						float cutStandTime = Mathf.Min(downTime, clipLength * 0.5f);
						duration += downTime - cutStandTime; // 调整停留时间
						if(duration > clipLength2)
						{
							downTime = cutStandTime + duration - clipLength2;
							duration = clipLength2;
						}
						else
							downTime = cutStandTime;
					}
					else
						duration = clipLength2;
					upStartTime = overTime - Mathf.Min(downTime, clipLength);
					animSpeed = clipLength2 / duration;
				}
				upEndTime = overTime;
                unit.Animator.Play(clip, true, animSpeed);
			}
			else
			{
				duration = (data.imprisonmentEndTime - Singleton<ServerTime>.Ins.Time) / 1000f;
				overTime = startTime + duration + knockBackDownDuration;
				float duration2 = Vector3.Distance(endPosition, unit.Body.Position3D) / 6f; // 实际位移时间
				if(duration2 < duration)
					duration = duration2;
				// While an earlier knockdown has not ended, the current clip is kept and the
				// display type stays REPEL.
				if(startTime > upEndTime)
				{ // 免疫击倒状态下不播放击倒动作
					showType = HitType.HIT;
					clip = ClipType.HIT;
                    unit.Animator.Play(clip, true, animSpeed);
				}
			}
			// The body faces away from the end position and slides there with OutSine easing;
			// OnTweenUpate copies the tween position into the body each frame.
			if(duration > 0 && Vector3.Distance(endPosition, unit.Body.Position3D) > 0.1f)
			{
				unit.Body.SetForward(unit.Body.Position3D - endPosition);
				unit.Body.EffectiveMoveTrans.DOMove(endPosition, duration).SetEase(Ease.OutSine).OnUpdate(OnTweenUpate);
				if(unit.Focused)
					Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, endPosition);
			}
			this.data?.Release();
			this.data = data;

			if(unit.IsSelf && repelType != showType)
			{
				repelType = showType;
				Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Repel, null, showType, false);
			}
		}

		protected override ActionStatus DoExecute()
		{
			if(unit.Actived == false)
				return ActionStatus.Finish;
			float currentTime = Time.time;
			if(currentTime >= overTime)
				return ActionStatus.Finish;
			// Once the get-up time has passed, the own unit reports -1, at most once because
			// repelType is then -1.
			if(unit.IsSelf && repelType != -1 && upStartTime > 0 && currentTime > upStartTime)
			{
				repelType = -1;
				Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Repel, null, repelType, false);
			}
			// 处理动画（持续动作播放完，结束动作才开始）
			AnimatorStateInfo state = unit.Animator.GetCurrentAnimatorStateInfo();
			// Clips change only while the tracked clip is the animator's current state, so each
			// clip plays out before the next starts.
			if (state.IsName(clip))
			{
				if(clip == ClipType.JIDAO_IDLE || clip == ClipType.JIDAO_FLOOR)
				{
					// The get-up rate is set to end exactly at upEndTime, so a 0.8 s clip with 0.4
					// s left plays at 2.
					if(currentTime >= upStartTime)
					{
						clip = ClipType.GROUND_UP;
						float clipLength = 1;
						if(unit.Animator.HasClip(ClipType.GROUND_UP))
							clipLength = unit.Animator.GetClipLength(ClipType.GROUND_UP);
						unit.Animator.Play(clip, true, clipLength / (upEndTime - currentTime));
					}
					return ActionStatus.Running;
				}
				if (state.loop == false && state.normalizedTime >= 1f)
				{
					float speed = 1;
					// Finished one-shot clips lead on: hit or get-up goes to IDLE, and fall or
					// lying hit goes to get-up when its time has come, otherwise to the matching
					// lying loop.
					if (clip == ClipType.HIT || clip == ClipType.GROUND_UP)
						clip = ClipType.IDLE;
					else if (clip == ClipType.JIDAO_HIT || clip == ClipType.JIDAO_DOWN)
					{
						if (currentTime >= upStartTime)
						{
							clip = ClipType.GROUND_UP;
							float clipLength = 1;
							if (unit.Animator.HasClip(ClipType.GROUND_UP))
								clipLength = unit.Animator.GetClipLength(ClipType.GROUND_UP);
							speed = clipLength / (upEndTime - currentTime);
						}
						else
							clip = clip == ClipType.JIDAO_DOWN ? ClipType.JIDAO_FLOOR : ClipType.JIDAO_IDLE;
					}
					else
						clip = ClipType.JIDAO_IDLE;
					unit.Animator.Play(clip, false, speed);
				}
			}
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			if(unit.Body?.EffectiveMoveTrans)
				unit.Body.EffectiveMoveTrans.DOKill();
			// Only a unit that still exists has its HIT state cleared and its position snapped.
			if(unit.Released == false)
			{
				unit.State.Ineffective(UnitStateType.HIT);
				unit.Body.SetPostion(endPosition, false);
				if(unit.Focused)
					Singleton<SceneController>.Ins.ValidateView(false, MoveState.NONE, default);
			}
			if(data != null)
			{
				data.Release();
				data = null;
			}
			clip = string.Empty;
			overTime = 0;
			knockBackDownDuration = 0;
			if(unit.IsSelf && repelType != -1)
			{
				repelType = -1;
				Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Repel, null, repelType, false);
			}
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			if(data != null)
			{
				// UP repels do not restart the action and fall through to the running checks.
				if(data.Type == Type && (data as RepelData).repelType != HitType.UP)
				{
					againDoEnter = true;
					return true;
				}
				else if(Status != ActionStatus.Running)
					return false;
				// Hits are absorbed while running; only a non-dodge hit whose serial differs from
				// the current repel re-enters to play JIDAO_HIT.
				if(data.Type == ActionType.HIT)
				{
					if((data as HitData).hurt != null && (data as HitData).hurt.type != HurtType.DODGE && (data as HitData).hurt.ser != this.data.ser)
					{ // 文字飘减少重复（击退同效果技能，然击退中再次受到攻击，会增加击退“表现”时间）
						againDoEnter = true;
					}
					return true;
				}
				return data.State == StateType.INVALID;
			}
			else
				return Status == ActionStatus.Running;
		}

		private void OnTweenUpate()
		{
			if(unit.Body.EffectiveMoveTrans != null)
                unit.Body.SetPostion(unit.Body.EffectiveMoveTrans.position, false);
		}
	}
}
