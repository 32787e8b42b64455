/*
 * Death for pets and summons: waits for the death clip, then removes the unit one second later
 * through a timer that DoExit cancels.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>宠物死亡（包括召唤物）</summary>
	public class PetDeadAction : DeadAction
	{
		private float deadTime;
		private bool triggeredRemove;

		protected override void DoEnter(IBehaviorData value)
		{
			base.DoEnter(value);

			deadTime = Time.time;
			// 解锁怪物
			unit.ReleaseHeadInfo();
			if (unit.Locked)
				Singleton<CameraManager>.Ins.LockUnit(null, true);
		}

		protected override ActionStatus DoExecute()
		{
			if (triggeredRemove == false)
			{
				// Removal is scheduled once: at once if the unit is inactive, when the DIE clip
				// completes, or after 3 s if DIE is not current; the action keeps running.
				if (unit.Actived == false)
				{
					DealWithRemove();
					return ActionStatus.Running;
				}
				AnimatorStateInfo state = unit.Animator.GetCurrentAnimatorStateInfo();
				if (state.IsName(ClipType.DIE))
				{
					if (state.normalizedTime >= 1f)
						DealWithRemove();
				}
				else if (Time.time - deadTime > 3f)
					DealWithRemove();
			}
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			base.DoExit();
			triggeredRemove = false;
			// Cancels a pending removal so leaving the action early does not remove the unit.
			Timer.Clear(RemoveUnit);
		}

		private void DealWithRemove()
		{
			triggeredRemove = true;
			Timer.Once(1f, RemoveUnit);
		}

		private void RemoveUnit()
		{
			Singleton<UnitManager>.Ins.RemoveUnit(unit.Guid, unit.Type);
		}
	}
}
