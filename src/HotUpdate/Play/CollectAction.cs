/*
 * Runs a gathering action. Collect data starts it: it plays the collection clip or "caiji", sets
 * COLLECTTING and sets the status to START. Any other entry data is a sync message carrying a new
 * status, and DoExecute finishes as soon as that status is not START. On exit after SUCCESS, a
 * collection with a positive syncAni animation plays that effect at the centre of the scene UI
 * canvas.
 */
namespace HotUpdate.Play
{
	public class CollectAction : BehaviorAction
	{
		private CollectStatus cstatus;

		private CollectData data;

		public override int Type
		{
			get
			{
				return TYPE_COLLECT;
			}
		}

		protected override void DoEnter(IBehaviorData value)
		{
			if (value.Type == TYPE_COLLECT)
			{
				// Releases the previous collect data when a new collect replaces it.
				data?.Release();
				this.data = value as CollectData;
				var collection = this.data.collection;
				if (collection == null || string.IsNullOrEmpty(collection.clip))
				{
					unit.Animator.Play("caiji", false);
				}
				else
				{
					unit.Animator.Play(collection.clip, false);
				}
				unit.State.Effective(StateType.COLLECTTING);
				this.cstatus = CollectStatus.START;
			}
			else
			{
				// Only the status is kept from the sync message, which is released immediately.
				this.cstatus = ((value as CollectSyncData).status);
				value.Release();
			}
		}

		protected override ActionStatus DoExecute()
		{
			if (this.cstatus != CollectStatus.START)
			{
				return ActionStatus.Finish;
			}
			return ActionStatus.Running;
		}

		protected override void DoExit()
		{
			unit.State.Ineffective(StateType.COLLECTTING);

			if (this.data != null)
			{
				var collection = this.data.collection;
				// Converts the screen centre into a world point on the SceneUI canvas so the
				// effect appears in the middle of the view.
				if (!unit.Released && unit.Actived && this.cstatus == CollectStatus.SUCCESS && collection != null && collection.ani > 0 && collection.syncAni)
				{
					UnityEngine.RectTransform parent = Container.GetCanvas(UIRootType.SceneUI) as UnityEngine.RectTransform;
					UnityEngine.Vector3 vector;
					UnityEngine.RectTransformUtility.ScreenPointToWorldPointInRectangle(parent, new UnityEngine.Vector2(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f), UI.UIController.Ins.UiCamera, out vector);
					var effect = ManagedSingleton<EffectModule>.Ins.Take();
					effect.SetLayer(9);
					effect.Parent = parent;
					effect.Position = vector;
					effect.Play(collection.ani);
				}
				this.data.Release();
				this.data = null;
			}
		}

		protected override bool DoEvaluate(IBehaviorData data)
		{
			if (data != null)
			{
				// Collect data is always accepted and re-entered. While running, type 18 data also
				// re-enters through the sync branch of DoEnter. Otherwise acceptance depends on
				// data.State being 0.
				if (data.Type == this.Type)
				{
					this.againDoEnter = true;
					return true;
				}

				if (this.Status != ActionStatus.Running)
				{
					return false;
				}

				if (data.Type == 18)
				{
					this.againDoEnter = true;
					return true;
				}

				return data.State == 0;
			}
			return this.Status == ActionStatus.Running;
		}
	}
}
