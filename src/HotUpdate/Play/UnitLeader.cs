/*
 * Unit for the local player. It reports itself as both self and our-self, and it builds a leader
 * body, pendants, mount and animator, followed by a leader state machine and behavior. The null
 * checks keep a state machine or behavior assigned earlier, and the behavior gets its unit before
 * Initialize.
 */
namespace HotUpdate.Play
{
    public class UnitLeader : UnitBase
    {
        public override bool IsSelf => true;

        public override bool IsOurSelf => true;

        public override int DefaultLayer => 24;

        protected override void InitComponent()
        {
            body = AddComponent<LeaderBody>();
            pendants = AddComponent<UnitPendants>();
            mount = AddComponent<UnitMount>();
            animator = AddComponent<UnitAnimator>();

            body.SetLayer(DefaultLayer);

            if (stateMachine == null)
            {
                stateMachine = new LeaderStateMachine();
                stateMachine.Initialize(this);
            }

            if (behavior == null)
            {
                var bv = new LeaderBehavior();
                bv.SetUnit(this);
                bv.Initialize();
                behavior = bv;
            }
        }
    }
}
