/*
 * Pet version of the monster cast: adds a close-up camera on the player's own pet and can remove
 * the pet shortly after the cast.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>宠物吟唱技能组合动作</summary>
	public class PetCastCompositeAction : MonsterCastCompositeAction
	{
		protected override void DoExit()
		{
			base.DoExit();
			// A pet flagged specialCast is removed from UnitManager one second after the cast
			// ends, provided the unit still exists.
			if (unit.Released == false && (unit.Data as PetData).specialCast)
				Timer.Once(1f, DoRemove);
		}

		protected override void SwitchCamera()
		{
			if (unit.IsOurSelf && CheckCamera())
			{
				// Puts the camera three units in front of the pet, looking back at it, reached
				// over 0.3 s.
				Vector3 forward = -unit.Body.Forward3D; // 朝向
				Vector3 position = unit.Body.Position3D + MainCamera.FOCUSE_OFFSET - forward * 3f; // 目标位置
				forward = Quaternion.LookRotation(forward).eulerAngles; // 目标角度
				CameraTweenToPosition auxiliary = new CameraTweenToPosition();
				auxiliary.Initialize(position, forward, 0.3f, ValueType.INT_NEGATIVE_ONE, DoSwitchCamera);
				cameraManager.StartAuxiliaryCamera(auxiliary);
			}
		}

		protected override void ClearCamera()
		{
			if (clearCamera == false || syncTrans == null)
				return;
			// Read before base.ClearCamera so the value from before the clear decides whether the
			// camera tweens back to its stored transform.
			bool syncing = this.syncing;
			base.ClearCamera();
			if (syncing)
			{// 摄像机移动回来
				CameraTweenToPosition auxiliary = new CameraTweenToPosition();
				auxiliary.Initialize(cameraManager.CameraTransPosition, cameraManager.CameraTransRotation, 0.3f, ValueType.INT_NEGATIVE_ONE, null);
				cameraManager.StartAuxiliaryCamera(auxiliary);
			}
		}

		private void DoRemove()
		{
			Singleton<UnitManager>.Ins.RemoveUnit(unit.Guid, unit.Type);
		}
	}
}
