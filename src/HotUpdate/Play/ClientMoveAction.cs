/*
 * Starts a move by releasing the previous move data, resetting the path and playing the move clip
 * scaled to the move speed unless the unit is casting.
 */
namespace HotUpdate.Play
{
	public class ClientMoveAction : MoveAction
	{
        protected override void StartMove(SMoveData value)
        {
			data?.Release();

			this.pathIndex = 0;
			this.data = value;
			if (!unit.State.HasEffective(StateType.CASTING))
			{
				// Playback speed is the move speed ÷ the clip's base speed; for example, 6 ÷ 3
				// plays at 2×.
				unit.Animator.Play(this.GetClip(), false, value.speed / this.GetClipBaseSpeed(this.GetClip()));
			}
			this.Next();
		}

	}
}
