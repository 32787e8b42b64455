/*
 * Builds a collection unit from a body, an animator, a universal state machine and a collection
 * behavior. The state machine and behavior are made only once, so a unit initialised again keeps
 * them.
 */
using AOT;

namespace HotUpdate.Play
{
    public class UnitCollection : UnitBase
    {
        protected override void InitComponent()
        {
            body = this.AddComponent<UnitBody>();
            animator = this.AddComponent<UnitAnimator>();
            body.SetLayer(DefaultLayer);
            if (stateMachine == null)
            {
                stateMachine = new UniversalStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                // The behavior is bound to the unit before Initialize runs.
                var bh = new CollectionBehavior();
                bh.SetUnit(this);
                bh.Initialize();
                behavior = bh;
            }
        }
    }
}
