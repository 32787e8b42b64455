/*
 * Idle for escort units: for the player's own unit outside instance zones, it schedules a prompt
 * effect at the unit's feet through Timer.Once. On exit it releases the effect if shown, or
 * cancels the pending timer if not.
 */
namespace HotUpdate.Play
{
	public class EscortIdleAction : IdleAction
	{
		private Effect prompt;

		protected override void DoEnter(IBehaviorData data)
		{
			base.DoEnter(data);
			if (!SceneController.Ins.IsInstanceZones && unit.IsOurSelf)
			{
				Timer.Once(1, this.AddPromptEffect);
			}
		}

		protected override void DoExit()
		{
			base.DoExit();
			if (prompt != null)
			{
				prompt.Release();
				this.prompt = null;
			}
			else
			{
				Timer.Clear(this.AddPromptEffect);
			}
		}

		private void AddPromptEffect()
		{
			// Guards against placing a second effect.
			if (this.prompt != null)
			{
				return;
			}
			var effectDB = DB.Get<EffectDB>(1000114);
			if (effectDB != null)
			{
				this.prompt = ManagedSingleton<EffectModule>.Ins.Take();
				this.prompt.Parent = Container.EffectRoot;
				var position = unit.Body.Position3D;
				// Lifted 0.1 above the unit and placed on its layer.
				position.y += 0.1f;
				this.prompt.Position = position;
				this.prompt.SetLayer(unit.Body.Layer);
				this.prompt.Play(effectDB.asset, effectDB.duration);
			}
		}
	}
}
