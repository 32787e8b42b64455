/*
 * Idle for collections: plays "die_idle" when CollectionType is 1 and "idle" otherwise, then sets
 * IDLING.
 */
namespace HotUpdate.Play
{
	public class CollectionIdleAction : IdleAction
	{
		public override string Clip
		{
			get
			{
				if((unit.Data as CollectionData).CollectionType != 1)
				{
					return "idle";
				}
				return "die_idle";
			}
		}

		protected override void DoEnter(IBehaviorData data)
		{
			if (data != null && data.Type == 4)
			{
				data.Release();
			}
			unit.Animator.Play(this.Clip, false);
			unit.State.Effective(StateType.IDLING);
		}
	}
}
