/*
 * Monster cast variant for god-protect units. It schedules the unit's removal after a cast whose
 * data sets specialCast, and uses its own camera tweens.
 */
namespace HotUpdate.Play
{
	public class GodProtectCastCompositeAction : MonsterCastCompositeAction
	{
		protected override void DoExit()
		{
			base.DoExit();

			if (!unit.Released && (unit.Data as GodProtectData).specialCast)
			{
				Timer.Once(1, DoRemove);
			}
		}

		protected override void SwitchCamera()
		{
			if (this.unit.IsOurSelf && CheckCamera())
			{
				// forward is the reverse of the unit's facing, so subtracting forward × 3 puts the
				// camera 3 units in front of the unit, looking back toward it.
				var forward = -this.unit.Body.Forward3D;
				var position = this.unit.Body.Position3D + MainCamera.FOCUSE_OFFSET - forward * 3;
				forward = UnityEngine.Quaternion.LookRotation(forward).eulerAngles;
				var target = new CameraTweenToPosition();
				target.Initialize(position, forward, 0.3f, -1, DoSwitchCamera);
				this.cameraManager.StartAuxiliaryCamera(target);
			}
		}

		protected override void ClearCamera()
		{
			if (!this.clearCamera || this.syncTrans == null)
			{
				return;
			}
			// syncing is read before base.ClearCamera, so the tween back to the stored camera
			// transform depends on the state before clearing.
			bool syncing = this.syncing;
			base.ClearCamera();
			if (syncing)
			{
				var target = new CameraTweenToPosition();
				target.Initialize(this.cameraManager.CameraTransPosition, this.cameraManager.CameraTransRotation, 0.3f, -1, null);
				this.cameraManager.StartAuxiliaryCamera(target);
			}
		}

		private void DoRemove()
		{
			UnitManager.Ins.RemoveUnit(unit.Guid, unit.Type);
		}
	}
}
