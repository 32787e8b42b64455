/*
 * Movement for provoking units: at walking speed they keep facing their target while travelling
 * and pick a forward, backward or sideways walk clip from the angle between facing and travel;
 * faster moves use normal running.
 */
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>挑衅者运动</summary>
	public class ProvokerMoveAction : MoveAction
	{
		private ProvokeUnitData provoker;
		/// <summary>初始方向</summary>
		private Vector3 forward;
		private bool isRunMode;
		/// <summary>攻击目标</summary>
		private UnitBase targeter;

		public override void SetUnit(UnitBase unit)
		{
			base.SetUnit(unit);
			provoker = unit.Data as ProvokeUnitData;
		}

		protected override void DoExit()
		{
			targeter = null;
			base.DoExit();
		}

		protected override void ValidateForward()
		{
			base.ValidateForward();
			if (isRunMode == false)
			{
				targeter = provoker.Targeter;
				if(targeter != null)
				{
					// Keeps the travel direction before forward3d is replaced by the direction to
					// the target.
					forward = forward3d;
					ValidateForwardAtTarget();
				}
			}
        }

		protected override string GetClip()
		{
			// Runs when there is no data, no provoke data or no WALK clip, or when speed exceeds
			// 1.2 × WalkSpeed, so above 2.4 for WalkSpeed 2; StartMove calls this before Next, so
			// the mode is set before ValidateForward reads it.
			isRunMode = data == null || provoker == null || unit.Animator.HasClip(ClipType.WALK) == false || data.speed > provoker.WalkSpeed * 1.2f;
			if(isRunMode == false)
				return ClipType.WALK;
			return ClipType.RUN;
		}

		protected override bool Move(float time)
		{
			if (pathIndex >= data.positions.Length)
				return true;
			if (isRunMode == false)
			{
				targeter = provoker.Targeter;
				if(targeter != null)
					ValidateForwardAtTarget();
			}
			return base.Move(time);
		}

		protected override void TweenForward(float time)
		{
			if (unit.Actived && isRunMode == false && targeter != null)
				unit.Body.SetForward(Vector3.Slerp(unit.Body.Forward3D, forward3d, 10 * time));
			else
				base.TweenForward(time);
		}

		private void ValidateForwardAtTarget()
		{
			forward3d = (targeter.Body.Position3D - unit.Body.Position3D).normalized;
			float dot = Vector3.Dot(forward3d, forward);
			string clip;
			// Dot of the target direction against travel: below -0.5 walks backward, above 0.5
			// forward, otherwise it strafes to the side given by the sign of the cross product's
			// y.
			if(dot < -0.5f)
				clip = ClipType.WALK_BACK;
			else if(dot < 0.5f)
			{
				if(Vector3.Cross(forward3d, forward).y > 0f)
					clip = ClipType.WALK_R;
				else
					clip = ClipType.WALK_L;
			}
			else
				clip = ClipType.WALK;
			// The clip restarts only when it changes, at speed divided by that clip's base speed.
			if(clip != unit.Animator.Clip)
				unit.Animator.Play(clip, false, data.speed / GetClipBaseSpeed(clip));
		}
	}
}
