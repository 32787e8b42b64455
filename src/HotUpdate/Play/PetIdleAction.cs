/*
 * Pet idle that also keeps the pet facing its provoke target, playing a backing-up clip while it
 * turns.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>宠物空闲</summary>
	public class PetIdleAction : IdleAction
	{
		private ProvokeUnitData provoer;

		/// <summary>与主人位置</summary>
		private UnitBase targeter;

		/// <summary>验证朝向中</summary>
		private bool validateForward;

		/// <summary>
		/// A unit under MONSTER_BUFFER idles with its buffer's idle clip.
		/// </summary>
		public override string Clip { get => unit.State.HasEffective(UnitStateType.MONSTER_BUFFER) ? (unit.Data as LivingData).Buffer.IdleClip : ClipType.IDLE; }

		public override void SetUnit(UnitBase unit)
		{
			base.SetUnit(unit);
			provoer = unit.Data as ProvokeUnitData;
		}

		protected override ActionStatus DoExecute()
		{
			if (CheckAttackTarget())
			{
				Vector3 forward = (targeter.Body.Position3D - unit.Body.Position3D).normalized; // 与主人目标朝向
				float d = Vector3.Dot(forward, unit.Body.Forward3D);
				// Turning starts when the facing dot drops below 0.9 and continues until it
				// reaches 0.99, so small drifts do not restart it; WALK_BACK plays at half speed
				// meanwhile.
				if (d < 0.9f || validateForward && d < 0.99f)
				{  // 不在视野内
					validateForward = true;
					unit.Body.SetForward(Vector3.Slerp(unit.Body.Forward3D, forward, 10 * Time.deltaTime));
					unit.Animator.Play(ClipType.WALK_BACK, false, 0.5f);
				}
				else if (validateForward)
				{
					validateForward = false;
					unit.Animator.Play(Clip, false);
				}
			}
			else if (validateForward)
			{
				validateForward = false;
				unit.Animator.Play(Clip, false);
			}
			return base.DoExecute();
		}

		protected override void DoExit()
		{
			targeter = null;
			validateForward = false;
			base.DoExit();
		}

		/// <summary>检查攻击对象</summary>
		private bool CheckAttackTarget()
		{
			// Only units whose data is ProvokeUnitData and that have a WALK clip turn toward a
			// target.
			if (provoer == null || unit.Animator.HasClip(ClipType.WALK) == false)
				return false;
			targeter = provoer.Targeter;
			return targeter != null;
		}
	}
}
